using System;

[Serializable()]
unsafe class GCTimeUnit : nTrackDotNet.ITimeUnit, IDisposable
{
	TimeUnit *t;

	/// <summary>
	/// Allocates a fresh native unit and copies tt into it, so this wrapper owns its own copy.
	/// </summary>
	public unsafe GCTimeUnit(TimeUnit *tt)
	{
		this.t = nTrackNative.time_unit_init_new();
		this.t = nTrackNative.time_unit_init_copy_assign(t, tt);
	}

	public unsafe GCTimeUnit()
	{
		this.t = nTrackNative.time_unit_init_new();
		// Default time is 0.
		this.t = nTrackNative.time_unit_init(this.t, 0);
	}

	public virtual long Time
	{
		get
		{
            return nTrackNative.time_unit_get_time(t);
		}
		set
		{
            nTrackNative.time_unit_set_time(t, value);
		}
	}

	private unsafe void Destroy()
	{
		nTrackNative.time_unit_dispose(t);
	}

	/// <summary>
	/// Equal when the Time values match, across any ITimeUnit implementation; GetHashCode is not
	/// overridden to match.
	/// </summary>
	public override Boolean Equals(Object o)
	{
		nTrackDotNet.ITimeUnit other = o as nTrackDotNet.ITimeUnit;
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
			nTrackNative.time_unit_dispose(t);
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

    public unsafe StripeID *GetChannelId(StripeID *a)
    {
        nTrackNative.channel_id_assign(a, stripeMode, stripeOrder);
        return a;
    }
};
