using System;

partial class GCSurroundSpeaker : syleNexDotNet.ISurroundSpeaker
{
    /// <summary>
    /// Native speaker; this wrapper keeps only the pointer.
    /// </summary>
    unsafe SurroundSpeaker *wrapped;

    public override String ToString() { return Name; }

    unsafe public GCSurroundSpeaker(SurroundSpeaker *wrapped)
    {
        this.wrapped = wrapped;
    }

    unsafe public virtual SurroundSpeaker* GetWrapped() { return wrapped; } 

}
