internal unsafe partial class GCSurroundSpeaker : nTrackDotNet.ISurroundSpeaker
{
    /// <summary>
    /// The native speaker that every property reads through; GetWrapped returns this same pointer.
    /// </summary>
    SurroundSpeaker *wrapped;

    public virtual string Name
    {
        get
        {
            NativeBlock28 name;
            // The host writes the name into the stack block and TakeString turns it into a managed
            // string, so each read asks the host again.
            return Module1.TakeString(Module1.SpeakerName(wrapped, &name));
        }
    }

    /// <summary>
    /// The LFE speaker is the one without a position.
    /// </summary>
    public virtual bool IsLFE
    {
        get { return !Module1.SpeakerHasPosition(wrapped); }
    }

    public override string ToString()
    {
        return this.Name;
    }

    public unsafe GCSurroundSpeaker(SurroundSpeaker *wrapped)
    {
        this.wrapped = wrapped;
    }

    /// <summary>
    /// Returns the pointer given to the constructor, so the speaker can be passed back to native
    /// calls.
    /// </summary>
    public unsafe virtual SurroundSpeaker *GetWrapped() {
        return this.wrapped;
        
    }
};
