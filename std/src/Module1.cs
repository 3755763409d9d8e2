using System;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The plug-in's module class: the natives of its native half, the response-speed globals and the
/// start that the native half calls to build its managed editor.
/// </summary>
internal class Module1
{
    internal static double ResponseSpeed;

    internal static float ResponseSpeedScaled;

    /// <summary>
    /// Full scale of the response-speed control.
    /// </summary>
    internal static float ResponseSpeedDivisor = 100f;

    /// <summary>
    /// Constructs the wrapper for the effect: creates its ManagedSurroundEditor and keeps a
    /// GCHandle to it in itself.
    /// </summary>
    internal static unsafe SurroundManagedWrapper* ConstructSurroundManagedWrapper(SurroundManagedWrapper* wrapper, SurroundPanner* effect)
    {
        ManagedSurroundEditor editor = new ManagedSurroundEditor(effect, wrapper);
        wrapper->itself = (int)GCHandle.ToIntPtr(GCHandle.Alloc(editor));
        return wrapper;
    }

    /// <summary>
    /// The text of a native string that the caller owns; the string is destroyed.
    /// </summary>
    internal static unsafe string TakeString(std.NativeBuffer* text)
    {
        try { return new String(StringCStr(text)); }
        finally { std.NativeBuffer.Destroy(text); }
    }

    /// <summary>
    /// The effect handles a command of its editor.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void HandleEditorCommand(SurroundPanner* _0, ThumbnailEditor.ThumnailCallbackCode _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.NativeBuffer* AssignString(std.NativeBuffer* _0, std.NativeBuffer* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyString(std.NativeBuffer* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HWND__* SetParent(HWND__* _0, HWND__* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DestroyWindow(HWND__* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundType* SurroundPannerSurroundType(SurroundPanner* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.NativeBuffer* SurroundTypeName(SurroundType* _0, std.NativeBuffer* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.NativeBuffer* SpeakerName(SurroundSpeaker* _0, std.NativeBuffer* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* StringCStr(std.NativeBuffer* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool SpeakerHasPosition(SurroundSpeaker* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SurroundTypeSpeakerCount(SurroundType* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundSpeaker* SurroundTypeSpeakerAt(SurroundType* _0, int _1);
}
