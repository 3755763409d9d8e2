using System;

internal unsafe class GCChannel : nTrackDotNet.IChannel, IDisposable
{
    StripeID *channelID;
    nTrack.InTrackSong *songParent;

    private void Destroy()
    {
        nTrackNative.channel_id_dispose(channelID);
    }

    public void AssertChannelExists()
    {
    }

    /// <summary>
    /// Native id is released only on explicit Dispose; there is no finalizer, so an undisposed
    /// channel keeps its id.
    /// </summary>
    protected virtual void Dispose(Boolean a)
    {
        if (a)
        {
            nTrackNative.channel_id_dispose(channelID);
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
};
