using System;
using System.Collections.Generic;


partial class GCSurroundType : syleNexDotNet.ISurroundType
{
    unsafe SurroundType *surroundType;

    List<syleNexDotNet.ISurroundSpeaker>  speakersList;

    /// <summary>
    /// Wraps the native type, with a GCSurroundSpeaker for each of its speakers.
    /// </summary>
    unsafe public GCSurroundType(SurroundType *surroundType)
    {
        this.surroundType = surroundType;
        speakersList = new List<syleNexDotNet.ISurroundSpeaker>();
        int count = Module1.SurroundTypeSpeakerCount(surroundType);
        for (int i = 0; i < count; ++i)
            speakersList.Add(new GCSurroundSpeaker(Module1.SurroundTypeSpeakerAt(surroundType, i)));
    }

    unsafe virtual public String Name
    {
        get
        {
            std.NativeBuffer name;
            return Module1.TakeString(Module1.SurroundTypeName(surroundType, &name));
        }
    }

    public override String ToString() { return Name;  }

    virtual public List<syleNexDotNet.ISurroundSpeaker> Speakers { get { return speakersList; } }   

    /// <summary>
    /// Types are equal when names match; a null or non-ISurroundType argument gives false rather
    /// than an exception.
    /// </summary>
    public override bool Equals(object o)
    {
        try
        {
            if (o == null)
                return false;
            return ((syleNexDotNet.ISurroundType)o).Name == Name; 

        }
        catch (InvalidCastException e)
        {
            return false;
        }
    }

    virtual public int LFESpeaker
    {
        get
        {
            // Returns the index of the first LFE speaker in list order.
            for (int i = 0; i < speakersList.Count; ++i)
                if (speakersList[i].IsLFE)
                    return i;

            return -1;  //  not existing
        }
    }

}
