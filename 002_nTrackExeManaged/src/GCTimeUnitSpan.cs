using System;

partial class GCTimeUnitSpan : nTrackDotNet.ITimeUnitSpan, IDisposable
{
    unsafe TimeUnitSpan *wrapped;

    public unsafe TimeUnitSpan *GetTimeUnitSpan()
    {
        return this.wrapped;
    }

    public virtual unsafe Boolean IsEmpty()
    {
        TimeUnitSpan *s = this.wrapped;
        // Empty only when the length in samples is 0 and the end equals the start; both conditions
        // must hold.
        return (s->length.inSample == 0 && (nTrackNative.time_unit_get_time(&s->end) == nTrackNative.time_unit_get_time(&s->start)));
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
};
