/*
 * Gives a managed time value that owns a native TimeUnit allocated with Module1.@new, read and
 * written as a sample count and freed by Dispose. GCTrackItem in the same file maps a track item
 * to its channel through its stripe mode and order.
 */
using System;

[Serializable()]
unsafe class GCTimeUnit : nTrackDotNet.ITimeUnit, IDisposable
{
	TimeUnit *t;

	public unsafe GCTimeUnit(TimeUnit *tt)
	{
		// A separate native unit is allocated here and built from tt, so Dispose frees only that
		// allocation and never tt.
		this.t = (TimeUnit*)Module1.@new((uint)sizeof(TimeUnit));
		this.t = Module1.ConstructTimeUnit(t, tt);
	}

	public unsafe GCTimeUnit()
	{
		this.t = (TimeUnit*)Module1.@new((uint)sizeof(TimeUnit));
		this.t = Module1.ConstructTimeUnit(this.t, 0);
	}

	public virtual long Time
	{
		get
		{
            return Module1.TimeUnitSamples(t);
		}
		set
		{
            // Setting the time rebuilds the existing native unit in place from the new sample
            // count; nothing is reallocated.
            Module1.ConstructTimeUnit(t, value);
		}
	}

	private unsafe void Destroy()
	{
		Module1.delete(t);
	}

	public override Boolean Equals(Object o)
	{
		nTrackDotNet.ITimeUnit other = o as nTrackDotNet.ITimeUnit;
		// Any ITimeUnit with the same sample count is equal, whichever class implements it.
		return other != null && other.Time == this.Time;
	}

	public override string ToString()
	{
        return Convert.ToString(this.Time);
	}

	public unsafe TimeUnit *GetTimeUnit()
	{
		return t;
	}

	protected virtual unsafe void Dispose(bool a)
	{
		if (a)
		{
			Module1.delete(t);
			// Nulling t after the delete leaves no field pointing at freed memory.
			t = null;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
};

class GCTrackItem : nTrackDotNet.ITrackItem
{
    unsafe nTrack.InTrackSong *parentSong;

    int partId;

    StripeMode stripeMode;
    Int32 stripeOrder;

    public unsafe GCTrackItem(nTrack.InTrackSong *parentSong, int partId, StripeMode stripeMode, Int32 stripeOrder)
    {
        this.parentSong = parentSong;
        this.partId = partId;
        this.stripeMode = stripeMode;
        this.stripeOrder = stripeOrder;
    }

    public unsafe StripeID *GetChannelId(StripeID *a)
    {
        // The stripe ID is written into the caller's buffer from the stored mode and order, and
        // the same pointer is returned.
        Module1.ConstructStripeId(a, stripeMode, stripeOrder);
        return a;
    }
};
