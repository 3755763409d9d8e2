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

    /// <summary>
    /// One GCChannel for each of the song's channels of that mode, in order.
    /// </summary>
    public virtual System.Collections.ArrayList GetChannels(nTrackDotNet.MStripeID.StripeMode mode)
    {
        System.Collections.ArrayList channels = new System.Collections.ArrayList();
        int count = Module1.SongChannelCount(theSong, (StripeMode)mode);
        for (int i = 0; i < count; i++)
        {
            StripeID* id = (StripeID*)Module1.@new((uint)sizeof(StripeID));
            channels.Add(new GCChannel(Module1.ConstructStripeId(id, (StripeMode)mode, i), theSong));
        }
        return channels;
    }

    /// <summary>
    /// The host adds an audio track of the file at the position.
    /// </summary>
    public virtual void AddAudioTrack(String waveFile, nTrackDotNet.ITimeUnit position)
    {
        TimeUnit time;
        Module1.SongAddAudioTrack(theSong, waveFile, Module1.ConstructTimeUnit(&time, position.Time));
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
