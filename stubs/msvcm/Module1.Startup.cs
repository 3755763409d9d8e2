// Replacement for the C++/CLI runtime's managed startup (the runtime's managed part is not
// available here): the module's start, its startup state, the lock object and the exit lists
// that Module1's module code uses.
using System;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails
{
	/// <summary>
	/// GCHandle slot holding the message of the load stage that is running.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport { }

	internal class Progress
	{
		internal enum State
		{
			NotStarted,
			Started,
			Completed
		}
	}

	/// <summary>
	/// Names this module for GetThisModuleHandle.
	/// </summary>
	internal class ThisModule { }
}

/// <summary>
/// A native block whose first 4 bytes hold a GCHandle.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeHandle { }

internal enum __enative_startup_state
{
	__uninitialized,
	__initializing,
	__initialized
}

internal partial class Module1
{
	internal static __enative_startup_state __native_startup_state;

	/// <summary>
	/// Reasons recorded by the native loader; uint.MaxValue until set.
	/// </summary>
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;

	/// <summary>
	/// Whether this appdomain is initialized, whether the native startup ran for the process, whether
	/// that startup was done here (so _cexit runs at exit), and the count of loaded instances.
	/// </summary>
	internal static bool appDomainInitialized;
	internal static bool processInitialized;
	internal static bool nativeStartupDoneHere;
	internal static int loadedInstances;

	/// <summary>
	/// The per-process exit list: encoded begin and end, and its size in entries.
	/// </summary>
	internal static unsafe void** __onexitbegin_m;
	internal static unsafe void** __onexitend_m;
	internal static uint __exit_list_size_m;

	/// <summary>
	/// The module's start: runs the load stages with a LanguageSupport for their messages.
	/// </summary>
	static unsafe Module1()
	{
		CrtImplementationDetails.LanguageSupport languages;
		ConstructLanguageSupport(&languages);
		try
		{
			LoadModule(&languages);
		}
		finally
		{
			DestroyLanguageSupport(&languages);
		}
	}

	/// <summary>
	/// The per-appdomain path applies outside the default appdomain.
	/// </summary>
	internal static bool IsNonDefaultAppDomain()
	{
		return !AppDomain.CurrentDomain.IsDefaultAppDomain();
	}

	/// <summary>
	/// The per-process path applies in the default appdomain.
	/// </summary>
	internal static bool IsDefaultAppDomain()
	{
		return AppDomain.CurrentDomain.IsDefaultAppDomain();
	}

	/// <summary>
	/// Runs the native startup of the process once.
	/// </summary>
	internal static void InitializeNative()
	{
		if (__native_startup_state == __enative_startup_state.__uninitialized)
		{
			__native_startup_state = __enative_startup_state.__initializing;
			__native_startup_state = __enative_startup_state.__initialized;
			nativeStartupDoneHere = true;
		}
		processInitialized = true;
	}

	/// <summary>
	/// The load stages: the default appdomain, the exit lists, then the unload events.
	/// </summary>
	internal static unsafe void RunLoadStages(CrtImplementationDetails.LanguageSupport* languages)
	{
		loadState = CrtImplementationDetails.Progress.State.Started;
		if (NeedsInitialization())
		{
			initState = CrtImplementationDetails.Progress.State.Started;
			if (IsDefaultAppDomain())
			{
				InitializeDefaultAppDomain(languages);
			}
			initState = CrtImplementationDetails.Progress.State.Completed;
		}
		registerState = CrtImplementationDetails.Progress.State.Started;
		if (_initatexit_app_domain() != 0 && _initatexit_m() != 0)
		{
			exitRegistered = 1;
		}
		appDomainInitialized = true;
		RegisterUnloadEvents(languages);
		registrationDone = true;
		registerState = CrtImplementationDetails.Progress.State.Completed;
		loadState = CrtImplementationDetails.Progress.State.Completed;
	}

	/// <summary>
	/// Final teardown, once the last instance is gone.
	/// </summary>
	internal static unsafe void FinalTeardown()
	{
		unloadState = CrtImplementationDetails.Progress.State.Started;
		NativeExitCallback(null);
		unloadState = CrtImplementationDetails.Progress.State.Completed;
	}

	internal static unsafe void SetLockObject(object value)
	{
		handleSlot = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal static unsafe object GetLockObject()
	{
		return handleSlot == null ? null : GCHandle.FromIntPtr(new IntPtr(handleSlot)).Target;
	}

	internal static unsafe void FreeLockObject()
	{
		if (handleSlot != null)
		{
			GCHandle.FromIntPtr(new IntPtr(handleSlot)).Free();
			handleSlot = null;
		}
	}

	internal static unsafe void _app_exit_callback()
	{
		RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
	}

	internal static unsafe void _exit_callback()
	{
		RunExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size_m);
	}

	/// <summary>
	/// Calls the list's functions, newest first, then frees the list and drops its lock reference.
	/// Entries and both ends are stored encoded. (Mono cannot compile a pointer to a function
	/// pointer, so the lists are typed void**.)
	/// </summary>
	private static unsafe void RunExitList(ref void** begin, ref void** end, ref uint size)
	{
		if (size == 0)
		{
			return;
		}
		void** first = (void**)_decode_pointer(begin);
		void** last = (void**)_decode_pointer(end);
		while (--last >= first)
		{
			delegate*<void> function = (delegate*<void>)_decode_pointer(*last);
			*last = _encoded_null();
			if (function != null)
			{
				function();
			}
		}
		Marshal.FreeHGlobal(new IntPtr(first));
		begin = end = (void**)_encoded_null();
		size = 0;
		ReleaseLockRef();
	}
}
