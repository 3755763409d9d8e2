/*
 * Declares the nTrackNative entry points the nTrackExeManaged tests call to build native contexts,
 * songs, locks, containers, surround types and tempo changes, and to read back what the managed
 * code sent down. String results come back as ANSI char pointers, which the public wrappers turn
 * into .NET strings. The assembly attribute turns off xUnit parallel runs, so tests that change
 * Module1 statics and native globals never overlap.
 */
using System;
using System.Runtime.InteropServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The host's part, played through the native stand-in's StandIn calls.
static unsafe class StandIn
{
    [DllImport("nTrackNative", EntryPoint = "StandInCreateContext")]
    public static extern nTrack.nTrackNativeContext* CreateContext();

    [DllImport("nTrackNative", EntryPoint = "StandInCreateSong")]
    public static extern nTrack.InTrackSong* CreateSong();

    [DllImport("nTrackNative", EntryPoint = "StandInLastLoad")]
    static extern IntPtr LastLoad(nTrack.nTrackNativeContext* context, out int flag, out int loads);

    /// <summary>
    /// Drops the load count that the native call also reports and returns the last loaded file name
    /// with its flag.
    /// </summary>
    public static string LastLoad(nTrack.nTrackNativeContext* context, out int flag)
    {
        return Marshal.PtrToStringAnsi(LastLoad(context, out flag, out int loads));
    }

    [DllImport("nTrackNative", EntryPoint = "StandInLastPaste")]
    public static extern int LastPaste(nTrack.nTrackNativeContext* context, TimeUnitSpan* span);

    [DllImport("nTrackNative", EntryPoint = "StandInSongTrackFile")]
    static extern IntPtr TrackFilePointer(nTrack.InTrackSong* song, int track);

    /// <summary>
    /// Returns the file name of the track at the given index, converted from the native ANSI
    /// string.
    /// </summary>
    public static string TrackFile(nTrack.InTrackSong* song, int track)
    {
        return Marshal.PtrToStringAnsi(TrackFilePointer(song, track));
    }

    [DllImport("nTrackNative", EntryPoint = "StandInSongTrackPosition")]
    public static extern long TrackPosition(nTrack.InTrackSong* song, int track);

    [DllImport("nTrackNative", EntryPoint = "StandInCreateLock")]
    public static extern syleNex.Sync.ReadWriteLockWordTearing* CreateLock();

    /// <summary>
    /// Without an `EntryPoint`, the method names themselves are looked up as the exports; the
    /// second argument is the timeout passed to the native lock.
    /// </summary>
    [DllImport("nTrackNative")]
    public static extern void EnterReadLock(syleNex.Sync.ReadWriteLockWordTearing* lockWord, int timeout);

    [DllImport("nTrackNative")]
    public static extern void EnterWriteLock(syleNex.Sync.ReadWriteLockWordTearing* lockWord, int timeout);

    [DllImport("nTrackNative", EntryPoint = "StandInCreateList")]
    public static extern std.bf* CreateList(int nodes);

    [DllImport("nTrackNative", EntryPoint = "StandInListSize")]
    public static extern int ListSize(std.bf* list);

    [DllImport("nTrackNative", EntryPoint = "StandInCreateTree")]
    public static extern std.be* CreateTree(int nodes);

    [DllImport("nTrackNative", EntryPoint = "StandInTreeSize")]
    public static extern int TreeSize(std.be* tree);

    [DllImport("nTrackNative", EntryPoint = "StandInCreateSharedPtr")]
    public static extern boost.shared_ptr* CreateSharedPtr(int owners);

    [DllImport("nTrackNative", EntryPoint = "StandInSharedPtrOwners")]
    public static extern int SharedPtrOwners(boost.shared_ptr* sharedPtr);

    /// <summary>
    /// With no `CharSet` given, the name is marshalled as an ANSI string.
    /// </summary>
    [DllImport("nTrackNative", EntryPoint = "StandInCreateSurroundType")]
    public static extern SurroundType* CreateSurroundType(string name);

    /// <summary>
    /// Callers pass `hasPosition` 0 for the LFE speaker, which is how `LFESpeaker` finds it.
    /// </summary>
    [DllImport("nTrackNative", EntryPoint = "StandInAddSpeaker")]
    public static extern void AddSpeaker(SurroundType* type, string name, int hasPosition);

    /// <summary>
    /// The returned value is stored in slot 0 of the measure-status block built by
    /// `ApiTests.MeasureStatus`.
    /// </summary>
    [DllImport("nTrackNative", EntryPoint = "StandInAddTempoChange")]
    public static extern int AddTempoChange(int kind, int tempo, int numerator, int denominator);
}
