/*
 * Wraps a native span made of three time units (start, end and length), which is allocated and
 * owned by this object and freed on Dispose. GetTimeUnitSpan exposes the pointer so native calls
 * such as Paste can read the span.
 */
using System;

partial class GCTimeUnitSpan : nTrackDotNet.ITimeUnitSpan, IDisposable
{
    unsafe TimeUnitSpan *wrapped;

    /// <summary>
    /// A new span with start, end and length at 0.
    /// </summary>
    public unsafe GCTimeUnitSpan()
    {
        this.wrapped = (TimeUnitSpan*)Module1.@new((uint)sizeof(TimeUnitSpan));
        Module1.ConstructTimeUnit(&wrapped->start, 0);
        Module1.ConstructTimeUnit(&wrapped->end, 0);
        Module1.ConstructTimeUnit(&wrapped->length, 0);
    }

    /// <summary>
    /// Start a, end b and length b - a, as given.
    /// </summary>
    public unsafe GCTimeUnitSpan(nTrackDotNet.ITimeUnit a, nTrackDotNet.ITimeUnit b)
    {
        this.wrapped = (TimeUnitSpan*)Module1.@new((uint)sizeof(TimeUnitSpan));
        Module1.ConstructTimeUnit(&wrapped->start, a.Time);
        Module1.ConstructTimeUnit(&wrapped->end, b.Time);
        // The length is not checked against start and end. With a at 100 and b at 250 it is 150;
        // if b comes before a, the length is negative.
        Module1.ConstructTimeUnit(&wrapped->length, b.Time - a.Time);
    }

    public unsafe TimeUnitSpan *GetTimeUnitSpan()
    {
        return this.wrapped;
    }

    public virtual unsafe Boolean IsEmpty()
    {
        TimeUnitSpan *s = this.wrapped;
        // The span is empty only when the length's inSample field is zero and the end gives the
        // same sample count as the start. A span from 100 to 100 has end equal to start.
        return (s->length.inSample == 0 && (Module1.TimeUnitSamples(&s->end) == Module1.TimeUnitSamples(&s->start)));
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual unsafe void Dispose(bool a)
    {
        if (a)
        {
            Module1.delete(wrapped);
            // Nulling the pointer after the delete leaves no field pointing at the freed span.
            wrapped = null;
        }
    }
};
