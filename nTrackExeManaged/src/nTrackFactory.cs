/*
 * Makes the managed objects that plugin code asks for. Wave files carry the shared native context.
 * Time units start at zero samples. Spans are either empty or run between two given times.
 */
using System;

internal unsafe class nTrackFactory : nTrackDotNet.InTrackFactory
{
    nTrack.nTrackNativeContext *nativeContext;

    public unsafe nTrackFactory(nTrack.nTrackNativeContext *_nativeContext)
    {
        this.nativeContext = _nativeContext;
    }

    public virtual unsafe nTrackDotNet.IWaveFile GetWaveFile(String fileName)
    {
        return new GCWaveFile(fileName, nativeContext);
    }

    public virtual nTrackDotNet.ITimeUnit  TimeUnit()
    {
        return new GCTimeUnit();
    }

    public virtual nTrackDotNet.ITimeUnitSpan TimeUnitSpan()
	{
		// All three parts of this span start at zero, so IsEmpty is true for it.
		return new GCTimeUnitSpan();
	}

	public virtual nTrackDotNet.ITimeUnitSpan TimeUnitSpan(nTrackDotNet.ITimeUnit a, nTrackDotNet.ITimeUnit b)
	{
		return new GCTimeUnitSpan(a, b);
	}
}
