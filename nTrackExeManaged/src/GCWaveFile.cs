/*
 * Holds a wave file name, which FileName can change later, together with the native context the
 * factory passes in.
 */
using System;

[Serializable()]
class GCWaveFile : nTrackDotNet.IWaveFile
{
    String fileName;
    unsafe nTrack.nTrackNativeContext *nativeContext;

    public unsafe GCWaveFile(String filename, nTrack.nTrackNativeContext *_nativeContext)
    {
        this.nativeContext = _nativeContext;
        this.fileName = filename;
    }

    public virtual string FileName
    {
        get { return this.fileName; }
        set { this.fileName = value; }
    }
};
