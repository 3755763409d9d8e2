/*
 * Wraps a native stripe ID and the song it belongs to as a managed channel. The wrapper takes over
 * the ID pointer it is given, and Dispose frees it with Module1.delete.
 */
using System;

internal unsafe class GCChannel : nTrackDotNet.IChannel, IDisposable
{
    StripeID *channelID;
    nTrack.InTrackSong *songParent;

    public GCChannel(StripeID *channelID, nTrack.InTrackSong *songParent)
    {
        this.channelID = channelID;
        this.songParent = songParent;
    }

    private void Destroy()
    {
        Module1.delete(channelID);
    }

    public void AssertChannelExists()
    {
    }

    protected virtual void Dispose(Boolean a)
    {
        if (a)
        {
            Module1.delete(channelID);
            // Clearing the pointer after the delete leaves no field pointing at freed native
            // memory.
            channelID = null;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
};
