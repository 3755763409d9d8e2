/*
 * Wraps the native context as the managed entry point. Init must run before anything else is used.
 * It registers this object as the instance that Instance returns, then gives the loading, editing,
 * factory and environment objects the same native context.
 */
using System;
using nTrackDotNet;

public unsafe class nTrackManagedContext : ntrack
{
    unsafe nTrack.nTrackNativeContext *nativeContext;

    public static nTrackManagedContext Instance()
    {
        return (nTrackManagedContext)instance;
    }

    public unsafe nTrackManagedContext(nTrack.nTrackNativeContext *nativeContext)
    {
        this.nativeContext = nativeContext;
    }

    public virtual unsafe void Init()
    {
        instance = this;
        loading = new nTrackLoading(nativeContext);
        editing = new nTrackEditing(nativeContext);
        factory = new nTrackFactory(nativeContext);
        Environment = new nTrackEnvironment(nativeContext);
        // This fills TimeMode's shared list. Until it runs, TimeMode.GetModes returns null.
        nTrackExeManaged.TimeMode.FillModes();
    }
};
