/*
 * Wraps a native surround speaker pointer behind the ISurroundSpeaker interface, querying name and
 * position through Module1 on every access instead of caching them.
 */
using System;

partial class GCSurroundSpeaker : syleNexDotNet.ISurroundSpeaker
{
    unsafe SurroundSpeaker *wrapped;

    unsafe virtual public String Name
    {
        get
        {
            std.NativeBuffer name;
            // TakeString converts the name written into the local buffer to a managed string.
            return Module1.TakeString(Module1.SpeakerName(wrapped, &name));
        }
    }

    /// <summary>
    /// The LFE speaker is the one without a position.
    /// </summary>
    unsafe virtual public bool IsLFE { get { return !Module1.SpeakerHasPosition(wrapped); } }

    public override String ToString() { return Name; }

    unsafe public GCSurroundSpeaker(SurroundSpeaker *wrapped)
    {
        this.wrapped = wrapped;
    }

    unsafe public virtual SurroundSpeaker* GetWrapped() { return wrapped; } 

}
