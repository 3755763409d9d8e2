/*
 * Passes loading and editing requests from managed code to the host, using one shared native
 * context. LoadSong with only a name passes false as the flag. Paste with no span pastes with an
 * empty span. The environment object only holds the context.
 */
using System;
using System.Windows.Forms;
using nTrackDotNet;

internal unsafe partial class nTrackLoading : InTrackLoading
{
    unsafe nTrack.nTrackNativeContext *nativeContext;

    public unsafe nTrackLoading(nTrack.nTrackNativeContext *_nativeContext)
    {
        this.nativeContext = _nativeContext;
    }

    public virtual void LoadSong(String song)
    {
        // A call with only a song name is the same as passing false for the flag.
        this.LoadSong(song, false);
    }

    /// <summary>
    /// Hands the request to the host with the native context.
    /// </summary>
    public virtual void LoadSong(String song, bool flag)
    {
        Module1.LoadSong(nativeContext, song, flag);
    }
};

internal unsafe partial class nTrackEditing : InTrackEditing
{
    unsafe nTrack.nTrackNativeContext *nativeContext;

    public unsafe nTrackEditing(nTrack.nTrackNativeContext *_nativeContext)
    {
        this.nativeContext = _nativeContext;
    }

    public virtual unsafe void Paste()
    {
        // Pasting with no span uses a span whose start, end and length are all zero.
        this.Paste(new GCTimeUnitSpan());
    }

    public virtual unsafe void Paste(ITimeUnitSpan span)
    {
        // The span must be a GCTimeUnitSpan, because any other ITimeUnitSpan fails the cast with
        // InvalidCastException before the host is called.
        Module1.Paste(nativeContext, ((GCTimeUnitSpan)span).GetTimeUnitSpan());
    }
};

internal unsafe class nTrackEnvironment : InTrackEnvironment
{
    unsafe nTrack.nTrackNativeContext *nativeContext;

    public unsafe nTrackEnvironment(nTrack.nTrackNativeContext *_nativeContext)
    {
        this.nativeContext = _nativeContext;
    }
};
