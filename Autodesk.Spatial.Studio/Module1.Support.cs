/*
 * Holds the static state Module1 uses to track native module start-up and shutdown, and the entry
 * points it calls for both. The two reason fields are uint.MaxValue while no call is in progress
 * and the state starts at uninitialized. The flags, counters, exit-list pointers, symbol manager
 * fields and handler slots start at false, zero or null. The four renderer constructors are
 * managed wrappers that forward to Stylizer; every other method is an import from the library
 * named by NativeLibraryName.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The part of Module1 the other file reads and does not declare: the module start-up state, the
/// symbol manager's shared instance, the native routines the helpers call, and the renderer record
/// constructors the style preview calls.
/// </summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// 0 before start-up, 1 while it runs, 2 once it is complete.
	/// </summary>
	internal enum __enative_startup_state
	{
		uninitialized = 0,
		initializing = 1,
		initialized = 2,
	}

	/// <summary>-1 while no DllMain or vcclrit call is in progress.</summary>
	internal static uint __native_dllmain_reason = uint.MaxValue;
	/// <summary>
	/// Same convention as the DllMain reason: uint.MaxValue, 0xFFFFFFFF, is -1 read as unsigned.
	/// </summary>
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	/// <summary>
	/// No initializer, so it starts at uninitialized.
	/// </summary>
	internal static __enative_startup_state __native_startup_state;
	internal static bool InitializedVtables;
	internal static bool InitializedNative;
	internal static bool NativeCrtInitialized;
	internal static int ActiveModuleCount;

	/// <summary>The process-wide exit list (the per-app-domain one is __onexitbegin_app_domain).</summary>
	internal static delegate*<void>* OnExitBegin;
	/// <summary>
	/// The list runs from OnExitBegin to OnExitEnd; both are null until a list is set up.
	/// </summary>
	internal static delegate*<void>* OnExitEnd;
	internal static uint ExitListSize;

	/// <summary>
	/// Sits next to SymbolManagerInstance: the count starts at 0 and the pointer at null, and
	/// nothing in this file changes either.
	/// </summary>
	internal static int SymbolManagerRefCount;
	internal static PreviewSymbolManager* SymbolManagerInstance;

	/// <summary>
	/// Four untyped handler slots, each paired with a typed function pointer below; all start null.
	/// </summary>
	internal static void* FirstHandler;
	internal static void* SecondHandler;
	internal static void* ExitHandler;
	internal static void* StartHandler;
	internal static delegate*<void> FirstHandlerTarget;
	internal static delegate*<void> SecondHandlerTarget;
	internal static delegate*<void> ExitHandlerTarget;
	internal static delegate*<void> StartHandlerTarget;

	// Renderer record constructors (native, inlined into this module).
	public static RS_LineStroke* LineStrokeConstruct(RS_LineStroke* p0) { return Stylizer.LineStrokeConstruct(p0); }
	/// <summary>
	/// Like LineStrokeConstruct, each wrapper passes its pointer to the Stylizer method of the same
	/// name and returns its result unchanged.
	/// </summary>
	public static RS_FillStyle* FillStyleConstruct(RS_FillStyle* p0) { return Stylizer.FillStyleConstruct(p0); }
	public static RS_MarkerDef* MarkerDefConstruct(RS_MarkerDef* p0) { return Stylizer.MarkerDefConstruct(p0); }
	public static RS_TextDef* TextDefConstruct(RS_TextDef* p0) { return Stylizer.TextDefConstruct(p0); }

	/// <summary>
	/// ThisCall: p0 travels as the native this pointer. SetLastError makes the runtime save the
	/// thread's last-error code after the call, for Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AdaptedStreamCleanup(Autodesk.Spatial.Studio.Fdo.AdaptedStream* p0);

	/// <summary>
	/// Both arguments are AcDbDimData pointers and so is the result; the first argument is this.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern AcDbDimData* DimDataAssign(AcDbDimData* p0, AcDbDimData* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void PolygonCollectionBaseDestroy(PolygonCollectionBase* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LinearRingCollectionBaseDestroy(LinearRingCollectionBase* p0);

	/// <summary>
	/// Passes p0 as this and returns a PreviewSymbolManager pointer, the type that
	/// SymbolManagerInstance holds.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern PreviewSymbolManager* PreviewSymbolManagerConstruct(PreviewSymbolManager* p0);

	/// <summary>
	/// The iterator goes by pointer, and a pointer of the same type comes back.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.SymbolMap.const_iterator* ConstIteratorIncrement(std.SymbolMap.const_iterator* p0);

	/// <summary>
	/// The only StdCall import in this file; it takes one int.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AtlThrow(int p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ATL.CStringData* StringDataClone(ATL.CStringData* p0);

	/// <summary>
	/// Takes the list as this and returns a node pointer.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.LineDefListBase._Node* LineDefListBuyHead(std.LineDefList* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LineDefListTidy(std.LineDefList* p0);

	/// <summary>
	/// Both atexit imports take a pointer to an argument-free void function and return an int.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _atexit_m(delegate*<void> p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _atexit_m_appdomain(delegate*<void> p0);

	/// <summary>
	/// This import and the next five are Cdecl, take no arguments and return nothing.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _app_exit_callback();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _exit_callback();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReleaseFactoriesAtExit();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AppDomainExitCallback();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ModuleUninitialize();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DefaultDomainInitialize();

	/// <summary>
	/// LanguageSupport has no fields, so only the address reaches native code.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LanguageSupportInitializeCore(CrtSupport.LanguageSupport* p0);

	/// <summary>
	/// U1 reads the result as a one-byte C++ bool, where the default four-byte BOOL could turn
	/// stray upper bytes into true; the same holds for the next two imports.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool NeedsInitialization();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool NeedsUninitialization();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool IsInitializationSupported();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void InitializeSupport();

	/// <summary>
	/// The second argument is a managed object, marshalled by the runtime's default rules for
	/// object since no MarshalAs is given.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ExitValueHolderAssign(ExitValueHolder* p0, object p1);
}
