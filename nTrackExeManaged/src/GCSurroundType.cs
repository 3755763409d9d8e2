/*
 * Presents a native surround type as a managed one. Its speaker wrappers are built once, when the
 * object is created. Name is read from the host on each call, and Equals compares types by that
 * name. LFESpeaker scans the cached speakers for the one that has no position.
 */
using System;
using System.Collections.Generic;


internal unsafe partial class GCSurroundType : nTrackDotNet.ISurroundType
{
    SurroundType* surroundType;

    private List<nTrackDotNet.ISurroundSpeaker> speakersList;
    

    /// <summary>
    /// Wraps the native type, with a GCSurroundSpeaker for each of its speakers.
    /// </summary>
    public GCSurroundType(SurroundType* surroundType)
    {
        this.surroundType = surroundType;
        this.speakersList = new List<nTrackDotNet.ISurroundSpeaker>();
        // The speaker list is a snapshot of the count and pointers at this moment, so later
        // changes to the native type do not show up in Speakers.
        int count = Module1.SurroundTypeSpeakerCount(surroundType);
        for (int i = 0; i < count; i++)
            speakersList.Add(new GCSurroundSpeaker(Module1.SurroundTypeSpeakerAt(surroundType, i)));
    }

    public virtual string Name
    {
        get
        {
            NativeBlock28 name;
            return Module1.TakeString(Module1.SurroundTypeName(surroundType, &name));
        }
    }

    public override string ToString()
    {
        return this.Name;
    }

    public override bool Equals(object o)
    {
        try
        {
            if (o == null)
                return false;
            // Two types are equal when their names match. An object that is not an ISurroundType
            // fails the cast and gives false.
            return ((nTrackDotNet.ISurroundType)o).Name == this.Name;
        }
        catch (InvalidCastException)
        {
            return false;
        }
    }

    public virtual List<nTrackDotNet.ISurroundSpeaker> Speakers
    {
        get { return speakersList; }
    }

    public virtual int LFESpeaker
    {
        get
        {
            // Returns the index of the first speaker whose IsLFE is true, or -1 when there is
            // none. For example, when only the fourth speaker lacks a position, the result is 3.
            for (int i = 0; i < speakersList.Count; i++)
            {
                if (speakersList[i].IsLFE)
                    return i;
            }
            return -1;
        }
       
    }
};
