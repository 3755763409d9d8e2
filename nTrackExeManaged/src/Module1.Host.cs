using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Threading;

/// <summary>
/// The program's own parts of the module that Module1 (the module class, in Module1.cs) names:
/// the host's natives that the managed API hands its requests to, the host settings it reads, and
/// the prompt and CD ripping helpers.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// The host's ticks-per-quarter setting, got from the native side once.
    /// </summary>
    internal static unsafe int* global_Ticks_per_quarter = TicksPerQuarterSetting();

    /// <summary>
    /// The connector of the empty-project prompt being created.
    /// </summary>
    internal static unsafe syleNex.UI.EmptyProjectConnector* emptyProjectConnector;

    [DllImport("nTrackNative")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int* TicksPerQuarterSetting();

    [DllImport("nTrackNative")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void LoadSong(nTrack.nTrackNativeContext* context, string song, [MarshalAs(UnmanagedType.U1)] bool flag);

    [DllImport("nTrackNative")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void Paste(nTrack.nTrackNativeContext* context, TimeUnitSpan* span);

    [DllImport("nTrackNative")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SongChannelCount(nTrack.InTrackSong* song, StripeMode mode);

    [DllImport("nTrackNative")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SongAddAudioTrack(nTrack.InTrackSong* song, string waveFile, TimeUnit* position);

    [DllImport("nTrackNative")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SurroundTypeSpeakerCount(SurroundType* surroundType);

    [DllImport("nTrackNative")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundSpeaker* SurroundTypeSpeakerAt(SurroundType* surroundType, int index);

    /// <summary>
    /// The text of a native string that the caller owns; the string is destroyed.
    /// </summary>
    internal static unsafe string TakeString(NativeBlock28* text)
    {
        try
        {
            return new string(StringCStr(text));
        }
        finally
        {
            DestroyString(text);
        }
    }

    /// <summary>
    /// Constructs the prompt in place: its window, its DelegateTarget and the handle of its modal
    /// loop.
    /// </summary>
    internal static unsafe EmptyProjectPromptImpl* ConstructEmptyProjectPrompt(EmptyProjectPromptImpl* prompt)
    {
        prompt->window.handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        CreateWpfWindow(&prompt->window, null, 0u);
        prompt->delegateTarget.handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new DelegateTarget(prompt)));
        prompt->controlModalLoopKillerHandle.handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new DispatcherFrame()));
        return prompt;
    }

    internal static unsafe void SetCDImporter(syleNex.CDImporter* importer)
    {
        CDRipping.Controller.Instance().importer = importer;
    }
}

/// <summary>
/// GCHandle slot of the prompt's modal loop; Dispose ends that loop.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ModalLoopKillerHandle
{
    public int handle;

    public void Dispose()
    {
        ((DispatcherFrame)GCHandle.FromIntPtr(new IntPtr(handle)).Target).Continue = false;
    }
}
