/*
 * Describes a MIDI track item by its song and its stripe mode and order, so the item can be mapped
 * to its channel. Name, ZOrder and Speed return fixed values: an empty string, 0 and 1.0.
 */
using System;

class GCMIDITrackItem : nTrackDotNet.ITrackItem
{
    unsafe nTrack.InTrackSong* parentSong;
    StripeMode stripeMode;
    Int32 stripeOrder;

    public unsafe GCMIDITrackItem(nTrack.InTrackSong* parentSong, StripeMode stripeMode, Int32 stripeOrder)
    {
        this.parentSong = parentSong;
        this.stripeMode = stripeMode;
        this.stripeOrder = stripeOrder;
    }

    public unsafe StripeID *GetChannelId(StripeID *a)
    {
        // The ID is built in the caller's buffer from the stored mode and order, and that same
        // pointer is returned, so the caller keeps ownership of the memory.
        Module1.ConstructStripeId(a, stripeMode, stripeOrder);
        return a;
    }

    public virtual nTrackDotNet.ITimeUnit Offset
    {
        set
        {
        }
    }

    public virtual nTrackDotNet.ITimeUnit Length
    {
        set
        {
        }
    }

    public virtual nTrackDotNet.ITimeUnit Indent
    {
        set
        {
        }
    }

    public virtual string Name
    {
        get
        {
            return "";
        }
        set
        {
        }
    }

    public virtual int ZOrder
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    public virtual Single Speed
    {
        get
        {
            return 1.0f;
        }
        set
        {
        }
    }
};
