/*
 * Connects managed code to the native nTrackNative library and runs startup and shutdown for a C++
 * module, as its load messages name it. LoadModule increments loadedInstances and runs the load
 * stages. If a stage fails, it runs the exit callbacks through CleanupOnFailure and throws a
 * ModuleLoadException carrying the stage message, which is kept in a GCHandle. DomainUnload runs
 * the same callbacks once, whether domain unload or process exit triggers it. A reference-counted
 * lock object and two at-exit lists share the static fields at the top. The remaining helpers keep
 * WPF windows, prompt delegates and messages behind GCHandles stored in the first 32-bit word of
 * native structs, and build, parse or destroy native strings, containers, tempo and time values
 * through imported entry points.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Interop;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address for its whole
    /// lifetime, so a native pointer taken to the field stays valid. exitFlag is the once-gate that
    /// DomainUnload flips with Interlocked.Exchange: the first caller to swap 0 for 1 runs the exit
    /// callbacks, and ResetExitFlag sets it back to 0 so the gate can open again.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitFlag;

    /// <summary>
    /// Load progress state; ResetLoadState returns it to NotStarted, which is also where a rerun of
    /// startup expects to find it.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State loadState;

    /// <summary>
    /// Cleared by ResetRegistrationDone; shares the reset pattern of the other progress fields.
    /// </summary>
    [FixedAddressValueType]
    internal static bool registrationDone;

    /// <summary>
    /// Initialization progress state, returned to NotStarted by ResetInitState.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initState;

    /// <summary>
    /// DomainUnload does nothing while this is 0, so neither domain unload nor process exit runs
    /// any exit callback until it has been set to a nonzero value; ResetExitRegistered clears it
    /// again.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitRegistered;

    /// <summary>
    /// Registration progress state, returned to NotStarted by ResetRegisterState.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State registerState;

    /// <summary>
    /// Unload progress state, returned to NotStarted by ResetUnloadState.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State unloadState;

    /// <summary>
    /// Capacity of the app-domain exit list. _initatexit_app_domain sets it to 32 when it allocates
    /// a 128-byte block, which works out to four bytes per slot.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit list. It holds the value returned by _encode_pointer, not the
    /// raw address of the block.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void** __onexitbegin_app_domain;

    /// <summary>
    /// End of the app-domain exit list. It is set equal to the start when the list is created, so
    /// the two pointers begin identical.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void** __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value read by GetHandleSlot, where null means no slot is set. AddLockRef clears
    /// it whenever it creates a new lock object.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* handleSlot;

    /// <summary>
    /// Reference count for the lock object. AddLockRef raises it and ReleaseLockRef lowers it, and
    /// the lock is freed when the count returns to zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int handleDepth;

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// SetLastError on these imports lets Marshal.GetLastWin32Error read the native error code
    /// immediately after the call returns.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int _0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Imported with StdCall from nTrackNative, as are the window, time and thread helpers further
    /// down.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint _0);

    /// <summary>
    /// Both overloads always throw and never return normally, so callers such as LoadModule treat a
    /// call as the end of that path.
    /// </summary>
    public static void ThrowModuleLoadException(string _0, Exception _1)
    {
        throw new ModuleLoadException(_0, _1);
    }

    public static void ThrowModuleLoadException(string _0)
    {
        throw new ModuleLoadException(_0);
    }

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RaiseLoadError();

    /// <summary>
    /// Combines the original load failure and the failure raised during cleanup into one
    /// ModuleLoadException marked with ModuleLoadException.Nested, so neither error is lost. Either
    /// argument can be null when CleanupOnFailure passes it.
    /// </summary>
    public static void ThrowNestedModuleLoadException(Exception _0, Exception _1)
    {
        throw new ModuleLoadException(ModuleLoadException.Nested, _0, _1);
    }

    /// <summary>
    /// The same handler is attached to both DomainUnload and ProcessExit, so it can be invoked
    /// twice in one shutdown. DomainUnload prevents a second run through its exitFlag gate.
    /// </summary>
    public static void RegisterModuleUninitializer(EventHandler _0)
    {
        AppDomain.CurrentDomain.DomainUnload += _0;
        AppDomain.CurrentDomain.ProcessExit += _0;
    }

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    /// <summary>
    /// ThisCall passes the first pointer as the instance. For the construct-style imports that
    /// pointer is the storage being built, and here the second argument is the string to copy from.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* ConstructString(NativeBlock28* _0, NativeBlock28* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyString(NativeBlock28* _0);

    /// <summary>
    /// Returns a pointer to the native character data, read as sbyte, which is one byte per
    /// character.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* StringCStr(NativeBlock28* _0);

    /// <summary>
    /// Native allocation used by CreateEmptyProjectPrompt and MBTFromString. Each of them pairs it
    /// with delete in a finally block that runs when construction does not complete.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FreeMemory(void* _0);

    /// <summary>
    /// Three ConstructException overloads build into the first pointer: one copies another
    /// exception, one takes a pointer to a C string, and one takes nothing more.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* ConstructException(std.exception* _0, std.exception* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyException(std.exception* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    /// <summary>
    /// _initatexit_m and _initatexit_app_domain pass each newly allocated exit-list block through
    /// _encode_pointer and store only the encoded result.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* _0);

    /// <summary>
    /// ConstructString has three overloads: copy from another string, build from a C string, or
    /// build empty. ConstructSubString also takes a source string plus two uint positions.
    /// </summary>
    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* ConstructString(NativeBlock28* _0, sbyte* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* ExceptionWhat(std.exception* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint StringFind(NativeBlock28* _0, sbyte _1, uint _2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.Container* InitializeContainer(std.Container* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe syleNex.ObserverEvents.MixerObserverEvent* CreateMixerObserverEvent(syleNex.ObserverEvents.MixerObserverEventType _0, syleNex.ObserverEvents.MixerObserverClass _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.CloserPtr* ConstructCloserPtr(std.CloserPtr* _0, EmptyProjectCloser* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyCloserPtr(std.CloserPtr* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ResetCloserPtr(std.CloserPtr* _0, EmptyProjectCloser* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock16* CopyBlock16(NativeBlock16* _0, NativeBlock16* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyBlock16(NativeBlock16* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.Block16Iterator* Block16Begin(NativeBlock16* _0, std.Block16Iterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.Block16Iterator* Block16End(NativeBlock16* _0, std.Block16Iterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* IteratorValue(std.StringIterator* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.StringIterator* IteratorNext(std.StringIterator* _0);

    /// <summary>
    /// U1 marshals the native one-byte bool return. The default marshaling for bool reads four
    /// bytes, which is the wrong width for this return.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool IteratorsDiffer(std.StringIterator* _0, std.StringIterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint Block16Size(NativeBlock16* _0);

    /// <summary>
    /// DestroyContainer(std.be*) reinterprets its container as a tree and passes it here.
    /// </summary>
    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyTree(std.Tree* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyMixerObserverEvent(syleNex.ObserverEvents.MixerObserverEvent* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe StripeID* ConstructStripeId(StripeID* _0);

    /// <summary>
    /// The EntryPoint names a separate export, so this overload can share the C# name
    /// ConstructStripeId with the default-constructing import above it.
    /// </summary>
    [DllImport("nTrackNative", EntryPoint = "ConstructStripeIdModeOrder")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe StripeID* ConstructStripeId(StripeID* _0, StripeMode _1, int _2);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SetWindowPos(HWND__* _0, HWND__* _1, int _2, int _3, int _4, int _5, uint _6);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetClientRect(HWND__* _0, tagRECT* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* CombineStrings(NativeBlock28* _0, NativeBlock28* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Observer* ConstructObserver(Observer* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ConstructControlUpdater(syleNex.ObserverEvents.ControlUpdater* _0, syleNex.ObserverEvents.MixerObserverEvent* _1);

    /// <summary>
    /// Takes the object and a uint flag word and returns a pointer, the same shape as the managed
    /// DeleteString further down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DeleteControlUpdater(syleNex.ObserverEvents.ControlUpdater* _0, uint _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool MixerEventIsSet(syleNex.ObserverEvents.MixerObserverEvent* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool MixerEventMatches(syleNex.ObserverEvents.MixerObserverEvent* _0, ObserverNotifyEvent* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ControlUpdaterNotify(syleNex.ObserverEvents.ControlUpdater* _0, Subject* _1, ObserverNotifyEvent* _2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ControlUpdaterSetEnabled(syleNex.ObserverEvents.ControlUpdater* _0, [MarshalAs(UnmanagedType.U1)] bool _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DeleteObserver(Observer* _0, uint _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyObserver(Observer* _0);

    /// <summary>
    /// Backs the three DestroyContainer overloads for std.bf, std.bi and std.bg, which all cast
    /// their argument to std.List.
    /// </summary>
    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyList(std.List* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyControlUpdater(syleNex.ObserverEvents.ControlUpdater* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DestroyWindow(HWND__* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ShowWindow(HWND__* _0, int _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* ConstructException(std.exception* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* ConstructSubString(NativeBlock28* _0, NativeBlock28* _1, uint _2, uint _3);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* ConstructException(std.exception* _0, sbyte** _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* _0, int _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* _0, void* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* _0, void* _1, int _2, void* _3);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(void* _0, _s__ThrowInfo* _1);

    /// <summary>
    /// TimeUnit has three construct overloads, each told apart by its EntryPoint: a copy here, from
    /// a sample count further down, and from an MBT near the end.
    /// </summary>
    [DllImport("nTrackNative", EntryPoint = "ConstructTimeUnitCopy")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TimeUnit* ConstructTimeUnit(TimeUnit* _0, TimeUnit* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void EnterReadLock(syleNex.Sync.ReadWriteLockWordTearing* _0, int _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void EnterWriteLock(syleNex.Sync.ReadWriteLockWordTearing* _0, int _1);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ExitReadLock(syleNex.Sync.ReadWriteLockWordTearing* _0);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ExitWriteLock(syleNex.Sync.ReadWriteLockWordTearing* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyTimeoutException(syleNex.Sync.ReadWriteLockWordTearing.TimeoutExpiredException* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe syleNex.Sync.ReadWriteLockWordTearing.TimeoutExpiredException* CopyTimeoutException(syleNex.Sync.ReadWriteLockWordTearing.TimeoutExpiredException* _0, syleNex.Sync.ReadWriteLockWordTearing.TimeoutExpiredException* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DeleteTimeoutException(syleNex.Sync.ReadWriteLockWordTearing.TimeoutExpiredException* _0, uint _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.ce* ConstructHolder(std.ce* _0, cf* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyHolder(std.ce* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe cf* HolderGet(std.ce* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe syleNex.InTrackChannel* SharedChannelGet(boost.shared_ptr* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint WaitForSingleObject(void* _0, uint _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetCurrentThreadId();

    /// <summary>
    /// DestroySharedPtr calls this on the count located four bytes into a shared_ptr.
    /// </summary>
    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReleaseSharedCount(boost.detail.shared_count* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int StripeIndex(StripeID* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe StripeMode StripeModeOf(StripeID* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint timeGetTime();

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int InterlockedExchange(int* _0, int _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PulseEvent(void* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int TlsSetValue(uint _0, void* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* TlsGetValue(uint _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TimeUnit* TimeUnitAdd(TimeUnit* _0, long _1);

    [DllImport("nTrackNative", EntryPoint = "ConstructTimeUnitSamples")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TimeUnit* ConstructTimeUnit(TimeUnit* _0, long _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TimeUnit* TimeUnitPlus(TimeUnit* _0, TimeUnit* _1, TimeUnit* _2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TimeUnit* TimeUnitMinus(TimeUnit* _0, TimeUnit* _1, TimeUnit* _2);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe long TimeUnitSamples(TimeUnit* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe long TimeUnitTicks(TimeUnit* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundType* GetSurroundType(SurroundConfiguration* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.ck.iterator* SpeakerListBegin(std.ck* _0, std.ck.iterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.ck.iterator* SpeakerListEnd(std.ck* _0, std.ck.iterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock12* ConstructBlock12(NativeBlock12* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyBlock12(NativeBlock12* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock12* AssignBlock12(NativeBlock12* _0, NativeBlock12* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void Block12PushBack(NativeBlock12* _0, SurroundSpeaker** _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.ConfigListIterator* ConfigListBegin(std.ConfigList* _0, std.ConfigListIterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.ConfigListIterator* ConfigListEnd(std.ConfigList* _0, std.ConfigListIterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ConfigListAdd(std.ConfigList* _0, SpeakerConfiguration* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.SpeakerSetPtr* ConstructTypePtr(std.SpeakerSetPtr* _0, SpeakerSet* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyTypePtr(std.SpeakerSetPtr* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SpeakerSet* TypePtrGet(std.SpeakerSetPtr* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* Block16At(NativeBlock16* _0, uint _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.co* SpeakerIteratorValue(std.ck.iterator* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.ck.iterator* SpeakerIteratorNext(std.ck.iterator* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool SpeakerIteratorsDiffer(std.ck.const_iterator* _0, std.ck.const_iterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SpeakerConfiguration* ConfigIteratorValue(std.ConfigIterator* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.ConfigIterator* ConfigIteratorNext(std.ConfigIterator* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool ConfigIteratorsDiffer(std.ConfigIterator* _0, std.ConfigIterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.TempoIterator* TempoIteratorAdvance(std.TempoIterator* _0, std.TempoIterator* _1, int _2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.TempoIterator* TempoIteratorRetreat(std.TempoIterator* _0, std.TempoIterator* _1, int _2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool MbtLess(MBT* _0, MBT* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void MbtNormalize(MBT* _0, tempo_inf* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe tempo_inf* ConstructTempoInfo(tempo_inf* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe _measure_status* ConstructMeasureStatus(_measure_status* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool MbtEquals(MBT* _0, MBT* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int TempoInfoTicks(tempo_inf* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe MBT* MbtAdd(MBT* _0, MBT* _1, MBT* _2, tempo_inf* _3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.TempoIterator* TempoListBegin(std.TempoList* _0, std.TempoIterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool TempoIteratorsEqual(std.TempoConstIterator* _0, std.TempoConstIterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool TempoIteratorsDiffer(std.TempoConstIterator* _0, std.TempoConstIterator* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe MBT* ConstructMbt(MBT* _0);

    [DllImport("nTrackNative", EntryPoint = "ConstructMbtValues")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe MBT* ConstructMbt(MBT* _0, int _1, int _2, int _3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.TempoIterator* TempoListEnd(std.TempoList* _0, std.TempoIterator* _1);

    /// <summary>
    /// aggiorna_measure_status reads the value returned here. It takes the first int of the change
    /// as its type and copies fields from fixed offsets.
    /// </summary>
    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TempoChange* TempoIteratorValue(std.TempoIterator* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* SamplesTimeToString(CSamplesTime* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock16* ConstructBlock16(NativeBlock16* _0);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetSamplesTimeFormat(CSamplesTime* _0, CSamplesTime.csamples_out_type _1, int _2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe CSamplesTime.csamples_out_type GetSamplesTimeFormat(CSamplesTime* _0);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe long ParseSamplesTime(CSamplesTime* _0, sbyte* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* ConstructString(NativeBlock28* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* AssignString(NativeBlock28* _0, NativeBlock28* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void Block16PushBack(NativeBlock16* _0, NativeBlock28* _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SwapStrings(NativeBlock28* _0, NativeBlock28* _1);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* SpeakerName(SurroundSpeaker* _0, NativeBlock28* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* SpeakerShortName(SurroundSpeaker* _0, NativeBlock28* _1);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool SpeakerHasPosition(SurroundSpeaker* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundPosition* SpeakerPosition(SurroundSpeaker* _0, SurroundPosition* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool PositionalSpeakerHasPosition(SurroundSpeakerPositional* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundPosition* PositionalSpeakerPosition(SurroundSpeakerPositional* _0, SurroundPosition* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool LfeSpeakerHasPosition(SurroundSpeakerLFE* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundPosition* LfeSpeakerPosition(SurroundSpeakerLFE* _0, SurroundPosition* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroySpeakerList(std.cq* _0);

    [DllImport("nTrackNative")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock28* SurroundTypeName(SurroundType* _0, NativeBlock28* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundType* ConstructSurroundType(SurroundType* _0, NativeBlock28* _1, SpeakerSet* _2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SpeakerSet* SurroundTypeSpeakers(SurroundType* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundTypeInit* ConstructSurroundTypeInit(SurroundTypeInit* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.cq* ConstructSpeakerList(std.cq* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeBlock12* ConstructBlock12(NativeBlock12* _0, NativeBlock12* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroySpeakerSet(SpeakerSet* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroySpeakerItem(SpeakerItem* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReleaseSpeakerItem(SpeakerItem* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool SpeakerItemIsEmpty(SpeakerItem* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe SurroundSpeaker* SpeakerItemGet(SpeakerItem* _0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DeleteSpeakerSet(SpeakerSet* _0, uint _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DeleteSpeakerItem(SpeakerItem* _0, uint _1);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool StringsEqual(NativeBlock28* _0, NativeBlock28* _1);

    [DllImport("nTrackNative", EntryPoint = "ConstructTimeUnitMbt")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TimeUnit* ConstructTimeUnit(TimeUnit* _0, MBT* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe CSamplesTime* ConstructSamplesTime(CSamplesTime* _0, long _1);

    [DllImport("nTrackNative", EntryPoint = "ConstructSamplesTimeDefault")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe CSamplesTime* ConstructSamplesTime(CSamplesTime* _0);

    [DllImport("nTrackNative", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool StringsDiffer(NativeBlock28* _0, NativeBlock28* _1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe TimeUnit* TimeUnitSubtract(TimeUnit* _0, long _1);

    /// <summary>
    /// uint.MaxValue in either reason field marks it as not set. The method returns true when the
    /// DLL main reason is not set or the vcclrit reason is set. Otherwise it returns true only for
    /// DLL main reasons other than 0 and 1.
    /// </summary>
    internal static bool IsSafeForManagedCode()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        // Example: a DLL main reason of 1 with the vcclrit reason at MaxValue returns false, while
        // a reason of 2 under the same conditions returns true.
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Ignores cookie and always returns 0.
    /// </summary>
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Two cases need initialization. The first is a non-default domain not yet marked
    /// appDomainInitialized. The second is the default domain when processInitialized is false and
    /// the native startup state is still __uninitialized. Example: in the default domain, with
    /// processInitialized false but the native state past __uninitialized, the result is false.
    /// </summary>
    internal static bool NeedsInitialization()
    {
        return (IsNonDefaultAppDomain() && !appDomainInitialized) || (IsDefaultAppDomain() && !processInitialized && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    /// <summary>
    /// Each Reset method returns one shared field to its starting value (zero, false or
    /// NotStarted), so a gate or progress state no longer reads as already passed.
    /// </summary>
    internal static void ResetExitRegistered()
    {
        exitRegistered = 0;
    }

    internal static void ResetExitFlag()
    {
        exitFlag = 0;
    }

    internal static void ResetRegistrationDone()
    {
        registrationDone = false;
    }

    internal static void ResetRegisterState()
    {
        registerState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetInitState()
    {
        initState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetUnloadState()
    {
        unloadState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetLoadState()
    {
        loadState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    /// <summary>
    /// The message is stored before InitializeNative runs. If native initialization throws,
    /// LoadModule's catch then reports this default-appdomain text instead of the generic one.
    /// </summary>
    internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* languages)
    {
        string text = "The C++ module failed to load while attempting to initialize the default appdomain.\n";
        SetHandleMessage((NativeHandle*)languages, text);
        InitializeNative();
    }

    /// <summary>
    /// Stores its stage message first, as InitializeDefaultAppDomain does, so a failure while
    /// attaching the handlers reports this stage.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* languages)
    {
        string text = "The C++ module failed to load during registration for the unload events.\n";
        SetHandleMessage((NativeHandle*)languages, text);
        // DomainUnload becomes the handler for both the domain-unload and process-exit events.
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    /// <summary>
    /// The one path through which DomainUnload and CleanupOnFailure both run the app exit
    /// callbacks.
    /// </summary>
    private static void RunAppExitCallbacks()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callbacks and then resets the startup flags. _cexit runs only when the native
    /// startup was done here, and the startup state returns to uninitialized so a later load can
    /// initialize again.
    /// </summary>
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        // The exit callbacks run first, while appDomainInitialized and the other startup flags
        // still hold their loaded values.
        _exit_callback();
        appDomainInitialized = false;
        if (nativeStartupDoneHere)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            nativeStartupDoneHere = false;
        }
        // processInitialized is cleared on both branches. In the default domain,
        // NeedsInitialization returns true again only if the native startup state was also reset
        // above.
        processInitialized = false;
        return 0;
    }

    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // With exitRegistered at 0 the handler returns at once, so nothing runs on unload before
        // registration.
        if (exitRegistered != 0)
        {
            // Exchange returns the old value. Of the two registered events, or of threads racing,
            // only the first caller to see 0 continues, and every later call finds 1 and returns.
            if (Interlocked.Exchange(ref exitFlag, 1) == 0)
            {
                // Only the call that brings the count of loaded instances to zero runs the final
                // teardown after the callbacks.
                bool unloadingAppDomain = Interlocked.Decrement(ref loadedInstances) == 0;
                RunAppExitCallbacks();
                // Example: with loadedInstances at 2, the first pass drops it to 1 and runs only
                // the callbacks. The pass that drops it from 1 to 0 also calls FinalTeardown.
                if (unloadingAppDomain)
                {
                    FinalTeardown();
                }
            }
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void CleanupOnFailure(CrtImplementationDetails.LanguageSupport* languages, Exception innerException)
    {
        // Follows the unload path: undoes this load's increment, runs the callbacks, and tears
        // down when the count reaches zero.
        try
        {
            bool unloadingAppDomain = Interlocked.Decrement(ref loadedInstances) == 0;
            RunAppExitCallbacks();
            if (unloadingAppDomain)
            {
                FinalTeardown();
            }
        }
        catch (Exception e)
        {
            // A failure during cleanup is combined with the load failure. This call always throws,
            // so LoadModule's own ThrowModuleLoadException after CleanupOnFailure is never reached
            // on this path.
            ThrowNestedModuleLoadException(innerException, e);
        }
        catch
        {
            // Catches throws whose object does not derive from Exception and passes null as the
            // cleanup error.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void LoadModule(CrtImplementationDetails.LanguageSupport* languages)
    {
        // Stays false until the finally block below runs, so a failure before the increment skips
        // CleanupOnFailure entirely.
        bool flag = false;
        // Marks the try that follows as a constrained execution region, so the runtime prepares
        // its finally block before the try is entered.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            string text = "The C++ module failed to load.\n";
            // The generic message that a failure reports unless a later stage overwrites it.
            SetHandleMessage((NativeHandle*)languages, text);
            // The increment sits in the finally block of an empty constrained try. This keeps a
            // thread abort from landing between bumping loadedInstances and setting flag, which would
            // leave the count and the cleanup decision out of step.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref loadedInstances);
                flag = true;
            }
            // Errors from here on are caught below. Cleanup runs only when loadedInstances was
            // incremented, and then a load exception is raised carrying the stage message.
            RunLoadStages(languages);
        }
        catch (Exception e)
        {
            if (flag)
            {
                CleanupOnFailure(languages, e);
            }
            // GetHandleMessage returns whichever message was stored last. A failure inside
            // InitializeDefaultAppDomain therefore reports that stage's text rather than the
            // generic text set above.
            ThrowModuleLoadException(GetHandleMessage((NativeHandle*)languages), e);
        }
        catch
        {
            if (flag)
            {
                CleanupOnFailure(languages, null);
            }
            // Same as above, but with no exception object to pass on as the inner exception.
            ThrowModuleLoadException(GetHandleMessage((NativeHandle*)languages), null);
        }
    }

    /// <summary>
    /// Treats the LanguageSupport storage as a NativeHandle and gives it a GCHandle with no target.
    /// SetHandleMessage and GetHandleMessage depend on this having run, and DestroyLanguageSupport
    /// frees the handle.
    /// </summary>
    internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* languages)
    {
        AllocHandle((NativeHandle*)languages);
        return languages;
    }

    /// <summary>
    /// Frees the GCHandle allocated by ConstructLanguageSupport and zeroes its word, so later
    /// message calls on the same storage throw.
    /// </summary>
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* languages)
    {
        FreeHandle((NativeHandle*)languages);
    }

    [DebuggerStepThrough]
    internal static unsafe NativeHandle* AllocHandle(NativeHandle* handle)
    {
        NativeHandle* ptr = handle;
        // GCHandle.Alloc(null) creates a normal handle with no target yet. Its value is then
        // written as a 32-bit int into the first word of the struct.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)ptr = (int)((uint)((void*)intPtr));
        return ptr;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(NativeHandle* handle)
    {
        NativeHandle* ptr = handle;
        // Rebuilds the GCHandle from the stored word. Casting a word of 0 to GCHandle throws, so
        // freeing twice fails on the second call.
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)ptr = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe NativeHandle* SetHandleMessage(NativeHandle* handle, string t)
    {
        NativeHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // Replaces the target with the new text. The previous message is no longer referenced
        // through this handle.
        gCHandle.Target = t;
        return ptr;
    }

    internal static unsafe string GetHandleMessage(NativeHandle* handle)
    {
        NativeHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // A handle with no message returns null. A target that is not a string makes the cast
        // throw InvalidCastException.
        return (string)gCHandle.Target;
    }

    [DebuggerStepThrough]
    internal static unsafe ValueType GetHandleSlot()
    {
        // Returns null when handleSlot is unset. Otherwise it rebuilds the GCHandle from the raw
        // pointer and returns it boxed as a ValueType.
        if (handleSlot != null)
        {
            IntPtr intPtr = new IntPtr(handleSlot);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    [DebuggerStepThrough]
    internal static bool HasLock()
    {
        // All of the lock methods below branch on this null test.
        return GetLockObject() != null;
    }

    [DebuggerStepThrough]
    internal static unsafe void AddLockRef()
    {
        // First reference: a new object becomes the lock, handleSlot is cleared, and the depth
        // restarts at 0, so the increment below leaves it at 1.
        if (!HasLock())
        {
            object value = new object();
            handleSlot = null;
            SetLockObject(value);
            handleDepth = 0;
        }
        // Later calls only raise the depth and keep the same lock object.
        handleDepth++;
    }

    [DebuggerStepThrough]
    internal static bool EnterLock()
    {
        bool flag = false;
        // Returns false without blocking when no lock object exists, so the caller can tell
        // whether it now holds the monitor.
        if (HasLock())
        {
            Monitor.Enter(GetLockObject());
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough]
    internal static bool ExitLock()
    {
        bool flag = false;
        // Monitor.Exit throws when the calling thread does not hold the monitor, so this call
        // belongs after an EnterLock on the same thread that returned true.
        if (HasLock())
        {
            Monitor.Exit(GetLockObject());
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough]
    internal static bool AcquireLockRef()
    {
        // Reports whether a lock exists after adding the reference. _initatexit_m and
        // _initatexit_app_domain use the result to decide whether to allocate their lists.
        AddLockRef();
        return HasLock();
    }

    /// <summary>
    /// Drops one reference. The lock is freed only at depth zero, so the calls must be paired
    /// with AddLockRef.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {
        // Example: after two AddLockRef calls the depth is 2. The first release leaves 1 and keeps
        // the lock, and the second reaches 0 and calls FreeLockObject.
        handleDepth--;

        if (handleDepth == 0)
        {
            FreeLockObject();
        }
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (AcquireLockRef())
        {
            // 128 bytes with a capacity of 32 gives four bytes per entry. AllocHGlobal takes the
            // block from unmanaged memory, outside the garbage collector.
            IntPtr memory = Marshal.AllocHGlobal(128);
            // Only the encoded value is stored, and the end pointer is set equal to it on the next
            // line.
            __onexitbegin_m = (void**)_encode_pointer(memory.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32u;
            // Returns 1 only when the lock exists. Otherwise it returns 0 and no list is created.
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (AcquireLockRef())
        {
            IntPtr memory = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (void**)_encode_pointer(memory.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        // Unlike _initatexit_m, this returns 1 whether or not the lock and the list were set up.
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // ThisModule is used only for its Module, which determines where ResolveFunctionPointer
        // resolves its tokens.
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        // The incoming pointer value is read as a metadata method token and resolved in this
        // module. It is replaced by the callable entry point that GetFunctionPointer returns.
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// The controller receives the importer before the window is shown.
    /// </summary>
    internal static unsafe void ShowCDRipping(syleNex.CDImporter* importer)
    {
        SetCDImporter(importer);
        CDRipping.Controller.Instance().Show();
    }

    internal static unsafe void CreateWpfWindow(syleNex.UI.WpfWindowHandle* handle, HWND__* hParent, uint windowStyle)
    {
        syleNex.UI.WpfWindowHandle* ptr = handle;
        // The first word of the handle struct holds a GCHandle value that must already be
        // allocated, because casting 0 to GCHandle throws.
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // Any window already held is destroyed first, so one handle never owns two HwndSource
        // windows.
        if (null != gCHandle.Target)
        {
            DestroyWpfWindow(ptr);
        }
        // The parent is also recorded in the struct as an int, next to the GCHandle word.
        ptr->hParent = (int)hParent;
        IntPtr intPtr2 = (IntPtr)((void*)hParent);
        // HwndSource arguments: class style 0, the caller's window style, extended style 0,
        // position 0,0, the name "test", and hParent as the parent window.
        HwndSource hwndSource = new HwndSource(0, (int)windowStyle, 0, 0, 0, "test", intPtr2);
        // The GCHandle keeps the new source reachable until DestroyWpfWindow clears the target.
        gCHandle.Target = hwndSource;
    }

    internal static unsafe void ShowWpfWindow(syleNex.UI.WpfWindowHandle* handle)
    {
        syleNex.UI.WpfWindowHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // Needs a window created by CreateWpfWindow. With no target, the cast yields null and
        // reading Handle throws NullReferenceException.
        IntPtr intPtr2 = ((HwndSource)gCHandle.Target).Handle;
        ShowWindow((HWND__*)intPtr2.ToPointer(), 5);
    }

    internal static unsafe void DestroyWpfWindow(syleNex.UI.WpfWindowHandle* handle)
    {
        syleNex.UI.WpfWindowHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // With no window held this does nothing, so CreateWpfWindow and OnEmptyProjectClosed can
        // call it whether or not a window exists.
        if (gCHandle.Target != null)
        {
            IntPtr intPtr2 = ((HwndSource)gCHandle.Target).Handle;
            DestroyWindow((HWND__*)intPtr2.ToPointer());
            // Clearing the target drops the HwndSource reference, while the GCHandle stays
            // allocated for the next CreateWpfWindow.
            gCHandle.Target = null;
        }
    }

    internal static unsafe void FreeWpfWindowHandle(syleNex.UI.WpfWindowHandle* handle)
    {
        syleNex.UI.WpfWindowHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // Frees the handle itself and zeroes the word, after which the WPF window methods above
        // throw on this struct. Freeing does not close a window still held as the target;
        // DestroyWpfWindow does that.
        gCHandle.Free();
        *(int*)ptr = 0;
    }

    internal static unsafe void OnEmptyProjectClosed(EmptyProjectCloser* closer, Subject* theChangedSubject, ObserverNotifyEvent* ev)
    {
        // Reads the int 16 bytes into the closer, adds 4, treats the result as the address of a
        // WpfWindowHandle, and closes the window it holds.
        DestroyWpfWindow((syleNex.UI.WpfWindowHandle*)(*(int*)((byte*)closer + 16L) + 4));
    }

    /// <summary>
    /// Stores the connector in emptyProjectConnector first, then builds the 20-byte prompt. If
    /// construction throws, the raw block is released, and a failed allocation returns null.
    /// </summary>
    internal static unsafe syleNex.UI.EmptyProjectPrompt* CreateEmptyProjectPrompt(syleNex.UI.EmptyProjectConnector* connector)
    {
        // The connector is stored even when the allocation or construction below fails.
        emptyProjectConnector = connector;
        EmptyProjectPromptImpl* prompt = (EmptyProjectPromptImpl*)@new((uint)sizeof(EmptyProjectPromptImpl));
        bool constructed = false;
        EmptyProjectPromptImpl* result;
        try
        {
            if (prompt != null)
            {
                result = ConstructEmptyProjectPrompt(prompt);
                constructed = true;
            }
            else
            {
                result = null;
                // A failed allocation also sets constructed, so the finally block has nothing to
                // delete and the method returns null.
                constructed = true;
            }
        }
        finally
        {
            // constructed is false here only when ConstructEmptyProjectPrompt threw. The raw block
            // is deleted and the exception keeps propagating.
            if (!constructed)
            {
                delete((void*)prompt);
            }
        }
        return (syleNex.UI.EmptyProjectPrompt*)result;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreePromptWindowHandle(PromptWindowHandle* handle)
    {
        // Same pattern as FreeWpfWindowHandle: free the GCHandle, then zero the first word so it
        // cannot be rebuilt.
        PromptWindowHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)ptr = 0;
    }

    internal static unsafe HwndSource GetPromptWindowSource(PromptWindowHandle* handle)
    {
        PromptWindowHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // The target must be an HwndSource or null. Any other object makes the cast throw
        // InvalidCastException.
        return (HwndSource)gCHandle.Target;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreePromptDelegateHandle(DelegateTargetHandle* handle)
    {
        DelegateTargetHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)ptr = 0;
    }

    internal static unsafe DelegateTarget GetPromptDelegateTarget(DelegateTargetHandle* handle)
    {
        DelegateTargetHandle* ptr = handle;
        IntPtr intPtr = new IntPtr(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        // The target must be a DelegateTarget or null, otherwise the cast throws. A word freed by
        // FreePromptDelegateHandle makes the GCHandle cast throw first.
        return (DelegateTarget)gCHandle.Target;
    }

    internal static unsafe void DestroyContainer(std.be* container)
    {
        // Reinterprets the container as a tree for the native DestroyTree.
        DestroyTree((std.Tree*)container);
    }

    internal static unsafe void* DeleteString(NativeBlock28* text, uint flags)
    {
        DestroyString(text);
        // Bit 0 of flags decides whether the storage is freed as well. Example: flags 1 destroys
        // the string and deletes its memory, while flags 0 or 2 only destroy it and leave the
        // storage to the caller.
        if ((flags & 1u) != 0u)
        {
            delete((void*)text);
        }
        // The same pointer is returned either way, even after delete has run.
        return (void*)text;
    }

    internal static unsafe void DestroyContainer(std.bf* container)
    {
        // The three list container types share DestroyList through a pointer cast.
        DestroyList((std.List*)container);
    }

    internal static unsafe void DestroyContainer(std.bi* container)
    {
        DestroyList((std.List*)container);
    }

    internal static unsafe void DestroyContainer(std.bg* container)
    {
        DestroyList((std.List*)container);
    }

    internal static unsafe void DestroySharedPtr(boost.shared_ptr* sharedPtr)
    {
        // Only the shared count four bytes into the shared_ptr is released. The pointer word at
        // the start is left unchanged.
        ReleaseSharedCount((boost.detail.shared_count*)((byte*)sharedPtr + 4L));
    }

    internal static unsafe void aggiorna_measure_status(_measure_status* measure_status)
    {
        // The first int of the current tempo change selects which fields are copied. Any type
        // other than 0 or 1 copies nothing, but the tick and final values below are still
        // recomputed.
        int changeType = *(int*)TempoIteratorValue((std.TempoIterator*)measure_status);
        switch (changeType)
        {
        // Type 0 copies the int at offset 16 of the change into offset 16 of the status. That
        // field feeds the double computed at the end.
        case 0:
            *(int*)((byte*)measure_status + 16L) = *(int*)((byte*)TempoIteratorValue((std.TempoIterator*)measure_status) + 16L);
            break;

        // Type 1 copies two ints, from offsets 24 and 28 of the change into offsets 8 and 12 of
        // the status.
        case 1:
            *(int*)((byte*)measure_status + 8L) = *(int*)((byte*)TempoIteratorValue((std.TempoIterator*)measure_status) + 24L);
            *(int*)((byte*)measure_status + 12L) = *(int*)((byte*)TempoIteratorValue((std.TempoIterator*)measure_status) + 28L);
            break;
        }
        // The global tick count is clamped to at least 1 before use. Example: 0 or -5 become 1,
        // and 960 stays 960.
        int ticksPerQuarter = *global_Ticks_per_quarter;

        int ticks;
        // The clamped value goes to offset 4 and, with the int v at offset 16, gives the double at
        // offset 24 as 60000 / (v × ticks × 0.001). Example: v 120 and ticks 480 give 57.6, and
        // 60000 / 57.6 ≈ 1041.67. A v of 0 makes the divisor 0.0 and the result positive infinity.
        if (1 > ticksPerQuarter)
        {
            ticks = 1;
        }
        else
        {
            ticks = ticksPerQuarter;
        }
        *(int*)((byte*)measure_status + 4L) = ticks;

        *(double*)((byte*)measure_status + 24L) = 60000.0 / ((double)(*(int*)((byte*)measure_status + 16L)) * (double)ticks * 0.001);
    }

    internal static unsafe MBT* MBTFromString(string str)
    {
        // Any of ',', '.' and ':' separates the fields. "12.3.240", "12:3:240" and "12,3.240" all
        // give measure 12, beat 3, tick 240.
        char[] separator = ",.:".ToCharArray();
        // A null str throws NullReferenceException here, before anything is allocated.
        string[] array = str.Split(separator);
        MBT* result;
        // Fewer than three parts returns null without allocating, as for "12.3". Any parts after
        // the third are ignored.
        if (array.Length < 3)
        {
            result = null;
        }
        else
        {
            // All parsing happens before the allocation. An empty or non-numeric part throws
            // FormatException, and an out-of-range one throws OverflowException, with no native
            // memory held.
            int measure = Convert.ToInt32(array[0]);
            int beat = Convert.ToInt32(array[1]);
            int tick = Convert.ToInt32(array[2]);
            MBT* ptr = (MBT*)@new((uint)sizeof(MBT));
            bool constructed = false;
            try
            {
                if (ptr != null)
                {
                    // The caller owns the returned native MBT. A failed allocation returns null,
                    // the same result as too few parts.
                    result = ConstructMbt(ptr, measure, beat, tick);
                    constructed = true;
                }
                else
                {
                    result = null;
                    constructed = true;
                }
            }
            finally
            {
                // constructed is false here only if ConstructMbt threw. The raw block is deleted
                // and the exception continues to the caller.
                if (!constructed)
                {
                    delete((void*)ptr);
                }
            }
        }
        return result;
    }

    internal static unsafe void DestroySamplesTime(CSamplesTime* samplesTime)
    {
        // Only the string twelve bytes into the samples time is destroyed. The CSamplesTime
        // storage itself is not freed here.
        DestroyString((NativeBlock28*)((byte*)samplesTime + 12L));
    }
}
