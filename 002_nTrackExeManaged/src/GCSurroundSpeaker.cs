internal unsafe partial class GCSurroundSpeaker : nTrackDotNet.ISurroundSpeaker
{
    SurroundSpeaker *wrapped;

    public override string ToString()
    {
        return this.Name;
    }

    /// <summary>
    /// Stores the native pointer without copying or taking ownership; the native speaker must
    /// outlive this wrapper.
    /// </summary>
    public unsafe GCSurroundSpeaker(SurroundSpeaker *wrapped)
    {
        this.wrapped = wrapped;
    }

    public unsafe virtual SurroundSpeaker *GetWrapped() {
        return this.wrapped;
        
    }
};
