using System;
using System.Collections.Generic;


partial class GCSurroundType : syleNexDotNet.ISurroundType
{
    unsafe SurroundType *surroundType;

    List<syleNexDotNet.ISurroundSpeaker>  speakersList;

    public override String ToString() { return Name;  }

    virtual public List<syleNexDotNet.ISurroundSpeaker> Speakers { get { return speakersList; } }   

    /// <summary>
    /// Types are equal when names match; a non-ISurroundType argument gives false rather than an
    /// exception.
    /// </summary>
    public override bool Equals(object o)
    {
        try
        {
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
