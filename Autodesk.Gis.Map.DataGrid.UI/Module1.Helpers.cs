/*
 * Static helpers for the module's native side. They hold start-up state and two exit-function
 * lists, where registered functions are stored as a pointer range from begin to end and run from
 * the end backward. They also wrap reference counting over GisObjectHelper, compare data values
 * for sorting and read join facts from the current workspace. AssignBoxedValue and CopyNativeKey
 * both keep managed objects behind GCHandle values stored in native memory, freeing any old handle
 * before storing a new one. Each join query reads the workspace of IGWS.Current afresh, so it
 * reflects whatever drawing is current at the time of the call.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Module1: the module's reference helpers, value comparison, joins helpers and start-up state.
/// </summary>
internal partial class Module1
{
    #region Module start-up state
    internal static uint __native_dllmain_reason = unchecked((uint)(-1));
    internal static uint __native_vcclrit_reason = unchecked((uint)(-1));
    internal enum __enative_startup_state { __uninitialized = 0, __initializing = 1, __initialized = 2 }
    internal static __enative_startup_state __native_startup_state;
    internal static bool DllMainPhaseDone;
    internal static bool VcclritPhaseDone;
    internal static bool InitializedFlag;
    internal static bool IsCancelled;
    internal static bool IsCRuntimeInitialized;
    internal static int RetryCount;
    internal static int ActiveStepCount;
    internal static int ModuleReferenceCount;
    internal static RuntimeSupport.Progress.State PendingProgress;
    internal static RuntimeSupport.Progress.State PreviousProgress;
    internal static RuntimeSupport.Progress.State FinalProgress;
    internal static RuntimeSupport.Progress.State CurrentProgress;
    internal static unsafe delegate*<void>* AtExitListBegin;
    internal static unsafe delegate*<void>* AtExitListEnd;
    internal static int AtExitListSize;
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    internal static int __exit_list_size_app_domain;
    private static bool s_ctorExitFlag;

    internal static bool IsInDllMainPhase() { return IsDllMainReasonSet(); }
    internal static bool IsInVcclritPhase() { return IsVcclritReasonSet(); }
    internal static bool IsCtorExitFlagSet() { return s_ctorExitFlag; }
    internal static void InitializeCtorExitFlag() { s_ctorExitFlag = true; }
    internal static void ReportInitFailure() { throw new InvalidOperationException("The module failed to initialize."); }
    /// <summary>
    /// The same handler is attached to both the domain-unload and the process-exit events of the
    /// current AppDomain.
    /// </summary>
    internal static void RegisterHandler(EventHandler handler) { AppDomain.CurrentDomain.DomainUnload += handler; AppDomain.CurrentDomain.ProcessExit += handler; }
    internal static unsafe void InitializeModule(RuntimeSupport.LanguageSupport* c) { InitializedFlag = true; }
    /// <summary>
    /// The exception's message is appended straight after the text with no separator; a null
    /// exception adds nothing.
    /// </summary>
    internal static void LogError(string message, Exception e) { Console.Error.WriteLine(message + (e == null ? "" : e.Message)); }
    internal static void LogNestedError(Exception outer, Exception inner) { Console.Error.WriteLine((outer == null ? "" : outer.Message) + (inner == null ? "" : inner.Message)); }
    internal static void ReleaseModuleResources() { InitializedFlag = false; }

    /// <summary>Runs the registered exit functions, last registered first.</summary>
    internal static unsafe void _app_exit_callback()
    {
        // No list has been set up yet, so there is nothing to run.
        if (__onexitbegin_app_domain == null)
            return;
        // Walks from the last stored entry down to the first, so functions run in the reverse of
        // their registration order.
        for (delegate*<void>* p = __onexitend_app_domain - 1; p >= __onexitbegin_app_domain; p--)
            (*p)();
        // Moving the end back to the start empties the list, so a second call runs nothing again.
        __onexitend_app_domain = __onexitbegin_app_domain;
    }

    internal static unsafe void _exit_callback()
    {
        // Same scheme as the application-domain list: nothing to do until a list exists.
        if (AtExitListBegin == null)
            return;
        for (delegate*<void>* p = AtExitListEnd - 1; p >= AtExitListBegin; p--)
            (*p)();
        // Empties the list after running it, as in _app_exit_callback.
        AtExitListEnd = AtExitListBegin;
    }

    internal static void _cexit() { }

    /// <summary>Registers an exit function for the application domain; 0 on success.</summary>
    internal static unsafe int _atexit_m_appdomain(delegate*<void> func)
    {
        // The list is created lazily, on the first registration.
        if (__onexitbegin_app_domain == null)
            _initatexit_app_domain();
        // The list is full when the stored count reaches its size; for example, with size 32 and
        // 32 entries stored, the call returns -1 and the function is not added.
        if (__onexitend_app_domain - __onexitbegin_app_domain >= __exit_list_size_app_domain)
            return -1;
        *__onexitend_app_domain++ = func;
        return 0;
    }

    internal static void RunAppDomainAtExit() { }

    internal static unsafe void AssignBoxedValue(BoxedValueSlot* c, object value)
    {
        // The slot's first pointer-sized word holds a GCHandle as an integer, with 0 meaning
        // empty; an existing handle is freed first so that replacing a value does not leave the
        // old handle allocated.
        if (*(nint*)c != 0)
            GCHandle.FromIntPtr(new IntPtr(*(nint*)c)).Free();
        *(nint*)c = (value == null) ? 0 : GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    internal static unsafe sbyte* GetBiText(StdBasicInfo* c)
    {
        // Returns the stored text pointer itself; nothing is copied.
        return (sbyte*)c->m_text;
    }
    #endregion

    #region Host objects
    internal static unsafe void CloneRxObject(AcRxObject* c)
    {
        c->m_vtbl = IntPtr.Zero;
    }

    internal static unsafe void InitMapReactor(JalnoRelDMMapReactor* c)
    {
        c->m_vtbl = IntPtr.Zero;
    }

    internal static IntPtr GetRxClassThird()
    {
        return IntPtr.Zero;
    }

    /// <summary>Opens a drawing object by id: eNullObjectId for a null id.</summary>
    internal static unsafe Acad.ErrorStatus acdbOpenAcDbObject(AcDbObject** pObj, AcDbObjectId id, AcDb.OpenMode mode, IntPtr pClass, bool openErased)
    {
        // A zero id returns eNullObjectId and leaves *pObj unchanged.
        if (id.m_id == 0)
            return Acad.ErrorStatus.eNullObjectId;
        // The object is a new block from Marshal.AllocHGlobal holding only a cleared vtable field
        // and the id.
        AcDbObject* o = (AcDbObject*)Marshal.AllocHGlobal(sizeof(AcDbObject));
        o->m_vtbl = IntPtr.Zero;
        o->m_id = id.m_id;
        *pObj = o;
        return Acad.ErrorStatus.eOk;
    }
    #endregion

    #region References
    /// <summary>Adds a reference to a native object.</summary>
    internal static unsafe void AddRefInterface(GisIDisposable* p)
    {
        // Null pointers are ignored, so callers may pass whatever IGWS.Current or a cache
        // produced.
        if (p != null)
            GisObjectHelper.AddRef(p);
    }

    /// <summary>Gives up a reference to a native object; the last one frees it.</summary>
    internal static unsafe void ReleaseHandle(GisIDisposable* p)
    {
        if (p != null)
            GisObjectHelper.Release(p);
    }
    #endregion

    /// <summary>
    /// Compares two values for sorting: nulls first, numbers by value, dates by time, other values
    /// by their text in the current culture.
    /// </summary>
    internal static unsafe int Compare(FdoDataValue* x, FdoDataValue* y)
    {
        object a = FdoDataValue.GetValue(x);
        object b = FdoDataValue.GetValue(y);
        // Null sorts before any value and two nulls are equal: a null against 5 gives 0 - 1 = -1.
        if (a == null || b == null)
            return (a == null ? 0 : 1) - (b == null ? 0 : 1);
        // Numbers of different types compare through decimal; for example, int 3 against double
        // 2.5 gives a positive result. A double that is NaN or outside the decimal range makes
        // Convert.ToDecimal throw OverflowException.
        if (IsNumber(a) && IsNumber(b))
            return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
        if (a is DateTime && b is DateTime)
            return ((DateTime)a).CompareTo((DateTime)b);
        if (a is bool && b is bool)
            return ((bool)a).CompareTo((bool)b);
        // Mixed kinds, such as a number against a string, fall through to a culture-sensitive text
        // comparison.
        return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
    }

    private static bool IsNumber(object v)
    {
        // Only these seven types count as numbers; sbyte, ushort, uint and ulong values are
        // compared as text.
        return v is byte || v is short || v is int || v is long || v is float || v is double || v is decimal;
    }

    /// <summary>Copies a native key value from one row to another.</summary>
    internal static unsafe void CopyNativeKey(long pDest, long pSource)
    {
        // A zero address on either side leaves the destination untouched.
        if (pDest == 0 || pSource == 0)
            return;
        GisIDisposable* d = (GisIDisposable*)pDest;
        GisIDisposable* s = (GisIDisposable*)pSource;
        if (d->m_handle != IntPtr.Zero)
            GCHandle.FromIntPtr(d->m_handle).Free();
        // A new handle to the source's target is allocated, so the two rows hold separate handles
        // and each can be freed without touching the other.
        d->m_handle = GCHandle.ToIntPtr(GCHandle.Alloc(GisObjectHelper.Target(s)));
    }
}

internal partial class Module1
{
    /// <summary>Number of joins defined in the workspace.</summary>
    internal static int GetJoinCount()
    {
        unsafe { return Gws.Workspace.From(IGWS.Current).Joins.Count; }
    }

    /// <summary>Largest number of properties of a join (its to and and columns).</summary>
    internal static unsafe int GetMaxJoinPropertyCount()
    {
        int n = 0;
        // With no joins, the result stays 0.
        foreach (Gws.Join j in Gws.Workspace.From(IGWS.Current).Joins)
            n = Math.Max(n, j.Properties.Count);
        return n;
    }

    /// <summary>Whether a feature source is connected in the workspace.</summary>
    internal static bool IsFeatureSourceConnected(string fsname)
    {
        // A feature source counts as connected exactly when the workspace's Find returns an object
        // for its name.
        unsafe { return Gws.Workspace.From(IGWS.Current).Find(fsname) != null; }
    }

    /// <summary>The help file of the joins dialog, as a native string.</summary>
    internal static unsafe char* GetHelpFileName()
    {
        return Autodesk.Gis.Map.DataGrid.UI.DataGridModule.GetHelpFileName();
    }
}
