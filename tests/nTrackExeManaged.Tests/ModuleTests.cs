/*
 * Exercises Module1's load and unload machinery: module start through `Module1.@new`,
 * `DomainUnload` running the registered exit callbacks, handle messages, the reference-counted
 * lock, the destroy helpers, the DllMain safety check, the startup-state check, load-failure
 * exceptions and token-to-pointer resolution. These tests read and change Module1 statics shared
 * across the assembly. Values they change are restored afterwards, either in `finally` blocks or,
 * in the lock test, at the end of the test.
 */
using System;
using System.Reflection;
using Xunit;

public unsafe class ModuleTests
{
    /// <summary>
    /// Counts calls to `OnExit`. It is static because `OnExit` is handed to the exit list as a
    /// static function pointer.
    /// </summary>
    static int exits;

    static void OnExit() { exits++; }

    [Fact]
    public void ModuleStartsAndUnloadsOnce()
    {
        // `Module1.@new` is called before the state checks, which then expect load Completed,
        // registration done, exactly one exit registration and native startup initialized.
        Module1.@new(1);
        Assert.Equal(CrtImplementationDetails.Progress.State.Completed, Module1.loadState);
        Assert.True(Module1.registrationDone);
        Assert.Equal(1, Module1.exitRegistered);
        Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);
        Assert.False(Module1.NeedsInitialization());

        // The exit-list bounds are kept encoded. The test decodes the start, stores an encoded
        // pointer to `OnExit` in its first slot and sets the end one slot later, so the list holds
        // exactly that one callback.
        var begin = (void**)Module1._decode_pointer(Module1.__onexitbegin_app_domain);
        *begin = Module1._encode_pointer((void*)(delegate*<void>)&OnExit);
        Module1.__onexitend_app_domain = (void**)Module1._encode_pointer(begin + 1);
        int loaded = Module1.loadedInstances;

        // `DomainUnload` runs twice, but `OnExit` runs once and `loadedInstances` drops by one.
        // Both exit-list sizes end at 0, and native startup returns to uninitialized.
        Module1.DomainUnload(null, EventArgs.Empty);
        Module1.DomainUnload(null, EventArgs.Empty);

        Assert.Equal(1, exits);
        Assert.Equal(loaded - 1, Module1.loadedInstances);
        Assert.Equal(0u, Module1.__exit_list_size_app_domain);
        Assert.Equal(0u, Module1.__exit_list_size_m);
        Assert.Equal(CrtImplementationDetails.Progress.State.Completed, Module1.unloadState);
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
    }

    [Fact]
    public void HandleMessageRoundTrips()
    {
        CrtImplementationDetails.LanguageSupport languages;
        // The language-support block is used as a handle to store and read back a message;
        // destroying it leaves its first int at 0.
        Module1.ConstructLanguageSupport(&languages);
        Module1.SetHandleMessage((NativeHandle*)&languages, "stage one");
        Assert.Equal("stage one", Module1.GetHandleMessage((NativeHandle*)&languages));
        Module1.DestroyLanguageSupport(&languages);
        Assert.Equal(0, *(int*)&languages);
    }

    [Fact]
    public void LockIsReferenceCounted()
    {
        Module1.@new(1);
        // `AcquireLockRef` raises `handleDepth` by one and `ReleaseLockRef` lowers it back, with
        // enter and exit both succeeding while the reference is held.
        int depth = Module1.handleDepth;
        Assert.True(Module1.AcquireLockRef());
        Assert.Equal(depth + 1, Module1.handleDepth);
        Assert.True(Module1.EnterLock());
        Assert.True(Module1.ExitLock());
        Module1.ReleaseLockRef();
        Assert.Equal(depth, Module1.handleDepth);

        // With the depth forced to 1, a release drops the last reference: `HasLock` and
        // `EnterLock` turn false until `AddLockRef` restores the lock at depth 1. The saved depth
        // is written back at the end of the test.
        Module1.handleDepth = 1;
        Module1.ReleaseLockRef();
        Assert.False(Module1.HasLock());
        Assert.False(Module1.EnterLock());
        Module1.AddLockRef();
        Assert.True(Module1.HasLock());
        Assert.Equal(1, Module1.handleDepth);
        Module1.handleDepth = depth;
    }

    [Fact]
    public void DestroyHelpersEmptyContainersAndReleaseAnOwner()
    {
        // The native helpers start with 3 list nodes, 5 tree nodes and 2 owners. After the destroy
        // calls, the sizes are 0 and one owner remains.
        std.bf* list = StandIn.CreateList(3);
        std.be* tree = StandIn.CreateTree(5);
        boost.shared_ptr* sharedPtr = StandIn.CreateSharedPtr(2);
        Assert.Equal(3, StandIn.ListSize(list));
        Assert.Equal(5, StandIn.TreeSize(tree));

        Module1.DestroyContainer(list);
        Module1.DestroyContainer(tree);
        Module1.DestroySharedPtr(sharedPtr);

        Assert.Equal(0, StandIn.ListSize(list));
        Assert.Equal(0, StandIn.TreeSize(tree));
        Assert.Equal(1, StandIn.SharedPtrOwners(sharedPtr));
    }

    [Fact]
    public void ManagedCodeIsSafeOutsideDllMainStartAndStop()
    {
        Module1.@new(1);
        try
        {
            Assert.True(Module1.IsSafeForManagedCode());
            // Managed code is unsafe while the DllMain reason is 1 or 0 and safe at 2. It is safe
            // again at reason 1 once the vcclrit reason is also 1. The `finally` block leaves both
            // reasons at `uint.MaxValue`.
            Module1.__native_dllmain_reason = 1;
            Assert.False(Module1.IsSafeForManagedCode());
            Module1.__native_dllmain_reason = 0;
            Assert.False(Module1.IsSafeForManagedCode());
            Module1.__native_dllmain_reason = 2;
            Assert.True(Module1.IsSafeForManagedCode());
            Module1.__native_dllmain_reason = 1;
            Module1.__native_vcclrit_reason = 1;
            Assert.True(Module1.IsSafeForManagedCode());
        }
        finally
        {
            Module1.__native_dllmain_reason = Module1.__native_vcclrit_reason = uint.MaxValue;
        }
    }

    [Fact]
    public void InitializationIsNeededUntilTheNativeStartupRan()
    {
        Module1.@new(1);
        bool initialized = Module1.processInitialized;
        __enative_startup_state state = Module1.__native_startup_state;
        try
        {
            // Initialization is needed only while the process is not initialized and native
            // startup is uninitialized. It is not needed while startup is initializing or once the
            // process is initialized.
            Module1.processInitialized = false;
            Module1.__native_startup_state = __enative_startup_state.__uninitialized;
            Assert.True(Module1.NeedsInitialization());
            Module1.__native_startup_state = __enative_startup_state.__initializing;
            Assert.False(Module1.NeedsInitialization());
            Module1.processInitialized = true;
            Module1.__native_startup_state = __enative_startup_state.__uninitialized;
            Assert.False(Module1.NeedsInitialization());
        }
        finally
        {
            Module1.processInitialized = initialized;
            Module1.__native_startup_state = state;
        }
    }

    [Fact]
    public void FailedLoadThrowsWithTheStageMessage()
    {
        var error = new InvalidOperationException("inner");
        // The stage exception keeps the given error as `InnerException`. The nested variant also
        // keeps the cleanup exception in `NestedException`.
        var thrown = Assert.Throws<ModuleLoadException>(() => Module1.ThrowModuleLoadException("stage", error));
        Assert.Same(error, thrown.InnerException);
        var nested = Assert.Throws<ModuleLoadException>(() => Module1.ThrowNestedModuleLoadException(error, new Exception("cleanup")));
        Assert.Equal("cleanup", nested.NestedException.Message);
    }

    [Fact]
    public void ResolveFunctionPointerFindsTheMethodOfAToken()
    {
        MethodInfo method = typeof(Module1).GetMethod("KeepAliveCallback", BindingFlags.Static | BindingFlags.NonPublic);
        // The method's metadata token is passed where a function pointer is expected, and the
        // resolved value must equal the runtime's function pointer for that method.
        delegate*<void*> resolved = Module1.ResolveFunctionPointer((delegate*<void*>)method.MetadataToken);
        Assert.True(method.MethodHandle.GetFunctionPointer() == (IntPtr)resolved);
    }
}
