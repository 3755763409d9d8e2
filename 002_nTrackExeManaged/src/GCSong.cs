using System;

unsafe partial class GCSong : nTrackDotNet.ISong
{
    nTrack.InTrackSong *theSong;

    public unsafe GCSong(nTrack.InTrackSong *s)
    {
        this.theSong = s;
    }

    public virtual nTrackDotNet.IChannel GetTrack(int track)
    {
        // Index counts audio channels only; out-of-range track throws from the list indexer.
        return (nTrackDotNet.IChannel)(GetChannels(nTrackDotNet.MStripeID.StripeMode.kStripeModeAudio))[track];
    }

    public virtual void AddAudioTrack(String waveFile)
    {
        // Default position is a fresh GCTimeUnit, which starts at time 0.
        this.AddAudioTrack(waveFile, new GCTimeUnit());
    }

    public virtual void AddChannel(nTrackDotNet.IChannel ch)
    {
        // Adding arbitrary channels is unsupported and always throws.
        throw new InvalidOperationException();
    }
};
