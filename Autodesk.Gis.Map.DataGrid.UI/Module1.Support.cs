/*
 * Supports the module's load and unload by reading native startup state, guarding app-domain exit
 * with a shared reference count, and keeping a load-failure message in a GC handle slot. It also
 * wraps native structs and interface handles through their raw 32-bit fields.
 * RegisterAppDomainHandlers first stores a generic failure message through SetGcHandleTarget, then
 * increments ModuleReferenceCount, then calls InitializeModule. If that fails, ExitAppDomainSafely
 * balances the count and the stored message is logged. HandleAppDomainExit and ExitAppDomainSafely
 * both decrement the same counter, and only the caller that takes it to zero runs
 * ReleaseModuleResources. Every handle helper reads or writes its slot as a 32-bit int: Assign*
 * helpers add a reference through AddRefInterface, while Set*, Clear* and PointerRef helpers store
 * or expose the slot without one.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Returns false only when __native_dllmain_reason still holds the all-ones sentinel,
    /// unchecked((uint)-1). Every other value, including 0, counts as set. The U1 marshalling
    /// returns the bool as a single byte to native callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllMainReasonSet()
    {
        bool isSet;

        if (__native_dllmain_reason == unchecked((uint)(-1)))
            isSet = false;
        else
            isSet = true;
        return isSet;
    }

    /// <summary>
    /// True only for the reason value 1. CanSkipDllMainPhase uses this check and IsProcessDetach to
    /// find the two reason values for which it does not skip.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessAttach()
    {
        return __native_dllmain_reason == 1u;
    }

    /// <summary>
    /// True only for the reason value 0, which IsDllMainReasonSet treats as set, so this value is
    /// distinct from the unset sentinel.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessDetach()
    {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// Uses the same all-ones sentinel test as IsDllMainReasonSet, applied to
    /// __native_vcclrit_reason instead.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsVcclritReasonSet()
    {
        bool isSet;

        if (__native_vcclrit_reason == unchecked((uint)(-1)))
            isSet = false;
        else
            isSet = true;
        return isSet;
    }

    /// <summary>
    /// The DllMain phase can be skipped when no DllMain reason is recorded, or when a vcclrit
    /// reason is recorded, whatever the DllMain value is. Otherwise it can be skipped only for
    /// reasons other than 1 and 0. Examples: an unset reason gives true; reason 2 with vcclrit
    /// unset gives true; reason 1 with vcclrit unset gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CanSkipDllMainPhase()
    {
        bool canSkip;

        if (!IsDllMainReasonSet())
            canSkip = true;
        else if (IsVcclritReasonSet())
            canSkip = true;
        else
            canSkip = !IsProcessAttach() && !IsProcessDetach();
        return canSkip;
    }

    /// <summary>
    /// Ignores the cookie and changes no shared field; it always returns 0.
    /// </summary>
    internal static unsafe int OnAppDomainExitStub(void* cookie)
    {
        GC.KeepAlive(System.Int32.MaxValue);
        return 0;
    }

    /// <summary>
    /// Reports startup as in progress in two cases: the DllMain phase is active and
    /// DllMainPhaseDone is still false, or the vcclrit phase is active, VcclritPhaseDone is false
    /// and the native startup state is still __uninitialized. The first branch is checked first, so
    /// an unfinished DllMain phase wins whatever the vcclrit state is.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsStartupInProgress()
    {
        bool inProgress;

        if (IsInDllMainPhase() &&
            !DllMainPhaseDone)
            inProgress = true;
        else if (IsInVcclritPhase() &&
            !VcclritPhaseDone &&
            (__native_startup_state == __enative_startup_state.__uninitialized))
            inProgress = true;
        else
            inProgress = false;
        return inProgress;
    }

    /// <summary>
    /// Returns InitializedFlag as it stands; nothing in this method sets it.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInitialized()
    {
        return InitializedFlag;
    }

    /// <summary>
    /// While RetryCount is 0, HandleAppDomainExit does nothing, so calling this disables that
    /// handler's work until RetryCount becomes nonzero again.
    /// </summary>
    internal static void ClearExitPending()
    {
        RetryCount = 0;
    }

    /// <summary>
    /// Resets the one-shot guard that HandleAppDomainExit takes with Interlocked.Exchange, letting
    /// the next exit event run its body again.
    /// </summary>
    internal static void ClearExitGuard()
    {
        ActiveStepCount = 0;
    }

    /// <summary>
    /// Only resets IsCancelled; no other registration state is touched.
    /// </summary>
    internal static void ClearRegistrationFlag()
    {
        IsCancelled = false;
    }

    /// <summary>
    /// Each of the four Reset*Progress helpers returns exactly one progress field to NotStarted and
    /// leaves the other three alone: Pending here, then Previous, Final and Current.
    /// </summary>
    internal static void ResetLoadProgress()
    {
        PendingProgress = RuntimeSupport.Progress.State.NotStarted;
    }

    internal static void ResetUnloadProgress()
    {
        PreviousProgress = RuntimeSupport.Progress.State.NotStarted;
    }

    internal static void ResetSaveProgress()
    {
        FinalProgress = RuntimeSupport.Progress.State.NotStarted;
    }

    internal static void ResetInitProgress()
    {
        CurrentProgress = RuntimeSupport.Progress.State.NotStarted;
    }

    /// <summary>
    /// The slot at c must already hold a live GC handle from CreateHandlePointer. The message is
    /// placed there before ReportInitFailure runs, so anything that reads the slot afterwards sees
    /// this more specific text.
    /// </summary>
    internal static unsafe void ReportAppDomainInitFailure(RuntimeSupport.LanguageSupport* c)
    {
        SetGcHandleTarget((GcHandleSlot2*)c, "The C++ " + "module failed to load while attempting to initialize the default appdomain.\n");
        ReportInitFailure();
    }

    /// <summary>
    /// Stores the unload-registration failure message first, so the slot already holds it while
    /// RegisterHandler subscribes HandleAppDomainExit.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReportUnloadRegistrationFailure(RuntimeSupport.LanguageSupport* c)
    {
        SetGcHandleTarget((GcHandleSlot2*)c, "The C++ " + "module failed to load during registration for the unload events.\n");
        RegisterHandler(new EventHandler(HandleAppDomainExit));
    }

    /// <summary>
    /// Thin wrapper used by ExitAppDomainSafely. HandleAppDomainExit calls _app_exit_callback
    /// directly instead.
    /// </summary>
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Order matters here: _exit_callback runs before any flag is cleared, and _cexit runs only
    /// when the C runtime was marked initialized. The cookie is ignored and the result is always 0.
    /// </summary>
    internal static unsafe int OnProcessExit(void* cookie)
    {
        _exit_callback();
        DllMainPhaseDone = false;

        // Clearing IsCRuntimeInitialized after _cexit means a repeated call skips _cexit.
        // Resetting the startup state to __uninitialized restores the value that
        // IsStartupInProgress checks.
        if (IsCRuntimeInitialized)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            IsCRuntimeInitialized = false;
        }
        // Once VcclritPhaseDone is false and the state is __uninitialized, IsStartupInProgress
        // reports true again whenever IsInVcclritPhase does.
        VcclritPhaseDone = false;
        return 0;
    }

    /// <summary>
    /// Handles the app-domain exit event, declared under a reliability contract of not corrupting
    /// state. The body runs only if RetryCount is nonzero and this caller is the first to swap
    /// ActiveStepCount from 0 to 1; later events do nothing until ClearExitGuard resets it.
    /// Example: with ModuleReferenceCount at 2, the count drops to 1, the callback runs and
    /// resources stay; at 1 it drops to 0 and ReleaseModuleResources follows the callback.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void HandleAppDomainExit(System.Object source, EventArgs arguments)
    {
        if ((RetryCount != 0) &&
            (System.Threading.Interlocked.Exchange(ref ActiveStepCount, 1) == 0))
        {
            // The decrement result is captured before the callback, so the last-module decision is
            // fixed even if the callback changes the counter.
            Boolean isLastModule = (System.Threading.Interlocked.Decrement(ref ModuleReferenceCount) == 0) ? true : false;
            _app_exit_callback();
            if (isLastModule)
                ReleaseModuleResources();
        }
    }

    /// <summary>
    /// Performs the same decrement, callback and last-module release as HandleAppDomainExit, but
    /// without the RetryCount check or the ActiveStepCount guard. Any exception thrown during exit
    /// is handed to LogNestedError together with innerException, the failure that started the exit,
    /// instead of propagating.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void ExitAppDomainSafely(RuntimeSupport.LanguageSupport* c, System.Exception innerException)
    {
        try
        {
            Boolean isLastModule = (System.Threading.Interlocked.Decrement(ref ModuleReferenceCount) == 0) ? true : false;
            RunAppExitCallback();
            if (isLastModule)
                ReleaseModuleResources();
        }
        catch (System.Exception exception)
        {
            // Passes both the original failure and the new one, so neither error is lost.
            LogNestedError(innerException, exception);
        }
        catch
        {
            // The bare catch handles thrown objects that are not System.Exception; there is no
            // exception object to pass, so null is logged in its place.
            LogNestedError(innerException, null);
        }
    }

    /// <summary>
    /// Loads the module under a constrained region. On failure, the count increment is undone and
    /// the message currently in slot c is logged along with the exception.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void RegisterAppDomainHandlers(RuntimeSupport.LanguageSupport* c)
    {
        // Records whether the reference count was incremented, so the catch blocks undo the
        // increment only when it actually happened.
        Boolean registeredUnloadEvents;
        registeredUnloadEvents = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Setting the generic message first means any failure after this point has text to
            // log, unless a later step replaces it with a more specific one.
            SetGcHandleTarget((GcHandleSlot2*)c, "The C++ " + "module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment and the flag assignment sit in the finally of an empty try inside
                // a constrained region. This keeps an asynchronous abort from separating them, so
                // the flag is true exactly when the count has risen.
                System.Threading.Interlocked.Increment(ref ModuleReferenceCount);
                registeredUnloadEvents = true;
            }
            // InitializeModule runs only after the increment, so if it throws, ExitAppDomainSafely
            // can decrement the count to balance it.
            InitializeModule(c);
        }
        catch (System.Exception exception)
        {
            // ExitAppDomainSafely runs before LogError, so the shared count is already back in
            // balance when the failure is reported.
            if (registeredUnloadEvents)
                ExitAppDomainSafely(c, exception);
            LogError(GetGcHandleTarget((GcHandleSlot2*)c), exception);
        }
        catch
        {
            if (registeredUnloadEvents)
                ExitAppDomainSafely(c, null);
            LogError(GetGcHandleTarget((GcHandleSlot2*)c), null);
        }
    }

    /// <summary>
    /// Must be called before SetGcHandleTarget or GetGcHandleTarget on the same slot. It returns
    /// the same pointer so calls can be chained. ReleaseHandlePointer is its counterpart.
    /// </summary>
    internal static unsafe RuntimeSupport.LanguageSupport* CreateHandlePointer(RuntimeSupport.LanguageSupport* c)
    {
        AllocGcHandle((GcHandleSlot2*)c);
        return c;
    }

    internal static unsafe void ReleaseHandlePointer(RuntimeSupport.LanguageSupport* c)
    {
        FreeGcHandle((GcHandleSlot2*)c);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcHandleSlot2* AllocGcHandle(GcHandleSlot2* c)
    {
        System.IntPtr handlePtr;
        // GCHandle.Alloc(null) makes a normal handle with no target yet. Its IntPtr is stored in
        // the slot pointer-sized, and every GcHandleSlot2 accessor reads it back the same way.
        handlePtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(nint*)c = (nint)handlePtr.ToPointer();
        return c;
    }

    /// <summary>
    /// The slot must hold a live handle, because converting a zero IntPtr to GCHandle throws
    /// InvalidOperationException. After Free, the slot is zeroed and must be allocated again before
    /// reuse.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(GcHandleSlot2* c)
    {
        IntPtr handlePtr;
        System.Runtime.InteropServices.GCHandle handle;
        handlePtr = new System.IntPtr(*(nint*)c);
        handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(nint*)c = 0;
    }

    /// <summary>
    /// Changes only the handle's target; the handle stays allocated, and the string is kept
    /// reachable for as long as the handle holds it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcHandleSlot2* SetGcHandleTarget(GcHandleSlot2* c, string s)
    {
        IntPtr handlePtr;
        System.Runtime.InteropServices.GCHandle handle;
        handlePtr = new System.IntPtr(*(nint*)c);
        handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = s;
        return c;
    }

    /// <summary>
    /// Returns null when the target is null. A target that is not a string would throw
    /// InvalidCastException, but this code stores only strings in these slots.
    /// </summary>
    internal static unsafe string GetGcHandleTarget(GcHandleSlot2* c)
    {
        IntPtr handlePtr;
        System.Runtime.InteropServices.GCHandle handle;
        handlePtr = new System.IntPtr(*(nint*)c);
        handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (System.String)handle.Target;
    }

    /// <summary>
    /// Passes the address of RunAppDomainAtExit, a static function pointer, to the app-domain
    /// at-exit registrar.
    /// </summary>
    internal static unsafe void RegisterAtExitForAppDomain()
    {
        _atexit_m_appdomain(&RunAppDomainAtExit);
    }

    /// <summary>
    /// Initializes the flag at most once per call when it is clear. It then re-reads the flag, so
    /// false means InitializeCtorExitFlag left it unset.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnsureAtExitInitialized()
    {
        if (!IsCtorExitFlagSet())
            InitializeCtorExitFlag();
        return IsCtorExitFlagSet();
    }

    /// <summary>
    /// Sets up an empty at-exit list: begin equal to end means no entries yet. It returns 1 after
    /// allocating and 0 when the flag is unset, leaving the list fields untouched in that case.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        Int32 initResult;
        initResult = 0;

        if (EnsureAtExitInitialized())
        {
            IntPtr buffer;
            // AllocHGlobal throws OutOfMemoryException rather than returning zero, so the pointer
            // is non-null past this line.
            buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            AtExitListBegin = (delegate*<void>*)buffer.ToPointer();
            AtExitListEnd = AtExitListBegin;
            // A 128-byte block with a size of 32 gives 4 bytes per slot.
            AtExitListSize = 32;
            initResult = 1;
        }
        return initResult;
    }

    /// <summary>
    /// Builds the same kind of 128-byte, 32-slot list for the app-domain fields. Unlike
    /// _initatexit_m, it returns 1 even when the flag stays unset and no list is allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (EnsureAtExitInitialized())
        {
            IntPtr buffer;
            buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)buffer.ToPointer();
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Zeroes the slot before AssignBoxedValue, so that call starts from an empty slot instead of
    /// whatever bytes were there.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void SetBoxedValue(BoxedValueSlot* c, System.Object value)
    {
        *(nint*)c = 0;
        AssignBoxedValue(c, value);
    }

    /// <summary>
    /// A zero slot means no value and yields null. Otherwise the stored number is treated as a
    /// GCHandle IntPtr, and its target is returned as a ValueType.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetBoxedValue(BoxedValueSlot* c)
    {
        nint num;
        num = *(nint*)c;
        if (num != 0)
        {
            IntPtr hnd;
            hnd = new System.IntPtr(num);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(hnd).Target;
        }
        return null;
    }

    /// <summary>
    /// Takes the module that defines RuntimeSupport.ThisModule, which is the module that
    /// ResolveMethodFunctionPointer resolves tokens against.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle()
    {
        return typeof(RuntimeSupport.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The function-pointer argument actually carries a method metadata token; it is cast to Int32,
    /// resolved in this module, and the native entry point of the method is returned.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodFunctionPointer(delegate*<void*> methodToken)
    {
        System.IntPtr fp;
        System.RuntimeMethodHandle handle;
        System.ModuleHandle mh;
        mh = GetThisModuleHandle();
        // ResolveMethodHandle throws if the token does not name a method in this module.
        handle = mh.ResolveMethodHandle((System.Int32)methodToken);
        fp = handle.GetFunctionPointer();
        return (delegate*<void*>)fp.ToPointer();
    }

    /// <summary>
    /// Copies the 32-bit handle from src into c and adds a reference when it is nonzero, so both
    /// copies hold a reference. The value previously stored in c is overwritten.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe GisStringsP* AssignGisStrings(GisStringsP* c, GisStringsP* src)
    {
        Int32 value;
        value = *(int*)src;
        *(int*)c = value;
        if (value != 0)
        {
            AddRefInterface((GisIDisposable*)value);
        }
        return c;
    }

    /// <summary>
    /// The message is read from byte offset 12 of the exception object through GetBiText;
    /// GetRuntimeErrorMessage below uses the same offset and layout.
    /// </summary>
    internal static unsafe System.SByte* GetLogicErrorMessage(std.logic_error* c)
    {
        return GetBiText((StdBasicInfo*)((nint)c + 12));
    }

    internal static unsafe System.SByte* GetRuntimeErrorMessage(std.runtime_error* c)
    {
        return GetBiText((StdBasicInfo*)((nint)c + 12));
    }

    /// <summary>
    /// Copies a single 32-bit word; a color value carries no reference count.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe AcCmEntityColor* AssignEntityColor(AcCmEntityColor* c, AcCmEntityColor* color)
    {
        *(int*)c = *(int*)color;
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe AcCmTransparency* AssignTransparency(AcCmTransparency* c, AcCmTransparency* other)
    {
        *(int*)c = *(int*)other;
        return c;
    }

    /// <summary>
    /// Opens the joins dialog with all three arguments null.
    /// </summary>
    internal static void OpenJoinsDialog()
    {
        Autodesk.Gis.Map.DataGrid.UI.GridApp.ShowJoinsDialog(null, null, null);
    }

    /// <summary>
    /// Follows the same pattern as AssignGisStrings: copy the 32-bit value and add a reference only
    /// when it is nonzero.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe StringCollectionRef* AssignCcHandle(StringCollectionRef* c, StringCollectionRef* lp)
    {
        Int32 value;
        value = *(int*)lp;
        *(int*)c = value;
        if (value != 0)
        {
            AddRefInterface((GisIDisposable*)value);
        }
        return c;
    }

    /// <summary>
    /// Releases only a nonzero handle. The stored value stays in the slot, so the same slot must
    /// not be released twice.
    /// </summary>
    internal static unsafe void ReleaseCcHandle(StringCollectionRef* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    /// <summary>
    /// AssignCgHandle and AssignFmHandle below repeat the copy-then-AddRefInterface pattern for
    /// their own handle types.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CgHandle* AssignCgHandle(CgHandle* c, CgHandle* lp)
    {
        Int32 value;
        value = *(int*)lp;
        *(int*)c = value;
        if (value != 0)
        {
            AddRefInterface((GisIDisposable*)value);
        }
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe FmHandle* AssignFmHandle(FmHandle* c, FmHandle* lp)
    {
        Int32 value;
        value = *(int*)lp;
        *(int*)c = value;
        if (value != 0)
        {
            AddRefInterface((GisIDisposable*)value);
        }
        return c;
    }

    /// <summary>
    /// Returns c and copies no bytes from value; the iterator and container assignment helpers that
    /// follow behave the same way.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ConstVbIterator* AssignStdJn(std.ConstVbIterator* c, std.ConstVbIterator* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ConstVectorIterator* AssignStdJy(std.ConstVectorIterator* c, std.ConstVectorIterator* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.IteratorBase* AssignStdKj(std.IteratorBase* c, std.IteratorBase* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ContainerBase* AssignStdKu(std.ContainerBase* c, std.ContainerBase* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ContainerBaseAux* AssignStdLf(std.ContainerBaseAux* c, std.ContainerBaseAux* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.HashIterator* AssignStdLr(std.HashIterator* c, std.HashIterator* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.StringIterator* AssignStdMd(std.StringIterator* c, std.StringIterator* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.StringConstIterator* AssignStdMo(std.StringConstIterator* c, std.StringConstIterator* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ListIterator* AssignStdMz(std.ListIterator* c, std.ListIterator* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ListConstIterator* AssignStdNk(std.ListConstIterator* c, std.ListConstIterator* value)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.MapIterator* AssignStdNv(std.MapIterator* c, std.MapIterator* value)
    {
        return c;
    }

    /// <summary>
    /// Reads the element count as a 32-bit int at byte offset 8 of the array object.
    /// </summary>
    internal static unsafe System.Int32 GetMapStringArrayCount(JalnoRelStringArray* c)
    {
        return *(int*)((nint)c + 8);
    }

    /// <summary>
    /// Copies three 32-bit words at offsets 0, 4 and 8. Only the word at offset 8 is a counted
    /// interface handle, so it alone gets AddRefInterface when nonzero.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CFsmStatus* AssignFsmStatus(CFsmStatus* c, CFsmStatus* fsmStat)
    {
        Int32 value;
        *(int*)c = *(int*)fsmStat;
        *(int*)((nint)c + 4) = *(int*)((nint)fsmStat + 4);
        Int32* target = (int*)((nint)c + 8);
        value = *(int*)((nint)fsmStat + 8);
        *target = value;
        if (value != 0)
        {
            AddRefInterface((GisIDisposable*)value);
        }
        return c;
    }

    /// <summary>
    /// Releases the counted handle at offset 8, the same field that AssignFsmStatus adds a
    /// reference to; the two plain words are left alone.
    /// </summary>
    internal static unsafe void ReleaseFsmStatusMessage(CFsmStatus* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)((nint)c + 8));
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    /// <summary>
    /// Unlike the Assign* helpers, this stores the pointer as a 32-bit int with no AddRefInterface
    /// call. ReleaseClassDefinitionHandle later calls ReleaseHandle once on whatever is stored.
    /// </summary>
    internal static unsafe ClassDefinitionHandle* SetClassDefinitionHandle(ClassDefinitionHandle* c, FdoClassDefinition* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    /// <summary>
    /// The stored int is read as UInt32 before becoming a pointer, so only an exact zero is
    /// skipped.
    /// </summary>
    internal static unsafe void ReleaseClassDefinitionHandle(ClassDefinitionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    /// <summary>
    /// Copies the handle and adds a reference when nonzero; ReleaseDefinitionHandle gives back one
    /// reference for each stored nonzero value.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe DefinitionHandle* AssignDefinitionHandle(DefinitionHandle* c, DefinitionHandle* lp)
    {
        Int32 value;
        value = *(int*)lp;
        *(int*)c = value;
        if (value != 0)
        {
            AddRefInterface((GisIDisposable*)value);
        }
        return c;
    }

    internal static unsafe void ReleaseDefinitionHandle(DefinitionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    /// <summary>
    /// The Clear* helpers zero the slot without calling ReleaseHandle, so any handle stored there
    /// must be released before clearing.
    /// </summary>
    internal static unsafe FeatureSourceHandle* ClearFeatureSourceHandle(FeatureSourceHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Returns the slot's own address reinterpreted, so a write through it replaces the stored
    /// handle directly, with no reference counting.
    /// </summary>
    internal static unsafe IGWSFeatureSource** FeatureSourcePointerRef(FeatureSourceHandle* c)
    {
        return (IGWSFeatureSource**)c;
    }

    /// <summary>
    /// Zeroes the schema collection slot in the same way; SchemaCollectionPointerRef gives the
    /// address to write through, and ReleaseSchemaCollectionHandle releases a nonzero result.
    /// </summary>
    internal static unsafe SchemaCollectionHandle* ClearSchemaCollectionHandle(SchemaCollectionHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe void ReleaseSchemaCollectionHandle(SchemaCollectionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe FdoFeatureSchemaCollection** SchemaCollectionPointerRef(SchemaCollectionHandle* c)
    {
        return (FdoFeatureSchemaCollection**)c;
    }

    /// <summary>
    /// SetSchemaHandle, SetClassCollectionHandle and SetPropertyDefinitionHandle store without
    /// AddRefInterface; their paired Release helpers call ReleaseHandle once on a nonzero value.
    /// </summary>
    internal static unsafe SchemaHandle* SetSchemaHandle(SchemaHandle* c, FdoFeatureSchema* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleaseSchemaHandle(SchemaHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe ClassCollectionHandle* SetClassCollectionHandle(ClassCollectionHandle* c, FdoClassCollection* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleaseClassCollectionHandle(ClassCollectionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe PropertyDefinitionHandle* SetPropertyDefinitionHandle(PropertyDefinitionHandle* c, FdoPropertyDefinition* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleasePropertyDefinitionHandle(PropertyDefinitionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    /// <summary>
    /// Zeroes all four bytes, then writes the fixed value 194 into byte offset 3, leaving bytes 0
    /// to 2 at zero.
    /// </summary>
    internal static unsafe AcCmEntityColor* InitDefaultEntityColor(AcCmEntityColor* c)
    {
        *(int*)c = 0;
        *(sbyte*)((nint)c + 3) = unchecked((sbyte)194);
        return c;
    }

    /// <summary>
    /// Has the same effect as AssignEntityColor: one 32-bit word copied and no reference counting.
    /// </summary>
    internal static unsafe AcCmEntityColor* CopyEntityColor(AcCmEntityColor* c, AcCmEntityColor* color)
    {
        *(int*)c = *(int*)color;
        return c;
    }

    /// <summary>
    /// Zero is the null object id; IsNullObjectId tests for exactly this value.
    /// </summary>
    internal static unsafe AcDbObjectId* ClearObjectId(AcDbObjectId* c)
    {
        *(int*)c = 0;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNullObjectId(AcDbObjectId* c)
    {
        return *(int*)c == 0;
    }

    /// <summary>
    /// Returns the raw 32-bit id word unchanged.
    /// </summary>
    internal static unsafe int GetObjectIdValue(AcDbObjectId* c)
    {
        return *(int*)c;
    }

    internal static unsafe AcDbObjectId* CopyObjectId(AcDbObjectId* c, AcDbObjectId* other)
    {
        *(int*)c = *(int*)other;
        return c;
    }

    /// <summary>
    /// Only the 4-byte color at offset 4 is copied from source; the other fields of c are left as
    /// they were.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe AcGiStyleAttributes* AssignStyleAttributes(AcGiStyleAttributes* c, AcGiStyleAttributes* source)
    {
        AcCmEntityColor* color = (AcCmEntityColor*)((nint)c + 4);
        InitDefaultEntityColor(color);
        *(int*)color = *(int*)((nint)source + 4);
        return c;
    }

    /// <summary>
    /// Returns the address of the color field inside c, so writes through the result change c
    /// itself.
    /// </summary>
    internal static unsafe AcCmEntityColor* GetStyleAttributesColor(AcGiStyleAttributes* c)
    {
        return (AcCmEntityColor*)((nint)c + 4);
    }

    /// <summary>
    /// The session pointer is stored as a 32-bit int with no reference counting; GetSessionHandle
    /// reads it back and IsSessionHandle compares against it.
    /// </summary>
    internal static unsafe SessionHandle* SetSessionHandle(SessionHandle* c, IGWSSession* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe IGWSSession* GetSessionHandle(SessionHandle* c)
    {
        return (IGWSSession*)*(int*)c;
    }

    /// <summary>
    /// Compares the stored 32-bit value with the given pointer; this is an identity test only.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSessionHandle(SessionHandle* c, IGWSSession* pT)
    {
        return *(int*)c == (nint)pT;
    }

    internal static unsafe LayerSourceHandle* SetLayerSourceHandle(LayerSourceHandle* c, IGWSLayerSource* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe IGWSLayerSource* GetLayerSourceHandle(LayerSourceHandle* c)
    {
        return (IGWSLayerSource*)*(int*)c;
    }

    internal static unsafe QueryDefinitionHandle* SetQueryDefinitionHandle(QueryDefinitionHandle* c, IGWSQueryDefinition* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe IGWSQueryDefinition* GetQueryDefinitionHandle(QueryDefinitionHandle* c)
    {
        return (IGWSQueryDefinition*)*(int*)c;
    }

    /// <summary>
    /// Exposes the slot address, so a callee writing through it sets the query definition handle
    /// directly.
    /// </summary>
    internal static unsafe IGWSQueryDefinition** QueryDefinitionPointerRef(QueryDefinitionHandle* c)
    {
        return (IGWSQueryDefinition**)c;
    }

    internal static unsafe LayerSourceCollectionHandle* ClearLayerSourceCollectionHandle(LayerSourceCollectionHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe IGWSLayerSourceCollection** LayerSourceCollectionPointerRef(LayerSourceCollectionHandle* c)
    {
        return (IGWSLayerSourceCollection**)c;
    }

    internal static unsafe QueryHandle* ClearQueryHandle(QueryHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe IGWSQuery** QueryPointerRef(QueryHandle* c)
    {
        return (IGWSQuery**)c;
    }

    internal static unsafe FeatureIteratorHandle* ClearFeatureIteratorHandle(FeatureIteratorHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe IGWSFeatureIterator* GetFeatureIteratorHandle(FeatureIteratorHandle* c)
    {
        return (IGWSFeatureIterator*)*(int*)c;
    }

    internal static unsafe IGWSFeatureIterator** FeatureIteratorPointerRef(FeatureIteratorHandle* c)
    {
        return (IGWSFeatureIterator**)c;
    }

    internal static unsafe DataValueHandle* SetDataValueHandle(DataValueHandle* c, FdoDataValue* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleaseDataValueHandle(DataValueHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe FdoDataValue* GetDataValueHandle(DataValueHandle* c)
    {
        return (FdoDataValue*)*(int*)c;
    }

    /// <summary>
    /// Reads the element pointer from offset 4; GetVectorElementHandle below reads the same offset
    /// and returns the same value.
    /// </summary>
    internal static unsafe JalnoRelDMGisVectorElement* GetVectorElement(VectorElementHandle* c)
    {
        return (JalnoRelDMGisVectorElement*)*(int*)((nint)c + 4);
    }

    /// <summary>
    /// The status is the 32-bit word at offset 8, cast to Acad.ErrorStatus.
    /// </summary>
    internal static unsafe Acad.ErrorStatus GetVectorErrorStatus(VectorElementHandle* c)
    {
        return (Acad.ErrorStatus)(*(int*)((nint)c + 8));
    }

    internal static unsafe JalnoRelDMGisVectorElement* GetVectorElementHandle(VectorElementHandle* c)
    {
        return (JalnoRelDMGisVectorElement*)*(int*)((nint)c + 4);
    }

    /// <summary>
    /// Opens the object with the class from GetRxClassThird and writes the opened pointer into
    /// *pObj. The returned status tells whether the open succeeded.
    /// </summary>
    internal static unsafe Acad.ErrorStatus OpenVectorElement(JalnoRelDMGisVectorElement** pObj, AcDbObjectId id, AcDb.OpenMode mode, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool openErased)
    {
        return acdbOpenAcDbObject((AcDbObject**)pObj, id, mode, GetRxClassThird(), openErased);
    }

    /// <summary>
    /// Ascending order uses the comparer with arguments as given; CompareRowIdsDesc swaps them to
    /// reverse the order.
    /// </summary>
    internal static System.Int32 CompareRowIdsAsc(Autodesk.Gis.Map.DataGrid.UI.RowId x, Autodesk.Gis.Map.DataGrid.UI.RowId y)
    {
        return Autodesk.Gis.Map.DataGrid.UI.RowId.CompareOrderByValues(x, y);
    }

    /// <summary>
    /// With the arguments swapped, a row that sorts before another in ascending order sorts after
    /// it here.
    /// </summary>
    internal static System.Int32 CompareRowIdsDesc(Autodesk.Gis.Map.DataGrid.UI.RowId x, Autodesk.Gis.Map.DataGrid.UI.RowId y)
    {
        return Autodesk.Gis.Map.DataGrid.UI.RowId.CompareOrderByValues(y, x);
    }

    /// <summary>
    /// Stores the collection pointer as a 32-bit int without AddRefInterface;
    /// ReplaceStringCollectionHandle and ReleaseCcHandle release what is stored.
    /// </summary>
    internal static unsafe StringCollectionRef* SetCcStringCollection(StringCollectionRef* c, GisStringCollection* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe FeatureQueryDefinitionHandle* SetFeatureQueryDefinitionHandle(FeatureQueryDefinitionHandle* c, IGWSFeatureQueryDefinition* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe IGWSFeatureQueryDefinition* GetFeatureQueryDefinitionHandle(FeatureQueryDefinitionHandle* c)
    {
        return (IGWSFeatureQueryDefinition*)*(int*)c;
    }

    internal static unsafe FeatureSourceCollectionHandle* ClearFeatureSourceCollectionHandle(FeatureSourceCollectionHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe IGWSFeatureSourceCollection* GetFeatureSourceCollectionHandle(FeatureSourceCollectionHandle* c)
    {
        return (IGWSFeatureSourceCollection*)*(int*)c;
    }

    internal static unsafe IGWSFeatureSourceCollection** FeatureSourceCollectionPointerRef(FeatureSourceCollectionHandle* c)
    {
        return (IGWSFeatureSourceCollection**)c;
    }

    internal static unsafe FdoPropertyDefinition* GetPropertyDefinitionHandle(PropertyDefinitionHandle* c)
    {
        return (FdoPropertyDefinition*)*(int*)c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPropertyDefinitionHandle(PropertyDefinitionHandle* c, FdoPropertyDefinition* pT)
    {
        return *(int*)c == (nint)pT;
    }

    internal static unsafe IdentifierHandle* SetIdentifierHandle(IdentifierHandle* c, FdoIdentifier* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleaseIdentifierHandle(IdentifierHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe FdoIdentifier* GetIdentifierHandle(IdentifierHandle* c)
    {
        return (FdoIdentifier*)*(int*)c;
    }

    internal static unsafe FeatureSourceHandle* SetFeatureSourceHandle(FeatureSourceHandle* c, IGWSFeatureSource* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsFeatureSourceHandle(FeatureSourceHandle* c, IGWSFeatureSource* pT)
    {
        return *(int*)c == (nint)pT;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDataValueHandle(DataValueHandle* c, FdoDataValue* pT)
    {
        return *(int*)c == (nint)pT;
    }

    internal static unsafe FeatureDescriptionHandle* SetExtendedDescriptionHandle(FeatureDescriptionHandle* c, IGWSExtendedFeatureDescription* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe IGWSExtendedFeatureDescription* GetExtendedDescriptionHandle(FeatureDescriptionHandle* c)
    {
        return (IGWSExtendedFeatureDescription*)*(int*)c;
    }

    internal static unsafe FeatureIteratorHandle* SetFeatureIteratorHandle(FeatureIteratorHandle* c, IGWSFeatureIterator* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe QualifiedNamesHandle* SetQualifiedNamesHandle(QualifiedNamesHandle* c, IGWSQualifiedNames* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe IGWSQualifiedNames* GetQualifiedNamesHandle(QualifiedNamesHandle* c)
    {
        return (IGWSQualifiedNames*)*(int*)c;
    }

    /// <summary>
    /// Zeroes the slot without releasing; CcStringCollectionPointerRef can then serve as the
    /// address a callee writes into.
    /// </summary>
    internal static unsafe StringCollectionRef* ClearCcHandle(StringCollectionRef* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe GisStringCollection** CcStringCollectionPointerRef(StringCollectionRef* c)
    {
        return (GisStringCollection**)c;
    }

    internal static unsafe IGWSFeatureSource* GetFeatureSourceHandle(FeatureSourceHandle* c)
    {
        return (IGWSFeatureSource*)*(int*)c;
    }

    /// <summary>
    /// A zero slot means no feature source is held; IsNullLayerSource applies the same test to
    /// layer source slots.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNullFeatureSource(FeatureSourceHandle* c)
    {
        return *(int*)c == 0;
    }

    internal static unsafe FeatureSourceSessionHandle* SetFeatureSourceSessionHandle(FeatureSourceSessionHandle* c, IGWSFeatureSourceSession* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsFeatureSourceSessionHandle(FeatureSourceSessionHandle* c, IGWSFeatureSourceSession* pT)
    {
        return *(int*)c == (nint)pT;
    }

    internal static unsafe ConnectionHandle* ClearConnectionHandle(ConnectionHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe void ReleaseConnectionHandle(ConnectionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe FdoIConnection** ConnectionPointerRef(ConnectionHandle* c)
    {
        return (FdoIConnection**)c;
    }

    internal static unsafe DescribeSchemaHandle* SetDescribeSchemaHandle(DescribeSchemaHandle* c, FdoIDescribeSchema* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleaseDescribeSchemaHandle(DescribeSchemaHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe SchemaCollectionHandle* SetSchemaCollectionHandle(SchemaCollectionHandle* c, FdoFeatureSchemaCollection* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNullLayerSource(LayerSourceHandle* c)
    {
        return *(int*)c == 0;
    }

    internal static unsafe QueryDefinitionHandle* ClearQueryDefinitionHandle(QueryDefinitionHandle* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe GisStringCollection* GetStringCollectionHandle(StringCollectionRef* c)
    {
        return (GisStringCollection*)*(int*)c;
    }

    /// <summary>
    /// Releases the old handle when it is nonzero, then stores lp without adding a reference, so
    /// the slot now owns the reference the caller passed in.
    /// </summary>
    internal static unsafe GisStringCollection* ReplaceStringCollectionHandle(StringCollectionRef* c, GisStringCollection* lp)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
        *(int*)c = (int)lp;
        // Returns the new pointer, not the slot as the Set* helpers do, so callers can use the
        // result directly.
        return lp;
    }

    /// <summary>
    /// Stores without AddRefInterface; ReleaseDataPropertyCollectionHandle gives back one reference
    /// when the value is nonzero.
    /// </summary>
    internal static unsafe PropertyCollectionHandle* SetDataPropertyCollectionHandle(PropertyCollectionHandle* c, FdoDataPropertyDefinitionCollection* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleaseDataPropertyCollectionHandle(PropertyCollectionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe DataPropertyDefinitionHandle* SetDataPropertyDefinitionHandle(DataPropertyDefinitionHandle* c, FdoDataPropertyDefinition* lp)
    {
        *(int*)c = (int)lp;
        return c;
    }

    internal static unsafe void ReleaseDataPropertyDefinitionHandle(DataPropertyDefinitionHandle* c)
    {
        UInt32 value;
        value = (UInt32)(*(int*)c);
        if (value != 0)
        {
            ReleaseHandle((GisIDisposable*)value);
        }
    }

    internal static unsafe IGWSQuery* GetQueryHandle(QueryHandle* c)
    {
        return (IGWSQuery*)*(int*)c;
    }

    /// <summary>
    /// Has an empty body; a notification changes no state here.
    /// </summary>
    internal static unsafe void OnAcRxObjectNotified(AcRxObject* c)
    {
    }

    /// <summary>
    /// Every GWS event handler from here on has an empty body. Receiving a feature source, layer
    /// source, feature or GWS event changes no state in this class.
    /// </summary>
    internal static unsafe void OnFeatureSourceCreated(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceDeleted(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceUpdated(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceAttributesChanged(AbstractGWSEvents* c, IGWS* gws, char* fsname, _EGwsFSAttributes modification)
    {
    }

    internal static unsafe void OnFeatureSourceSaved(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceOfflineChanged(AbstractGWSEvents* c, IGWS* gws, char* fsname, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bGoingOffline)
    {
    }

    internal static unsafe void OnFeatureSourceLocked(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceUnlocked(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceRenamed(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceDescribed(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnLayerSourceAttributesChanged(AbstractGWSEvents* c, IGWS* gws, char* fsname, _EGwsLSAttributes modification)
    {
    }

    internal static unsafe void OnLayerSourceModified(AbstractGWSEvents* c, IGWS* gws, char* fsname, _EGwsLSAttributes modification)
    {
    }

    internal static unsafe void OnLayerSourcePartialChange(AbstractGWSEvents* c, IGWS* gws, char* lsname, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bPartial)
    {
    }

    internal static unsafe void OnLayerSourceRemoved(AbstractGWSEvents* c, IGWS* gws, char* lsname)
    {
    }

    internal static unsafe void OnFeatureAdding(AbstractGWSEvents* c, IGWSFeature* feat)
    {
    }

    internal static unsafe void OnFeatureBeforeUpdate(AbstractGWSEvents* c, IGWSFeature* featBefore)
    {
    }

    internal static unsafe void OnFeatureAfterUpdate(AbstractGWSEvents* c, IGWSFeature* featAfter)
    {
    }

    internal static unsafe void OnFeatureDeleting(AbstractGWSEvents* c, IGWSFeature* feat)
    {
    }

    /// <summary>
    /// The feature id array and its size are accepted but not read.
    /// </summary>
    internal static unsafe void OnFeaturesDeleting(AbstractGWSEvents* c, IGWSLayerSource* ls, System.Int32* featids, System.Int32 size)
    {
    }

    internal static unsafe void OnFeaturesDeleted(AbstractGWSEvents* c, IGWSLayerSource* ls, System.Int32* featids, System.Int32 size)
    {
    }

    internal static unsafe void OnGwsOfflineChanged(AbstractGWSEvents* c, IGWS* pGws, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bOffline)
    {
    }

    internal static unsafe void OnGwsSaving(AbstractGWSEvents* c, IGWS* pGws, _EGwsSaveMode mode)
    {
    }

    internal static unsafe void OnGwsClosing(AbstractGWSEvents* c, IGWS* pGws)
    {
    }

    internal static unsafe void OnFeatureSourceActivated(AbstractGWSEvents* c, IGWS* gws, char* fsname)
    {
    }

    /// <summary>
    /// Calls CloneRxObject on c viewed as an AcRxObject, then zeroes the byte at offset 4 before
    /// returning the same pointer.
    /// </summary>
    internal static unsafe AcApDocManagerReactor* InitDocManagerReactor(AcApDocManagerReactor* c)
    {
        CloneRxObject((AcRxObject*)c);
        *(sbyte*)((nint)c + 4) = 0;
        return c;
    }

    /// <summary>
    /// Has an empty body; disposing the reactor here frees nothing.
    /// </summary>
    internal static unsafe void DisposeDocManagerReactor(AcApDocManagerReactor* c)
    {
    }

    /// <summary>
    /// Passes the same pointer to InitMapReactor, relying on the base reactor layout starting at
    /// offset 0.
    /// </summary>
    internal static unsafe void InitMapReactorEx(JalnoRelDMMapReactorEx* c)
    {
        InitMapReactor((JalnoRelDMMapReactor*)c);
    }

    internal static unsafe void DisposeEventReactor(AcRxEventReactor* c)
    {
    }

    /// <summary>
    /// Document activation and the access and release events below have empty bodies as well.
    /// </summary>
    internal static unsafe void OnDocumentActivating(DGEventHandler* c, AcApDocument* pActivatingDoc)
    {
    }

    internal static unsafe void OnActivationChanged(DGEventHandler* c, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bActivation)
    {
    }

    internal static unsafe void OnFeatureSourceAccessed(DGEventHandler* c, IGWS* gws, char* fsname)
    {
    }

    internal static unsafe void OnFeatureSourceReleased(DGEventHandler* c, IGWS* gws, char* fsname)
    {
    }
}
