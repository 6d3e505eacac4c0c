/*
 * Connects managed code to a native spatial-data library through one partial class. The P/Invoke
 * declarations expose native constructors, destructors, accessors and setters for expressions,
 * filters, schema objects, values, colors, rendering and XML spatial contexts. The helpers below
 * do small native jobs directly by reading and writing fields at fixed byte offsets, and every
 * pointer field is read and written as a 32-bit int. Most holder helpers adopt a native pointer on
 * construct and call Release on destroy when it is non-zero, while copy helpers call AddRef
 * instead. GCHandle-based roots let native memory reach managed Stream and string objects. The
 * last section tracks module load, per-domain initialization and shutdown in static fields, which
 * exit callbacks read and reset under interlocked counters and guards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal unsafe partial class Module1
{
	/// <summary>The native library that holds the imports below.</summary>
	internal const string NativeLibraryName = "StudioNative";

	/// <summary>
	/// [FixedAddressValueType] keeps each static value at one address for its lifetime. The first
	/// OnDomainUnload that gets past AppExitRegistered flips this guard from 0 to 1 with
	/// Interlocked.Exchange, so the unload work runs at most once until ResetShutdownGuard sets it
	/// back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int ShutdownGuard;

	/// <summary>
	/// Progress marker for module loading; ResetLoadState puts it back to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtSupport.Progress.State LoadState;

	/// <summary>
	/// Per-domain initialized flag. IsPerAppDomainInitialized returns it and ResetIsInitialized
	/// clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static bool IsInitialized;

	/// <summary>
	/// Progress marker for the exit sequence; ResetExitState returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtSupport.Progress.State ExitState;

	/// <summary>
	/// Gate for OnDomainUnload: while it is 0, that handler returns without touching ShutdownGuard,
	/// ActiveModuleCount or the app-exit callback. ResetAppExitRegistered sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int AppExitRegistered;

	/// <summary>
	/// Progress marker for unloading; ResetUnloadState returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtSupport.Progress.State UnloadState;

	/// <summary>
	/// Progress marker for exit registration; ResetRegisterState returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtSupport.Progress.State RegisterState;

	/// <summary>
	/// Slot capacity of the per-domain exit list. _initatexit_app_domain sets it to 32 for the
	/// 128-byte block it allocates, which gives 4 bytes per function-pointer slot.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Holds a GCHandle value as a 32-bit int. ExitValueHolderGet reads it back, and a 0 slot makes
	/// that getter return null.
	/// </summary>
	[FixedAddressValueType]
	internal static ExitValueHolder ExitValue;

	/// <summary>
	/// Start of the per-domain exit list. Together with __onexitend_app_domain it brackets the
	/// entries added so far, and equal begin and end pointers mean the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Next free slot of the per-domain exit list; _initatexit_app_domain starts it equal to the
	/// list start.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// ThisCall imports pass p0 as the native object the member runs on. SetLastError=true lets
	/// Marshal.GetLastWin32Error read the last Win32 error after any of these calls.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DisposableDestroy(GisDisposable* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ExceptionDestroy(std.exception* p0);

	/// <summary>
	/// Overload of ExceptionConstruct that takes a second exception pointer. The sbyte** overload
	/// further down takes a message pointer instead, and the one-argument overload takes only the
	/// target storage.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.exception* ExceptionConstruct(std.exception* p0, std.exception* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void NarrowStringDestroy(std.NarrowString* p0);

	/// <summary>
	/// RuntimeErrorWhat and LogicErrorWhat call this on the narrow string stored 12 bytes into an
	/// exception object, and return the character pointer it yields.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* NarrowStringChars(std.NarrowString* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.NarrowString* NarrowStringConstruct(std.NarrowString* p0, std.NarrowString* p1);

	/// <summary>
	/// DisposableFinalize, IoStreamFinalize and AdaptedStreamDestroy call this after shifting the
	/// object pointer by 4, 8 or 12 bytes to reach the base part.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DisposableBaseDestroy(GisIDisposable* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern GisIDisposable* DisposableBaseConstruct(GisIDisposable* p0);

	/// <summary>
	/// StringArrayDestroy releases the buffer it got from AllocateMemory through this import,
	/// skipping the call for a null buffer. PreviewSymbolManagerFreeString also passes strings
	/// here.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void FreeMemory(void* p0);

	[SuppressUnmanagedCodeSecurity]
	public static void delete(void* p0) { CrtHeap.Delete(p0); }

	/// <summary>
	/// Extern with no DllImport attribute, so the runtime takes its native entry from the method's
	/// implementation flags rather than from NativeLibraryName.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* CurrentText();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern GisException* CreateGisException(char* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Takes a byte count as a uint. StringArrayConstruct passes uint.MaxValue when the requested
	/// length would overflow and treats a null result as failure.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* AllocateMemory(uint p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoExpressionCollection* FunctionGetArguments(FdoFunction* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* IdentifierGetName(FdoIdentifier* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoExpression* UnaryGetExpression(FdoUnaryExpression* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int BinaryGetOperation(FdoBinaryExpression* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoExpression* BinaryGetLeft(FdoBinaryExpression* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoExpression* BinaryGetRight(FdoBinaryExpression* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	/// <summary>
	/// Every *PtrDestroy helper below calls this only when its stored pointer is non-zero.
	/// ConnectionPtrAssign also calls it on the old pointer before it overwrites the slot.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int Release(GisIDisposable* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxDetectRethrow(void* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoExpression* ParseExpression(char* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoExpression* ComparisonGetLeft(FdoComparisonCondition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoExpression* ComparisonGetRight(FdoComparisonCondition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int ComparisonGetOperation(FdoComparisonCondition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoIdentifier* NullConditionGetProperty(FdoNullCondition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int LogicalGetOperation(FdoBinaryLogicalOperator* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoFilter* LogicalGetLeft(FdoBinaryLogicalOperator* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoFilter* LogicalGetRight(FdoBinaryLogicalOperator* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoFilter* UnaryLogicalGetOperand(FdoUnaryLogicalOperator* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoIdentifier* GeometricConditionGetProperty(FdoGeometricCondition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* FilterToString(FdoFilter* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoIdentifier* InConditionGetProperty(FdoInCondition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoFilter* ParseFilter(char* p0);

	/// <summary>
	/// ByteArrayPtrDestroy and ByteArrayRelease call this with a second argument of 1 once the
	/// count in the array's first int reaches zero. ByteArrayDispose calls it with no count check
	/// at all.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ArrayRelease(GisArrayHelper.GenericArray* p0, int p1);

	/// <summary>
	/// The copy helpers call this after duplicating a non-zero pointer, so source and copy each own
	/// one reference. They are RefCountedHandleConstruct(RefCountedHandle*), StringsPCopy,
	/// StringCollectionPtrConstruct(StringCollectionPtr*), CountedRefCopy and SharedRefCopy.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AddRef(GisIDisposable* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoDateTimeValue* CreateDateTimeValue(GisDateTime p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoComputedIdentifier* CreateComputedIdentifier(char* p0, FdoExpression* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoPropertyValue* PropertyValuesFind(FdoPropertyValueCollection* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void SingleValueSet(FdoSingleValue* p0, float p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void StringValueSet(FdoStringValue* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Int64ValueSet(FdoInt64Value* p0, long p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Int32ValueSet(FdoInt32Value* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Int16ValueSet(FdoInt16Value* p0, short p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DoubleValueSet(FdoDoubleValue* p0, double p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DecimalValueSet(FdoDecimalValue* p0, double p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DateTimeValueSet(FdoDateTimeValue* p0, GisDateTime p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ByteValueSet(FdoByteValue* p0, byte p1);

	/// <summary>
	/// MarshalAs(UnmanagedType.U1) sends the bool as a single byte, 0 or 1, instead of the default
	/// 4-byte Win32 BOOL. The other bool parameters in these imports use the same rule.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void BooleanValueSet(FdoBooleanValue* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoValueExpression* PropertyValueGetValue(FdoPropertyValue* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoIdentifier* PropertyValueGetName(FdoPropertyValue* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void PropertyValueSetValue(FdoPropertyValue* p0, FdoValueExpression* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void GeometryValueSet(FdoGeometryValue* p0, ByteArray* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoGeometryValue* CreateGeometryValue();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern GisAgfGeometryFactory* GetGeometryFactory();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoGeometryValue* CreateGeometryValue(ByteArray* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoDataValue* CreateDataValue(int p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoPropertyValue* CreatePropertyValue(char* p0, FdoValueExpression* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void SetGeometryProperty(FdoFeatureClass* p0, FdoGeometricPropertyDefinition* p1);

	/// <summary>
	/// The U1 return marshalling reads a single returned byte as the bool, so any non-zero byte
	/// means true.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool GeometricHasElevation(FdoGeometricPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void GeometricSetHasElevation(FdoGeometricPropertyDefinition* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool GeometricHasMeasure(FdoGeometricPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void GeometricSetHasMeasure(FdoGeometricPropertyDefinition* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void GeometricSetGeometryTypes(FdoGeometricPropertyDefinition* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoGeometricPropertyDefinition* CreateGeometricProperty(char* p0, char* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int DataPropertyGetLength(FdoDataPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DataPropertySetLength(FdoDataPropertyDefinition* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int DataPropertyGetPrecision(FdoDataPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DataPropertySetPrecision(FdoDataPropertyDefinition* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int DataPropertyGetScale(FdoDataPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DataPropertySetScale(FdoDataPropertyDefinition* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool DataPropertyGetNullable(FdoDataPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DataPropertySetNullable(FdoDataPropertyDefinition* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DataPropertySetReadOnly(FdoDataPropertyDefinition* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DataPropertySetDataType(FdoDataPropertyDefinition* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoDataPropertyDefinition* CreateDataProperty(char* p0, char* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoFeatureClass* CreateFeatureClass(char* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoFeatureSchema* CreateFeatureSchema(char* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoClassCollection* SchemaGetClasses(FdoFeatureSchema* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void StringPDestroy(GisStringP* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern GisStringP* StringPCopy(GisStringP* p0, GisStringP* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* StringPChars(GisStringP* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* QualifiedNameSchema(GWSQualifiedName* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* QualifiedNameClass(GWSQualifiedName* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoPropertyDefinitionCollection* ClassGetProperties(FdoClassDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoClassDefinition* ObjectPropertyGetClass(FdoObjectPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* GeometricGetSpatialContext(FdoGeometricPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int GeometricGetGeometryTypes(FdoGeometricPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int DataPropertyGetDataType(FdoDataPropertyDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoDataPropertyDefinitionCollection* ClassGetIdentityProperties(FdoClassDefinition* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern IConnectionManager* GetConnectionManager();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint ColorIndexToRgb(byte p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int EntityColorSetIndex(AcCmEntityColor* p0, short p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int EntityColorSetRgb(AcCmEntityColor* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int ColorConvert(AcCmColor* p0, int p1, AcCmColor* p2, int p3);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ColorDestroy(AcCmColor* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern AcCmColor* ColorConstruct(AcCmColor* p0);

	/// <summary>
	/// Allocation counterpart of delete, forwarding to CrtHeap.New. PreviewSymbolManagerGetInstance
	/// asks it for a 20-byte instance and checks the result for null before constructing.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void* @new(uint p0) { return CrtHeap.New(p0); }

	/// <summary>
	/// The node, symbol-entry, fill, font, text and line-stroke teardown helpers below call this on
	/// the string stored at a fixed offset inside their object. It destroys the string in place.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void NativeStringDestroy(NativeString* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.exception* ExceptionConstruct(std.exception* p0, sbyte** p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.NarrowString* NarrowStringConstruct(std.NarrowString* p0, sbyte* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.exception* ExceptionConstruct(std.exception* p0);

	/// <summary>
	/// The iterator compare and construct helpers call this when an iterator has no owning
	/// container or two iterators belong to different containers. Once it returns, those helpers go
	/// on with their work.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern JalnoRelProgressIndicator* ProgressIndicatorConstruct(JalnoRelProgressIndicator* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int InterlockedDecrement(int* p0);

	/// <summary>
	/// StringDataAddRef calls this on the reference count at offset 12 of a string header.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int InterlockedIncrement(int* p0);

	/// <summary>
	/// ComVariantCopy, ComVariantInternalCopy and ComVariantInternalCopyChecked use this import. A
	/// negative return is a failed HRESULT, which the checked variants turn into an AtlThrow.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	/// <summary>
	/// ComBstrCopy and ComBstrCopyValue pair this with SysStringByteLen to duplicate a string by
	/// its byte length rather than by scanning for a terminator.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint SysStringByteLen(char* p0);

	/// <summary>
	/// CriticalSectionTerm calls this and then reports 0.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// CopyChars passes both sizes here in bytes, each doubled from a character count.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterWriteSpatialContext(FdoXmlSpatialContextWriter* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetXYTolerance(FdoXmlSpatialContextWriter* p0, double p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetZTolerance(FdoXmlSpatialContextWriter* p0, double p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetExtent(FdoXmlSpatialContextWriter* p0, ByteArray* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetExtentType(FdoXmlSpatialContextWriter* p0, int p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetName(FdoXmlSpatialContextWriter* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetDescription(FdoXmlSpatialContextWriter* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetCoordSysName(FdoXmlSpatialContextWriter* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ContextWriterSetCoordSysWkt(FdoXmlSpatialContextWriter* p0, char* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoXmlSpatialContextFlags* CreateContextFlags(char* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoXmlSpatialContextWriter* CreateContextWriter(GisXmlWriter* p0, FdoXmlSpatialContextFlags* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern FdoXmlSpatialContextReader* CreateContextReader(GisXmlReader* p0, FdoXmlSpatialContextFlags* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern CellAssigner* CellAssign(CellAssigner* p0, CellAssigner* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern BlockAssigner* BlockAssign(BlockAssigner* p0, BlockAssigner* p1);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern HT_Image_Format* ImageFormatAssign(HT_Image_Format* p0, HT_Image_Format* p1);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void PaletteDestroy(HT_Palette* p0);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern HT_Palette* PaletteAssign(HT_Palette* p0, HT_Palette* p1);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern HT_Camera_Projection* CameraProjectionAssign(HT_Camera_Projection* p0, HT_Camera_Projection* p1);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern HT_Font_Type* FontTypeAssign(HT_Font_Type* p0, HT_Font_Type* p1);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern HT_Font_Flags* FontFlagsAssign(HT_Font_Flags* p0, HT_Font_Flags* p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern NativeString* NativeStringAssign(NativeString* p0, NativeString* p1);

	/// <summary>
	/// Destroys the current contents of p0, then constructs p0 again from a managed copy of p1, so
	/// p0 must hold a constructed string on entry. new string(char*) reads p1 up to its first null
	/// character.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static NativeString* NativeStringAssign(NativeString* p0, char* p1) { Stylizer.NativeStringDestroy(p0); return Stylizer.NativeStringConstruct(p0, new string(p1)); }

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void SplitString(char* p0, StringArray* p1);

	/// <summary>
	/// Forwards its arguments unchanged to Stylizer.StylizeGrid. StylizeFeatures,
	/// StylizeFeatureStyle and LineBufferConstruct below have the same pass-through shape.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void StylizeGrid(void* p0, MdfModel.GridColorStyle* p1, MdfModel.GridSurfaceStyle* p2, int p3, int p4, GisGrid* p5) { Stylizer.StylizeGrid(p0, p1, p2, p3, p4, p5); }

	[SuppressUnmanagedCodeSecurity]
	public static void StylizeFeatures(void* p0, MdfModel.FeatureTypeStyle* p1, int p2, int p3) { Stylizer.StylizeFeatures(p0, p1, p2, p3); }

	[SuppressUnmanagedCodeSecurity]
	public static void StylizeFeatureStyle(void* p0, MdfModel.FeatureTypeStyle* p1, int p2, int p3, int p4) { Stylizer.StylizeFeatureStyle(p0, p1, p2, p3, p4); }

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LineBufferDestroy(LineBuffer* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LineBufferMoveTo(LineBuffer* p0, double p1, double p2, double p3);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LineBufferLineTo(LineBuffer* p0, double p1, double p2, double p3);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LineBufferSetGeometryType(LineBuffer* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RendererSetBuffer(JalnoRelBitmapRenderer* p0, int* p1, int p2, int p3);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RendererSetScale(JalnoRelBitmapRenderer* p0, double p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RendererStartMap(JalnoRelBitmapRenderer* p0, int p1, int p2, void* p3);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern JalnoRelBitmapRenderer* RendererConstruct(JalnoRelBitmapRenderer* p0);

	[SuppressUnmanagedCodeSecurity]
	public static LineBuffer* LineBufferConstruct(LineBuffer* p0, int p1, int p2, [MarshalAs(UnmanagedType.U1)] bool p3) { return Stylizer.LineBufferConstruct(p0, p1, p2, p3); }

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void acutDelBuffer(void** p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* NativeStringChars(NativeString* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern NativeString* NativeStringConstruct(NativeString* p0, NativeString* p1);

	/// <summary>
	/// Default construction delegates to the Stylizer overload that takes a managed string, passing
	/// an empty one.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static NativeString* NativeStringConstruct(NativeString* p0) { return Stylizer.NativeStringConstruct(p0, ""); }

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern NativeString* NativeStringConstruct(NativeString* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* _getFiberPtrId();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// LanguageSupportInitialize calls this two-argument overload from both catch blocks. It passes
	/// the message kept in the StringRoot and the original failure, or null when the thrown object
	/// was not an Exception.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0, Exception p1);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReportModuleLoadFailure();

	/// <summary>
	/// LanguageSupportCleanup calls this when the cleanup step itself throws. It passes the load
	/// failure and the cleanup failure, or null when the cleanup throw was not an Exception.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowNestedException(Exception p0, Exception p1);

	/// <summary>
	/// LanguageSupportInitializeUninitializer passes OnDomainUnload here, so unloading the domain
	/// runs the module's exit path.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterModuleUninitializer(EventHandler p0);

	/// <summary>
	/// DefaultDomainExit calls this only while NativeCrtInitialized is set, then marks native
	/// startup as uninitialized.
	/// </summary>
	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport(NativeLibraryName, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// Runs teardown on the part of the object that starts 12 bytes in. AdaptedStreamCleanup runs
	/// first, then the disposable base destructor on that same address. No memory is freed here.
	/// </summary>
	internal static void AdaptedStreamDestroy(Autodesk.Spatial.Studio.Fdo.AdaptedStream* a)
	{
		// Both calls take this shifted pointer, not a, so the 12-byte offset has to match where
		// that part sits in the native object.
		Autodesk.Spatial.Studio.Fdo.AdaptedStream* intPtr = (Autodesk.Spatial.Studio.Fdo.AdaptedStream*)((nint)a + 12);
		AdaptedStreamCleanup(intPtr);
		DisposableBaseDestroy((GisIDisposable*)intPtr);
	}

	/// <summary>
	/// Fills a native buffer of count bytes from a managed Stream whose GCHandle sits at offset 8
	/// of the object, and returns the number of bytes actually copied. buffer must have room for
	/// count bytes.
	/// </summary>
	internal static unsafe uint AdaptedStreamRead(Autodesk.Spatial.Studio.Fdo.AdaptedStream* a, byte* buffer, uint count)
	{
		// One 4096-byte managed scratch array serves every read. Stream.Read fills it, and
		// Marshal.Copy moves the bytes into native memory because this Read overload only writes
		// to managed arrays.
		byte[] array = new byte[4096];
		int num;
		uint num2;
		uint result = 0u;
		byte* ptr = buffer;
		// Counts above 4096 are read in full 4096-byte chunks first, so no single Read exceeds the
		// scratch array. The tail read after the loop handles the rest.
		if (count > 4096u)
		{
			Autodesk.Spatial.Studio.Fdo.AdaptedStream* intPtr = (Autodesk.Spatial.Studio.Fdo.AdaptedStream*)((nint)a + 8);
			// Number of full chunks before the tail. For count 10000: (10000 - 4097) >> 12 = 1,
			// plus 1 gives 2 chunks of 4096, leaving 1808 for the tail. For count 8192: (8192 -
			// 4097) >> 12 = 0, plus 1 gives 1 chunk, leaving 4096 for the tail.
			num2 = ((count - 4097u >> 12) + 1u);
			do
			{
				// The GCHandle value is read from offset 8 again on every pass, and its target
				// must be a Stream.
				IntPtr value = new IntPtr(*(int*)intPtr);
				GCHandle gCHandle = (GCHandle)value;
				// Read may return fewer than 4096 bytes, or 0 at end of stream. Only num bytes are
				// copied, and the destination advances by num.
				num = ((Stream)gCHandle.Target).Read(array, 0, 4096);
				IntPtr destination = new IntPtr((void*)ptr);
				Marshal.Copy(array, 0, destination, num);
				ptr = (byte*)((nint)ptr + num);
				result = (uint)num + result;
				// count drops by a full chunk whatever Read returned, so the loop makes exactly
				// num2 passes and the tail size is fixed before the first read.
				count = count - 4096u;
				num2 = num2 - 1u;
			}
			while (num2 > 0u);
		}
		// Tail read. If the loop ran, count is now between 1 and 4096; otherwise it is the
		// original count, possibly 0. Either way (int)count fits the scratch array.
		IntPtr value2 = new IntPtr(*(int*)((nint)a + 8));
		GCHandle gCHandle2 = (GCHandle)value2;
		num = ((Stream)gCHandle2.Target).Read(array, 0, (int)count);
		IntPtr destination2 = new IntPtr((void*)ptr);
		Marshal.Copy(array, 0, destination2, num);
		// The sum of bytes copied by every read. It can be smaller than the requested count when
		// the stream returns short reads or reaches its end.
		return (uint)num + result;
	}

	/// <summary>
	/// Moves the managed stream relative to its current position, so a negative offset moves
	/// backward. The stream must support seeking.
	/// </summary>
	internal static unsafe void AdaptedStreamSkip(Autodesk.Spatial.Studio.Fdo.AdaptedStream* a, long offset)
	{
		IntPtr value = new IntPtr(*(int*)((nint)a + 8));
		GCHandle gCHandle = (GCHandle)value;
		((Stream)gCHandle.Target).Seek(offset, SeekOrigin.Current);
	}

	/// <summary>
	/// Returns the managed stream's Position, so it reflects every Read and Seek made through these
	/// helpers.
	/// </summary>
	internal static unsafe long AdaptedStreamGetIndex(Autodesk.Spatial.Studio.Fdo.AdaptedStream* a)
	{
		IntPtr value = new IntPtr(*(int*)((nint)a + 8));
		GCHandle gCHandle = (GCHandle)value;
		return ((Stream)gCHandle.Target).Position;
	}

	/// <summary>
	/// Rewinds the stream with an absolute seek to byte 0.
	/// </summary>
	internal static unsafe void AdaptedStreamReset(Autodesk.Spatial.Studio.Fdo.AdaptedStream* a)
	{
		IntPtr value = new IntPtr(*(int*)((nint)a + 8));
		GCHandle gCHandle = (GCHandle)value;
		((Stream)gCHandle.Target).Seek(0L, SeekOrigin.Begin);
	}

	/// <summary>
	/// Returns Stream.Length. Like the seek helpers, it needs a stream that can report its length.
	/// </summary>
	internal static unsafe long AdaptedStreamGetLength(Autodesk.Spatial.Studio.Fdo.AdaptedStream* a)
	{
		IntPtr value = new IntPtr(*(int*)((nint)a + 8));
		GCHandle gCHandle = (GCHandle)value;
		return ((Stream)gCHandle.Target).Length;
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as a 32-bit int in the
	/// root's first slot. StreamRootAssign later sets the Stream and StreamRootDestroy frees the
	/// handle, so Construct must run first and Destroy once.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe StreamRoot* StreamRootConstruct(StreamRoot* a)
	{
		*(int*)a = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
		return a;
	}

	/// <summary>
	/// Frees the handle, which drops the Stream it kept reachable, and zeroes the slot.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void StreamRootDestroy(StreamRoot* a)
	{
		IntPtr value = new IntPtr(*(int*)((nint)a));
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)a = 0;
	}

	/// <summary>
	/// Replaces the handle's target in place without allocating a new handle. Passing null clears
	/// the target while leaving the handle valid for a later assign.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe StreamRoot* StreamRootAssign(StreamRoot* a, Stream t)
	{
		IntPtr value = new IntPtr(*(int*)((nint)a));
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Returns the current target, or null if nothing has been assigned since construction.
	/// </summary>
	internal static unsafe System.IO.Stream StreamRootGet(StreamRoot* a)
	{
		IntPtr value = new IntPtr(*(int*)((nint)a));
		GCHandle gCHandle = (GCHandle)value;
		return (System.IO.Stream)gCHandle.Target;
	}

	/// <summary>
	/// Returns the narrow message text held by the string object 12 bytes into the runtime_error.
	/// The pointer belongs to that string and stays valid only while the exception object lives.
	/// </summary>
	internal static unsafe sbyte* RuntimeErrorWhat(std.runtime_error* a)
	{
		return NarrowStringChars((std.NarrowString*)((nint)a + 12));
	}

	/// <summary>
	/// Has no body, so calling it changes nothing.
	/// </summary>
	internal static unsafe void IoStreamShutdown(GisIoStream* a)
	{
	}

	/// <summary>
	/// Has no body, so calling it changes nothing.
	/// </summary>
	internal static unsafe void DisposableShutdown(GisDisposable* a)
	{
	}

	/// <summary>
	/// Destroys the disposable base found 4 bytes into the object. IoStreamFinalize below does the
	/// same at 8 bytes because its type places the base further in.
	/// </summary>
	internal static unsafe void DisposableFinalize(GisDisposable* a)
	{
		DisposableBaseDestroy((GisIDisposable*)((nint)a + 4));
	}

	internal static unsafe void IoStreamFinalize(GisIoStream* a)
	{
		DisposableBaseDestroy((GisIDisposable*)((nint)a + 8));
	}

	/// <summary>
	/// Stores lp in the holder's only slot without AddRef, so the holder adopts a reference the
	/// caller already owns and ExpressionPtrDestroy gives it back through Release. A null lp is
	/// allowed and makes Destroy do nothing.
	/// </summary>
	internal static unsafe ExpressionPtr* ExpressionPtrConstruct(ExpressionPtr* a, FdoExpression* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	/// <summary>
	/// Releases the held reference when the slot is non-zero. The slot is left as is afterwards, so
	/// each holder must be destroyed once and not used after.
	/// </summary>
	internal static unsafe void ExpressionPtrDestroy(ExpressionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Returns the raw pointer without AddRef. The caller borrows it and must not release it.
	/// </summary>
	internal static unsafe FdoExpression* ExpressionPtrGet(ExpressionPtr* a)
	{
		return (FdoExpression*)(*(int*)a);
	}

	/// <summary>
	/// The holders below that take lp store it the same way. Their Destroy helpers release it when
	/// non-zero, except ByteArrayPtrDestroy, which counts down in place.
	/// </summary>
	internal static unsafe ExpressionCollectionPtr* ExpressionCollectionPtrConstruct(ExpressionCollectionPtr* a, FdoExpressionCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void ExpressionCollectionPtrDestroy(ExpressionCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FilterPtr* FilterPtrConstruct(FilterPtr* a, FdoFilter* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void FilterPtrDestroy(FilterPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Lends out the filter without touching its reference count.
	/// </summary>
	internal static unsafe FdoFilter* FilterPtrGet(FilterPtr* a)
	{
		return (FdoFilter*)(*(int*)a);
	}

	internal static unsafe IdentifierPtr* IdentifierPtrConstruct(IdentifierPtr* a, FdoIdentifier* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void IdentifierPtrDestroy(IdentifierPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Clears the whole 4-byte value, then writes the constant 194 into byte 3, so bytes 0 to 2
	/// stay zero.
	/// </summary>
	internal static unsafe AcCmEntityColor* EntityColorConstruct(AcCmEntityColor* a)
	{
		*(int*)a = 0;
		*(sbyte*)((nint)a + 3) = unchecked((sbyte)194);
		return a;
	}

	/// <summary>
	/// Copies the whole 4-byte value in one int write, so every byte, including byte 3, comes from
	/// color.
	/// </summary>
	internal static unsafe AcCmEntityColor* EntityColorConstruct(AcCmEntityColor* a, AcCmEntityColor* color)
	{
		*(int*)a = *(int*)color;
		return a;
	}

	/// <summary>
	/// Copies the 4-byte transparency value in one write.
	/// </summary>
	internal static unsafe AcCmTransparency* TransparencyCopy(AcCmTransparency* a, AcCmTransparency* other)
	{
		*(int*)a = *(int*)other;
		return a;
	}

	/// <summary>
	/// A zero value is the empty id. ObjectIdAssign copies the 4-byte value as is.
	/// </summary>
	internal static unsafe AcDbObjectId* ObjectIdConstruct(AcDbObjectId* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe AcDbObjectId* ObjectIdAssign(AcDbObjectId* a, AcDbObjectId* b)
	{
		*(int*)a = *(int*)b;
		return a;
	}

	/// <summary>
	/// Clears the field at offset 4 so it starts at zero before DimDataAssign copies b into a.
	/// </summary>
	internal static unsafe AcDbDimData* DimDataCopy(AcDbDimData* a, AcDbDimData* b)
	{
		*(int*)((nint)a + 4) = 0;
		DimDataAssign(a, b);
		return a;
	}

	/// <summary>
	/// The dimension pointer sits at offset 0, the bit flags at offset 8 and the app data pointer
	/// at offset 12. Offset 4 is the field DimDataCopy clears.
	/// </summary>
	internal static unsafe AcDbDimension* DimDataGetDimension(AcDbDimData* a)
	{
		return (AcDbDimension*)(*(int*)a);
	}

	internal static unsafe uint DimDataGetBitFlags(AcDbDimData* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	internal static unsafe void* DimDataGetAppData(AcDbDimData* a)
	{
		return (void*)(*(int*)((nint)a + 12));
	}

	/// <summary>
	/// Copy construction shares the source's pointer and calls AddRef when it is non-zero, so
	/// source and copy each hold a reference that their own destroy releases. Copying an empty
	/// handle gives an empty handle.
	/// </summary>
	internal static unsafe RefCountedHandle* RefCountedHandleConstruct(RefCountedHandle* a, RefCountedHandle* lp)
	{
		int num = (*(int*)lp);
		*(int*)a = num;
		if (num != 0)
		{
			AddRef((GisIDisposable*)num);
		}
		return a;
	}

	internal static unsafe ConnectionManagerPtr* ConnectionManagerPtrConstruct(ConnectionManagerPtr* a, IConnectionManager* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void ConnectionManagerPtrDestroy(ConnectionManagerPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe DescribeSchemaPtr* DescribeSchemaPtrConstruct(DescribeSchemaPtr* a, FdoIDescribeSchema* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void DescribeSchemaPtrDestroy(DescribeSchemaPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FeatureSchemaCollectionPtr* FeatureSchemaCollectionPtrConstruct(FeatureSchemaCollectionPtr* a, FdoFeatureSchemaCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void FeatureSchemaCollectionPtrDestroy(FeatureSchemaCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe PropertyDefinitionCollectionPtr* PropertyDefinitionCollectionPtrConstruct(PropertyDefinitionCollectionPtr* a, FdoPropertyDefinitionCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void PropertyDefinitionCollectionPtrDestroy(PropertyDefinitionCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Stores lp in the first slot without AddRef, the same adopt rule as the other holders.
	/// </summary>
	internal static unsafe LayerSourcePtr* LayerSourcePtrConstruct(LayerSourcePtr* a, IGWSLayerSource* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	/// <summary>
	/// Starts empty with a zero slot.
	/// </summary>
	internal static unsafe GenericPtr* GenericPtrConstruct(GenericPtr* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe DataPropertyCollectionPtr* DataPropertyCollectionPtrConstruct(DataPropertyCollectionPtr* a, FdoDataPropertyDefinitionCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void DataPropertyCollectionPtrDestroy(DataPropertyCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe ClassCollectionPtr* ClassCollectionPtrConstruct(ClassCollectionPtr* a, FdoClassCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void ClassCollectionPtrDestroy(ClassCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe SelectPtr* SelectPtrConstruct(SelectPtr* a, FdoISelect* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void SelectPtrDestroy(SelectPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FeatureReaderPtr* FeatureReaderPtrConstruct(FeatureReaderPtr* a, FdoIFeatureReader* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void FeatureReaderPtrDestroy(FeatureReaderPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoIFeatureReader* FeatureReaderPtrGet(FeatureReaderPtr* a)
	{
		return (FdoIFeatureReader*)(*(int*)a);
	}

	internal static unsafe GeometricPropertyPtr* GeometricPropertyPtrConstruct(GeometricPropertyPtr* a, FdoGeometricPropertyDefinition* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void GeometricPropertyPtrDestroy(GeometricPropertyPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoGeometricPropertyDefinition* GeometricPropertyPtrGet(GeometricPropertyPtr* a)
	{
		return (FdoGeometricPropertyDefinition*)(*(int*)a);
	}

	internal static unsafe ApplySchemaPtr* ApplySchemaPtrConstruct(ApplySchemaPtr* a, FdoIApplySchema* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void ApplySchemaPtrDestroy(ApplySchemaPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe PropertyValueCollectionPtr* PropertyValueCollectionPtrConstruct(PropertyValueCollectionPtr* a, FdoPropertyValueCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void PropertyValueCollectionPtrDestroy(PropertyValueCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe GeometryFactoryPtr* GeometryFactoryPtrConstruct(GeometryFactoryPtr* a, GisAgfGeometryFactory* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void GeometryFactoryPtrDestroy(GeometryFactoryPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe GeometryValuePtr* GeometryValuePtrConstruct(GeometryValuePtr* a, FdoGeometryValue* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void GeometryValuePtrDestroy(GeometryValuePtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoGeometryValue* GeometryValuePtrGet(GeometryValuePtr* a)
	{
		return (FdoGeometryValue*)(*(int*)a);
	}

	internal static unsafe ByteArrayPtr* ByteArrayPtrConstruct(ByteArrayPtr* a, ByteArray* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	/// <summary>
	/// Counts down a shared byte array instead of calling Release. A null slot returns at once.
	/// </summary>
	internal static unsafe void ByteArrayPtrDestroy(ByteArrayPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num == 0u)
		{
			return;
		}
		// The array's first int is its reference count. A count of 2 becomes 1 and the array
		// survives; a count of 1 becomes 0 and ArrayRelease frees it.
		int* ptr = (int*)num;
		*ptr += -1;
		if (0 == *ptr)
		{
			ArrayRelease((GisArrayHelper.GenericArray*)ptr, 1);
		}
	}

	internal static unsafe ByteArray* ByteArrayPtrGet(ByteArrayPtr* a)
	{
		return (ByteArray*)(*(int*)a);
	}

	internal static unsafe LineStringPtr* LineStringPtrConstruct(LineStringPtr* a, GisILineString* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void LineStringPtrDestroy(LineStringPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe LinearRingPtr* LinearRingPtrConstruct(LinearRingPtr* a, GisILinearRing* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void LinearRingPtrDestroy(LinearRingPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe GisILinearRing* LinearRingPtrGet(LinearRingPtr* a)
	{
		return (GisILinearRing*)(*(int*)a);
	}

	internal static unsafe MultiPolygonPtr* MultiPolygonPtrConstruct(MultiPolygonPtr* a, GisIMultiPolygon* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void MultiPolygonPtrDestroy(MultiPolygonPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe PolygonPtr* PolygonPtrConstruct(PolygonPtr* a, GisIPolygon* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void PolygonPtrDestroy(PolygonPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe GisIPolygon* PolygonPtrGet(PolygonPtr* a)
	{
		return (GisIPolygon*)(*(int*)a);
	}

	internal static unsafe ValueExpressionPtr* ValueExpressionPtrConstruct(ValueExpressionPtr* a, FdoValueExpression* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void ValueExpressionPtrDestroy(ValueExpressionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe PropertyValuePtr* PropertyValuePtrConstruct(PropertyValuePtr* a, FdoPropertyValue* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void PropertyValuePtrDestroy(PropertyValuePtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoPropertyValue* PropertyValuePtrGet(PropertyValuePtr* a)
	{
		return (FdoPropertyValue*)(*(int*)a);
	}

	/// <summary>
	/// Starts empty; ConnectionPtrAssign fills it later.
	/// </summary>
	internal static unsafe ConnectionPtr* ConnectionPtrConstruct(ConnectionPtr* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe void ConnectionPtrDestroy(ConnectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoIConnection* ConnectionPtrGet(ConnectionPtr* a)
	{
		return (FdoIConnection*)(*(int*)a);
	}

	/// <summary>
	/// Releases the old connection, if any, then adopts lp without AddRef and returns lp rather
	/// than the holder.
	/// </summary>
	internal static unsafe FdoIConnection* ConnectionPtrAssign(ConnectionPtr* a, FdoIConnection* lp)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
		*(int*)a = (int)lp;
		return lp;
	}

	internal static unsafe InsertPtr* InsertPtrConstruct(InsertPtr* a, FdoIInsert* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void InsertPtrDestroy(InsertPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoIInsert* InsertPtrGet(InsertPtr* a)
	{
		return (FdoIInsert*)(*(int*)a);
	}

	internal static unsafe CommandPtr* CommandPtrConstruct(CommandPtr* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe void CommandPtrDestroy(CommandPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe IdentifierCollectionPtr* IdentifierCollectionPtrConstruct(IdentifierCollectionPtr* a, FdoIdentifierCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void IdentifierCollectionPtrDestroy(IdentifierCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe ComputedIdentifierPtr* ComputedIdentifierPtrConstruct(ComputedIdentifierPtr* a, FdoComputedIdentifier* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void ComputedIdentifierPtrDestroy(ComputedIdentifierPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoComputedIdentifier* ComputedIdentifierPtrGet(ComputedIdentifierPtr* a)
	{
		return (FdoComputedIdentifier*)(*(int*)a);
	}

	internal static unsafe DataReaderPtr* DataReaderPtrConstruct(DataReaderPtr* a, FdoIDataReader* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void DataReaderPtrDestroy(DataReaderPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FdoIDataReader* DataReaderPtrGet(DataReaderPtr* a)
	{
		return (FdoIDataReader*)(*(int*)a);
	}

	/// <summary>
	/// Starts empty with a zero slot; FeatureIteratorPtrGet returns the stored value as is.
	/// </summary>
	internal static unsafe FeatureIteratorPtr* FeatureIteratorPtrConstruct(FeatureIteratorPtr* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe IGWSFeatureIterator* FeatureIteratorPtrGet(FeatureIteratorPtr* a)
	{
		return (IGWSFeatureIterator*)(*(int*)a);
	}

	internal static unsafe DateTimeValuePtr* DateTimeValuePtrConstruct(DateTimeValuePtr* a, FdoDateTimeValue* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void DateTimeValuePtrDestroy(DateTimeValuePtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Same countdown as ByteArrayPtrDestroy, but it returns the new count. For example, a count of
	/// 3 returns 2, and a count of 1 frees the array and returns 0.
	/// </summary>
	internal static unsafe int ByteArrayRelease(ByteArray* a)
	{
		*(int*)a += -1;
		int num = (*(int*)a);
		if (0 != num)
		{
			return num;
		}
		ArrayRelease((GisArrayHelper.GenericArray*)a, 1);
		return 0;
	}

	/// <summary>
	/// Frees the array whatever its reference count holds.
	/// </summary>
	internal static unsafe void ByteArrayDispose(ByteArray* a)
	{
		ArrayRelease((GisArrayHelper.GenericArray*)a, 1);
	}

	internal static unsafe FdoClassDefinition* ClassDefinitionPtrGet(ClassDefinitionPtr* a)
	{
		return (FdoClassDefinition*)(*(int*)a);
	}

	/// <summary>
	/// The element count is the int at offset 16 of the collection base. LinearRingCollectionCount
	/// reads the same offset of its own base.
	/// </summary>
	internal static unsafe int PolygonCollectionCount(PolygonCollectionBase* a)
	{
		return *(int*)((nint)a + 16);
	}

	/// <summary>
	/// Treats the collection as its base type and runs only the base destructor.
	/// </summary>
	internal static unsafe void PolygonCollectionDestroy(GisPolygonCollection* a)
	{
		PolygonCollectionBaseDestroy((PolygonCollectionBase*)a);
	}

	internal static unsafe int LinearRingCollectionCount(LinearRingCollectionBase* a)
	{
		return *(int*)((nint)a + 16);
	}

	internal static unsafe void LinearRingCollectionDestroy(GisLinearRingCollection* a)
	{
		LinearRingCollectionBaseDestroy((LinearRingCollectionBase*)a);
	}

	internal static unsafe FdoFeatureSchema* FeatureSchemaPtrGet(FeatureSchemaPtr* a)
	{
		return (FdoFeatureSchema*)(*(int*)a);
	}

	internal static unsafe FdoFeatureClass* FeatureClassPtrGet(FeatureClassPtr* a)
	{
		return (FdoFeatureClass*)(*(int*)a);
	}

	internal static unsafe FdoDataPropertyDefinition* DataPropertyPtrGet(DataPropertyPtr* a)
	{
		return (FdoDataPropertyDefinition*)(*(int*)a);
	}

	internal static unsafe void FeatureClassPtrDestroy(FeatureClassPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FeatureClassPtr* FeatureClassPtrConstruct(FeatureClassPtr* a, FdoFeatureClass* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void FeatureSchemaPtrDestroy(FeatureSchemaPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe FeatureSchemaPtr* FeatureSchemaPtrConstruct(FeatureSchemaPtr* a, FdoFeatureSchema* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void DataPropertyPtrDestroy(DataPropertyPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe DataPropertyPtr* DataPropertyPtrConstruct(DataPropertyPtr* a, FdoDataPropertyDefinition* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void StringCollectionPtrDestroy(StringCollectionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe StringCollectionPtr* StringCollectionPtrConstruct(StringCollectionPtr* a, GisStringCollection* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	/// <summary>
	/// Unlike the copy overload above, this overload adopts the raw pointer without AddRef.
	/// </summary>
	internal static unsafe RefCountedHandle* RefCountedHandleConstruct(RefCountedHandle* a, FdoPropertyDefinition* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe ClassDefinitionPtr* ClassDefinitionPtrConstruct(ClassDefinitionPtr* a, FdoClassDefinition* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void RefCountedHandleDestroy(RefCountedHandle* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe void ClassDefinitionPtrDestroy(ClassDefinitionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Copies SecondHandlerTarget into SecondHandler as an untyped pointer. InitializeFirstHandler,
	/// InitializeExitHandler and InitializeStartHandler do the same for their own pairs.
	/// </summary>
	internal static void InitializeSecondHandler()
	{
		SecondHandler = (void*)SecondHandlerTarget;
	}

	internal static void InitializeFirstHandler()
	{
		FirstHandler = (void*)FirstHandlerTarget;
	}

	/// <summary>
	/// Returns the shared preview symbol manager, creating it only when SymbolManagerRefCount is 0.
	/// Each call adds one to the count.
	/// </summary>
	internal static unsafe PreviewSymbolManager* PreviewSymbolManagerGetInstance()
	{
		if (SymbolManagerRefCount == 0)
		{
			// 20 bytes is the size this code gives the native instance.
			// PreviewSymbolManagerIsReady reads a flag byte at offset 16 inside it.
			PreviewSymbolManager* a2 = (PreviewSymbolManager*)@new(20u);
			// flag records that construction finished or was skipped, so the finally block frees
			// the allocation only when PreviewSymbolManagerConstruct threw.
			bool flag = false;
			PreviewSymbolManager* ptr;
			try
			{
				if (a2 != null)
				{
					ptr = PreviewSymbolManagerConstruct(a2);
					flag = true;
				}
				else
				{
					// A failed allocation skips construction and leaves the shared instance null,
					// but the count still rises below.
					ptr = null;
					flag = true;
				}
			}
			finally
			{
				// Runs only when construction threw. The memory is released and the exception
				// keeps propagating, which leaves both the instance and the count unchanged.
				if (!flag)
				{
					delete(a2);
				}
			}
			SymbolManagerInstance = ptr;
		}
		// Every call adds one to the count, the first call included. The first call leaves it at
		// 1, and a second call returns the same instance with the count at 2.
		SymbolManagerRefCount++;
		return SymbolManagerInstance;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PreviewSymbolManagerIsReady(PreviewSymbolManager* a)
	{
		// Reads the byte at offset 16 of the instance; any non-zero value means ready.
		return *(byte*)((nint)a + 16) != 0;
	}

	internal static unsafe RS_InputStream* PreviewSymbolManagerGetSymbol(PreviewSymbolManager* a, char* libraryName, char* symbolName)
	{
		// Always returns null, whatever library and symbol names are passed.
		return null;
	}

	/// <summary>
	/// Frees s through FreeMemory. s must have come from the native allocator that FreeMemory pairs
	/// with.
	/// </summary>
	internal static unsafe void PreviewSymbolManagerFreeString(PreviewSymbolManager* a, char* s)
	{
		FreeMemory(s);
	}

	/// <summary>
	/// Builds the end iterator in b. Iterators hold the owning container at offset 0 and a node at
	/// offset 4, and end points at the head node stored at offset 4 of the map.
	/// </summary>
	internal static unsafe std.SymbolMap.iterator* SymbolMapEnd(std.SymbolMap* a, std.SymbolMap.iterator* b)
	{
		*(int*)((nint)b + 4) = *(int*)((nint)a + 4);
		*(int*)b = (int)a;
		return b;
	}

	/// <summary>
	/// Builds an empty iterator with no container and no node.
	/// </summary>
	internal static unsafe std.SymbolMap.iterator* IteratorConstruct(std.SymbolMap.iterator* a)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = 0;
		return a;
	}

	/// <summary>
	/// Both iterators must belong to the same non-null container; otherwise
	/// _invalid_parameter_noinfo is called first. Then only the node slots at offset 4 are
	/// compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorNotEquals(std.SymbolMap.const_iterator* a, std.SymbolMap.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)a);
		if (num == 0u || (int)num != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)a + 4) != *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// Frees the handle that keeps the string reachable and zeroes the slot, so it must run once
	/// per constructed root.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void StringRootDestroy(StringRoot* a)
	{
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)a = 0;
	}

	/// <summary>
	/// Returns the string target, or null if none was assigned.
	/// </summary>
	internal static unsafe string StringRootGetTarget(StringRoot* a)
	{
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// The map keeps its head node pointer at offset 4. The root and rightmost node are reached
	/// through that head's parent and right slots.
	/// </summary>
	internal static unsafe std.SymbolTreeValue._Node** SymbolMapHead(std.SymbolMap* a)
	{
		return (std.SymbolTreeValue._Node**)(*(int*)((nint)a + 4));
	}

	/// <summary>
	/// Returns a without writing to it.
	/// </summary>
	internal static unsafe ValueSlot* ValueSlotConstruct(ValueSlot* a)
	{
		return a;
	}

	/// <summary>
	/// Stores the node at offset 4, then checks the container. It calls _invalid_parameter_noinfo
	/// for a null _Plist and still records _Plist as the owner.
	/// </summary>
	internal static unsafe std.SymbolMap.iterator* IteratorConstruct(std.SymbolMap.iterator* a, std.SymbolTreeValue._Node* _Pnode, std.SymbolMap* _Plist)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)a = (int)_Plist;
		return a;
	}

	/// <summary>
	/// Advances through the const iterator's increment, since both iterator kinds share the same
	/// two-slot layout.
	/// </summary>
	internal static unsafe std.SymbolMap.iterator* IteratorAdvance(std.SymbolMap.iterator* a)
	{
		ConstIteratorIncrement((std.SymbolMap.const_iterator*)a);
		return a;
	}

	/// <summary>
	/// Builds an empty const iterator with no container and no node.
	/// </summary>
	internal static unsafe std.SymbolMap.const_iterator* ConstIteratorConstruct(std.SymbolMap.const_iterator* a)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = 0;
		return a;
	}

	/// <summary>
	/// Uses the same container check as IteratorNotEquals, then reports equality of the node slots.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIteratorEquals(std.SymbolMap.const_iterator* a, std.SymbolMap.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)a);
		if (num == 0u || (int)num != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
	}

	internal static unsafe std.SymbolNodeCursor* SymbolNodeCursorConstruct(std.SymbolNodeCursor* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Node layout: left child at offset 0, parent at 4, right child at 8, stored value at 12,
	/// color byte at 44 and nil marker byte at 45.
	/// </summary>
	internal static unsafe std.SymbolTreeValue._Node** NodeLeft(std.SymbolTreeValue._Node* _Pnode)
	{
		return (std.SymbolTreeValue._Node**)_Pnode;
	}

	internal static unsafe std.SymbolTreeValue._Node** NodeParent(std.SymbolTreeValue._Node* _Pnode)
	{
		return (std.SymbolTreeValue._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe std.SymbolTreeValue._Node** NodeRight(std.SymbolTreeValue._Node* _Pnode)
	{
		return (std.SymbolTreeValue._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Copies the comparer argument into a local and returns a; nothing is written to a.
	/// </summary>
	internal static unsafe std.SymbolTreeNodes* SymbolTreeNodesConstruct(std.SymbolTreeNodes* a, std.SymbolCompare* _Parg, ValueSlot* _Al)
	{
		std.SymbolCompare hl = *_Parg;
		return a;
	}

	internal static unsafe ValueSlot* ValueSlotConstruct(ValueSlot* a, ValueSlot* b)
	{
		return a;
	}

	/// <summary>
	/// Frees exactly one node through delete; count is not used.
	/// </summary>
	internal static unsafe void NodeDeallocate(std.SymbolNodeAllocator* a, std.SymbolTreeValue._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe void NodePointerDestroy(std.SymbolNodePointerAllocator* a, std.SymbolTreeValue._Node** _Ptr)
	{
	}

	internal static unsafe std.SymbolMap.const_iterator* ConstIteratorConstruct(std.SymbolMap.const_iterator* a, std.SymbolTreeValue._Node* _Pnode, std.SymbolMap* _Plist)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)a = (int)_Plist;
		return a;
	}

	internal static unsafe std.SymbolMap.const_iterator* ConstIteratorAdvance(std.SymbolMap.const_iterator* a)
	{
		ConstIteratorIncrement(a);
		return a;
	}

	/// <summary>
	/// Returns a pointer to the nil marker byte at offset 45. SymbolMapErase treats a zero byte as
	/// a real node and non-zero as the sentinel.
	/// </summary>
	internal static unsafe sbyte* NodeIsNil(std.SymbolTreeValue._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	/// <summary>
	/// The map entry starts 12 bytes into the node, after the three link pointers.
	/// </summary>
	internal static unsafe std.SymbolEntry* NodeValue(std.SymbolTreeValue._Node* _Pnode)
	{
		return (std.SymbolEntry*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// The head node's right slot (offset 8) holds the rightmost node.
	/// </summary>
	internal static unsafe std.SymbolTreeValue._Node** SymbolMapRightmost(std.SymbolMap* a)
	{
		return (std.SymbolTreeValue._Node**)(*(int*)((nint)a + 4) + 8);
	}

	/// <summary>
	/// The head node's parent slot (offset 4) holds the root.
	/// </summary>
	internal static unsafe std.SymbolTreeValue._Node** SymbolMapRoot(std.SymbolMap* a)
	{
		return (std.SymbolTreeValue._Node**)(*(int*)((nint)a + 4) + 4);
	}

	internal static unsafe std.SymbolTreeBase* SymbolTreeBaseConstruct(std.SymbolTreeBase* a, std.SymbolCompare* _Parg, ValueSlot* _Al)
	{
		std.SymbolCompare hl = *_Parg;
		return a;
	}

	/// <summary>
	/// Returns a pointer to the color byte at offset 44.
	/// </summary>
	internal static unsafe sbyte* NodeColor(std.SymbolTreeValue._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	/// <summary>
	/// Frees the whole subtree below _Rootnode without rebalancing. The loop recurses into each
	/// right subtree and walks left children iteratively, so stack depth grows with right-path
	/// depth only. It stops at the first node whose nil byte is non-zero.
	/// </summary>
	internal static unsafe void SymbolMapErase(std.SymbolMap* a, std.SymbolTreeValue._Node* _Rootnode)
	{
		std.SymbolTreeValue._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 45) == 0)
		{
			// Passed only as the allocator argument of SymbolNodeDestroyValue, which does not use
			// it.
			std.SymbolMap* ptr = (std.SymbolMap*)((nint)a + 1);
			do
			{
				// For a node with two nil children, this call returns at once, the walk moves to
				// the nil left child, and the node is freed before the loop ends.
				SymbolMapErase(a, (std.SymbolTreeValue._Node*)(*(int*)((nint)node + 8)));
				// The left child is read before _Rootnode is freed, so the walk never touches
				// freed memory.
				node = (std.SymbolTreeValue._Node*)(*(int*)node);
				SymbolNodeDestroyValue((std.SymbolNodeAllocator*)ptr, _Rootnode);
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 45) == 0);
		}
	}

	internal static unsafe std.SymbolTreeValue* SymbolTreeValueConstruct(std.SymbolTreeValue* a, std.SymbolCompare* _Parg, ValueSlot* _Al)
	{
		std.SymbolCompare hl = *_Parg;
		return a;
	}

	/// <summary>
	/// The entry 12 bytes into the node begins with a native string, and only that string is
	/// destroyed here; the node memory stays allocated.
	/// </summary>
	internal static unsafe void SymbolNodeDestroyValue(std.SymbolNodeAllocator* a, std.SymbolTreeValue._Node* _Ptr)
	{
		std.SymbolEntry* ptr = (std.SymbolEntry*)((nint)_Ptr + 12);
		NativeStringDestroy((NativeString*)ptr);
	}

	/// <summary>
	/// Copies one node pointer into _Ptr and skips a null destination.
	/// </summary>
	internal static unsafe void NodePointerConstruct(std.SymbolNodePointerAllocator* a, std.SymbolTreeValue._Node** _Ptr, std.SymbolTreeValue._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe std.SymbolTreeValue._Node* ConstIteratorNode(std.SymbolMap.const_iterator* a)
	{
		return (std.SymbolTreeValue._Node*)(*(int*)((nint)a + 4));
	}

	internal static unsafe std.SymbolCompareHolder* SymbolCompareHolderConstruct(std.SymbolCompareHolder* a, std.SymbolCompare _Parg)
	{
		return a;
	}

	internal static unsafe void DestroyNodePointer(std.SymbolTreeValue._Node** _Ptr)
	{
	}

	internal static unsafe std.SymbolNodePointerAllocator* SymbolNodePointerAllocatorConstruct(std.SymbolNodePointerAllocator* a, ValueSlot* b)
	{
		return a;
	}

	internal static unsafe std.SymbolNodeAllocator* SymbolNodeAllocatorConstruct(std.SymbolNodeAllocator* a, ValueSlot* b)
	{
		return a;
	}

	internal static unsafe void DestroyNodeValue(std.SymbolTreeValue._Node* _Ptr)
	{
		std.SymbolEntry* ptr = (std.SymbolEntry*)((nint)_Ptr + 12);
		NativeStringDestroy((NativeString*)ptr);
	}

	internal static unsafe void ConstructNodePointer(std.SymbolTreeValue._Node** _Ptr, std.SymbolTreeValue._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Destroys the node's string. When bit 0 of b is set it also frees the node, so b = 1 destroys
	/// and frees while b = 0 only destroys. It returns the node address either way.
	/// </summary>
	internal static unsafe void* NodeDeletingDestroy(std.SymbolTreeValue._Node* a, uint b)
	{
		std.SymbolEntry* ptr = (std.SymbolEntry*)((nint)a + 12);
		NativeStringDestroy((NativeString*)ptr);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe void NodeDestroy(std.SymbolTreeValue._Node* a)
	{
		std.SymbolEntry* ptr = (std.SymbolEntry*)((nint)a + 12);
		NativeStringDestroy((NativeString*)ptr);
	}

	internal static unsafe void SymbolEntryDestroy(std.SymbolEntry* a)
	{
		NativeStringDestroy((NativeString*)a);
	}

	/// <summary>
	/// Placement form: returns _Where without allocating and ignores size.
	/// </summary>
	internal static unsafe void* @new(uint size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Swaps the two bytes through a temporary, so passing the same address twice leaves it
	/// unchanged.
	/// </summary>
	internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
	{
		sbyte b = *_Left;
		*_Left = *_Right;
		*_Right = b;
	}

	/// <summary>
	/// Same as RuntimeErrorWhat: the message string sits 12 bytes into the logic_error.
	/// </summary>
	internal static unsafe sbyte* LogicErrorWhat(std.logic_error* a)
	{
		return NarrowStringChars((std.NarrowString*)((nint)a + 12));
	}

	/// <summary>
	/// Starts the iterator base with a null first slot.
	/// </summary>
	internal static unsafe std._Iterator_base* IteratorBaseConstruct(std._Iterator_base* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// The exception's only stored field is the HRESULT, at offset 0.
	/// </summary>
	internal static unsafe ATL.CAtlException* AtlExceptionConstruct(ATL.CAtlException* a, int hr)
	{
		*(int*)a = hr;
		return a;
	}

	/// <summary>
	/// Always reports 0 after deleting the critical section.
	/// </summary>
	internal static unsafe int CriticalSectionTerm(ATL.CComCriticalSection* a)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
		return 0;
	}

	/// <summary>
	/// Makes a deep copy of the source string into a. A null source gives a null copy; otherwise a
	/// new string of the same byte length is allocated.
	/// </summary>
	internal unsafe static ATL.CComBSTR* ComBstrCopy(ATL.CComBSTR* a, ATL.CComBSTR* src)
	{
		char* ptr;
		uint num = (uint)(*(int*)src);
		if (num == 0u)
		{
			ptr = null;
		}
		else
		{
			ptr = SysAllocStringByteLen((sbyte*)num, SysStringByteLen((char*)num));
		}
		*(int*)a = (int)ptr;
		// Throws only when the source held a string and the allocation failed, using the same code
		// ThrowOutOfMemory passes.
		if (*(int*)src != 0 && ptr == null)
		{
			AtlThrow(-2147024882);
		}
		return a;
	}

	/// <summary>
	/// Returns a fresh copy the caller owns, or null for an empty source. A failed allocation also
	/// returns null and throws nothing.
	/// </summary>
	internal unsafe static char* ComBstrCopyValue(ATL.CComBSTR* a)
	{
		uint num = (uint)(*(int*)a);
		if (num == 0u)
		{
			return null;
		}
		return SysAllocStringByteLen((sbyte*)num, SysStringByteLen((char*)num));
	}

	/// <summary>
	/// Empty here means a null string pointer only; an allocated string of length 0 does not count
	/// as empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ComBstrIsEmpty(ATL.CComBSTR* a)
	{
		return *(int*)a == 0;
	}

	/// <summary>
	/// Marks the destination's type field (the short at offset 0) as 0 before copying. On a
	/// negative result it sets the type field to 10, stores the failure code at offset 8 and throws
	/// it.
	/// </summary>
	internal unsafe static ATL.CComVariant* ComVariantCopy(ATL.CComVariant* a, ATL.CComVariant* varSrc)
	{
		*(short*)a = 0;
		int num = VariantCopy((tagVARIANT*)a, (tagVARIANT*)varSrc);
		if (num < 0)
		{
			*(short*)a = 10;
			*(int*)((nint)a + 8) = num;
			AtlThrow(num);
		}
		return a;
	}

	/// <summary>
	/// Returns the VariantCopy result directly without checking it.
	/// </summary>
	internal unsafe static int ComVariantInternalCopy(ATL.CComVariant* a, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)a, pSrc);
	}

	/// <summary>
	/// Same failure handling as ComVariantCopy, but it leaves the type field as it was before a
	/// successful copy.
	/// </summary>
	internal unsafe static void ComVariantInternalCopyChecked(ATL.CComVariant* a, tagVARIANT* pSrc)
	{
		int num = VariantCopy((tagVARIANT*)a, pSrc);
		if (num < 0)
		{
			*(short*)a = 10;
			*(int*)((nint)a + 8) = num;
			AtlThrow(num);
		}
	}

	/// <summary>
	/// Moves ownership: a takes the handle and h's slot is zeroed, so only a will close it.
	/// </summary>
	internal unsafe static ATL.CHandle* HandleCopy(ATL.CHandle* a, ATL.CHandle* h)
	{
		void* ptr = (void*)(*(int*)h);
		*(int*)h = 0;
		*(int*)a = (int)ptr;
		return a;
	}

	/// <summary>
	/// Stores h over the current value without closing the handle that was there.
	/// </summary>
	internal unsafe static void HandleAttach(ATL.CHandle* a, void* h)
	{
		*(int*)a = (int)h;
	}

	/// <summary>
	/// Returns the handle and zeroes the slot, so the caller now owns the handle.
	/// </summary>
	internal unsafe static void* HandleDetach(ATL.CHandle* a)
	{
		int num = *(int*)a;
		*(int*)a = 0;
		return (void*)num;
	}

	internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseFactoriesConstruct(ATL.CAtlReleaseManagedClassFactories* a)
	{
		return a;
	}

	/// <summary>
	/// Registers ReleaseFactoriesAtExit on the process exit list through _atexit_m.
	/// </summary>
	internal static void RegisterReleaseFactories()
	{
		_atexit_m((delegate*<void>)(&ReleaseFactoriesAtExit));
	}

	/// <summary>
	/// Moves the key from key to a and leaves the source empty, like HandleCopy.
	/// </summary>
	internal static unsafe ATL.CRegKey* RegKeyCopy(ATL.CRegKey* a, ATL.CRegKey* key)
	{
		HKEY__* hKEY__ = (HKEY__*)(*(int*)key);
		*(int*)key = 0;
		*(int*)a = (int)hKEY__;
		return a;
	}

	/// <summary>
	/// Returns the key and zeroes the slot, so the caller becomes responsible for closing it.
	/// </summary>
	internal unsafe static HKEY__* RegKeyDetach(ATL.CRegKey* a)
	{
		int num = *(int*)a;
		*(int*)a = 0;
		return (HKEY__*)num;
	}

	internal unsafe static void RegKeyAttach(ATL.CRegKey* a, HKEY__* hKey)
	{
		*(int*)a = (int)hKey;
	}

	/// <summary>
	/// String header layout: reference count at offset 12 and characters from offset 16, directly
	/// after the 16-byte header.
	/// </summary>
	internal unsafe static void* StringDataGetBuffer(ATL.CStringData* a)
	{
		return (void*)((nint)a + 16);
	}

	/// <summary>
	/// Adds one to the count at offset 12 with an interlocked increment.
	/// </summary>
	internal unsafe static void StringDataAddRef(ATL.CStringData* a)
	{
		InterlockedIncrement((int*)((nint)a + 12));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringDataIsLocked(ATL.CStringData* a)
	{
		// A negative reference count marks the buffer as locked.
		return *(int*)((nint)a + 12) < 0;
	}

	internal unsafe static ATL.CFileTimeSpan* FileTimeSpanCopy(ATL.CFileTimeSpan* a, ATL.CFileTimeSpan* span)
	{
		*(long*)a = (*(long*)span);
		return a;
	}

	/// <summary>
	/// The string object holds a pointer to its characters, and the header is 16 bytes before them.
	/// The header is cloned and a then points 16 bytes past the clone. For characters at 0x1010,
	/// the header at 0x1000 is cloned.
	/// </summary>
	internal unsafe static ATL.AtlStringTraits* AtlStringCopy(ATL.AtlStringTraits* a, ATL.AtlStringTraits* strSrc)
	{
		ATL.CStringData* ptr = StringDataClone((ATL.CStringData*)(*(int*)strSrc - 16));
		*(int*)a = (int)((nint)ptr + 16);
		return a;
	}

	/// <summary>
	/// Same header-then-characters arithmetic as AtlStringCopy.
	/// </summary>
	internal unsafe static ATL.MfcStringTraits* MfcStringCopy(ATL.MfcStringTraits* a, ATL.MfcStringTraits* strSrc)
	{
		ATL.CStringData* ptr = (ATL.CStringData*)(*(int*)strSrc - 16);
		*(int*)a = (int)((nint)StringDataClone(ptr) + 16);
		return a;
	}

	/// <summary>
	/// Points a at the characters of pData, 16 bytes past the header, without changing the count.
	/// </summary>
	internal unsafe static void MfcStringAttach(ATL.MfcStringTraits* a, ATL.CStringData* pData)
	{
		*(int*)a = (int)((nint)pData + 16);
	}

	/// <summary>
	/// Steps back 16 bytes from the character pointer to reach the header.
	/// </summary>
	internal unsafe static ATL.CStringData* MfcStringGetData(ATL.MfcStringTraits* a)
	{
		return (ATL.CStringData*)(*(int*)a - 16);
	}

	/// <summary>
	/// Sizes are in UTF-16 characters and are doubled into bytes for memcpy_s. For example,
	/// nDestLen 10 and nChars 4 copy 8 bytes into a 20-byte destination.
	/// </summary>
	internal unsafe static void CopyChars(char* pchDest, uint nDestLen, char* pchSrc, int nChars)
	{
		memcpy_s(pchDest, nDestLen << 1, pchSrc, (uint)(nChars << 1));
	}

	internal static void ThrowOutOfMemory()
	{
		AtlThrow(-2147024882);
	}

	/// <summary>
	/// Takes a head node from LineDefListBuyHead and stores it at offset 4, with the element count
	/// at offset 8 set to 0.
	/// </summary>
	internal static unsafe std.LineDefList* LineDefListConstruct(std.LineDefList* a)
	{
		*(int*)((nint)a + 4) = (int)LineDefListBuyHead(a);
		*(int*)((nint)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// All teardown goes through LineDefListTidy.
	/// </summary>
	internal static unsafe void LineDefListDestroy(std.LineDefList* a)
	{
		LineDefListTidy(a);
	}

	/// <summary>
	/// End iterator: owner is the list and the node is the head at offset 4, the same layout the
	/// symbol map uses.
	/// </summary>
	internal static unsafe std.LineDefList.iterator* LineDefListEnd(std.LineDefList* a, std.LineDefList.iterator* b)
	{
		*(int*)((nint)b + 4) = *(int*)((nint)a + 4);
		*(int*)b = (int)a;
		return b;
	}

	/// <summary>
	/// Returns the count kept at offset 8; nothing is walked.
	/// </summary>
	internal static unsafe uint LineDefListSize(std.LineDefList* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	/// <summary>
	/// Checks that both iterators share one non-null list, calling _invalid_parameter_noinfo
	/// otherwise, then compares the node slots.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LineDefConstIteratorEquals(std.LineDefList.const_iterator* a, std.LineDefList.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)a);
		if (num == 0u || (int)num != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LineDefConstIteratorNotEquals(std.LineDefList.const_iterator* a, std.LineDefList.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)a);
		if (num == 0u || (int)num != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)a + 4) != *(int*)((nint)_Right + 4);
	}

	internal static unsafe DirectPositionPtr* DirectPositionPtrConstruct(DirectPositionPtr* a, GisIDirectPosition* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void DirectPositionPtrDestroy(DirectPositionPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// List node layout: next at offset 0, previous at 4 and the stored CLineDef pointer at 8.
	/// </summary>
	internal static unsafe std.LineDefListBase._Node** LineDefNodeNext(std.LineDefListBase._Node* _Pnode)
	{
		return (std.LineDefListBase._Node**)_Pnode;
	}

	internal static unsafe std.LineDefListBase._Node** LineDefNodePrevious(std.LineDefListBase._Node* _Pnode)
	{
		return (std.LineDefListBase._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe std.LineDefListNodes* LineDefNodesConstruct(std.LineDefListNodes* a, ChunkSlot* _Al)
	{
		return a;
	}

	internal static unsafe ChunkSlot* ChunkSlotConstruct(ChunkSlot* a)
	{
		return a;
	}

	internal static unsafe ChunkSlot* ChunkSlotConstruct(ChunkSlot* a, ChunkSlot* b)
	{
		return a;
	}

	/// <summary>
	/// Frees one node; count is not used.
	/// </summary>
	internal static unsafe void LineDefNodeDeallocate(std.LineDefNodeAllocator* a, std.LineDefListBase._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Has no body; element destruction is a no-op for these pointer values.
	/// </summary>
	internal static unsafe void LineDefNodeDestroy(std.LineDefNodeAllocator* a, std.LineDefListBase._Node* _Ptr)
	{
	}

	/// <summary>
	/// Records the node and then the owning list, calling _invalid_parameter_noinfo for a null
	/// list.
	/// </summary>
	internal static unsafe std.LineDefList.iterator* LineDefIteratorConstruct(std.LineDefList.iterator* a, std.LineDefListBase._Node* _Pnode, std.LineDefList* _Plist)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)a = (int)_Plist;
		return a;
	}

	internal static unsafe Autodesk.Spatial.Studio.Fdo.CLineDef** LineDefNodeValue(std.LineDefListBase._Node* _Pnode)
	{
		return (Autodesk.Spatial.Studio.Fdo.CLineDef**)((nint)_Pnode + 8);
	}

	internal static unsafe std.LineDefListPointers* LineDefPointersConstruct(std.LineDefListPointers* a, ChunkSlot* _Al)
	{
		return a;
	}

	internal unsafe static void LineDefPointerConstruct(std.LineDefPointerAllocator* a, std.LineDefListBase._Node** _Ptr, std.LineDefListBase._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void LineDefPointerDestroy(std.LineDefPointerAllocator* a, std.LineDefListBase._Node** _Ptr)
	{
	}

	internal unsafe static std.LineDefList.const_iterator* LineDefConstIteratorConstruct(std.LineDefList.const_iterator* a, std.LineDefListBase._Node* _Pnode, std.LineDefList* _Plist)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)a = (int)_Plist;
		return a;
	}

	internal static unsafe std.LineDefListBase._Node* LineDefConstIteratorNode(std.LineDefList.const_iterator* a)
	{
		return (std.LineDefListBase._Node*)(*(int*)((nint)a + 4));
	}

	internal static unsafe std.LineDefCursor* LineDefCursorConstruct(std.LineDefCursor* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Returns the same fixed cap StringArrayConstruct uses: the largest element count whose size
	/// at 4 bytes each still fits in a uint.
	/// </summary>
	internal static unsafe uint LineDefListMaxSize(std.LineDefList* a)
	{
		return 1073741823u;
	}

	internal static unsafe std.LineDefListBase* LineDefListBaseConstruct(std.LineDefListBase* a, ChunkSlot* _Al)
	{
		return a;
	}

	/// <summary>
	/// Copies one CLineDef pointer into the slot at _Ptr and skips a null destination.
	/// </summary>
	internal unsafe static void ChunkSlotConstructValue(ChunkSlot* a, Autodesk.Spatial.Studio.Fdo.CLineDef** _Ptr, Autodesk.Spatial.Studio.Fdo.CLineDef** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe uint ChunkSlotMaxSize(ChunkSlot* a)
	{
		return 1073741823u;
	}

	internal static unsafe void DestroyLineDefNode(std.LineDefListBase._Node* _Ptr)
	{
	}

	internal static unsafe std.LineDefPointerAllocator* LineDefPointerAllocatorConstruct(std.LineDefPointerAllocator* a, ChunkSlot* b)
	{
		return a;
	}

	internal unsafe static void ConstructLineDefPointer(std.LineDefListBase._Node** _Ptr, std.LineDefListBase._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void DestroyLineDefPointer(std.LineDefListBase._Node** _Ptr)
	{
	}

	internal static unsafe std.LineDefNodeAllocator* LineDefNodeAllocatorConstruct(std.LineDefNodeAllocator* a, ChunkSlot* b)
	{
		return a;
	}

	internal unsafe static void ConstructLineDef(Autodesk.Spatial.Studio.Fdo.CLineDef** _Ptr, Autodesk.Spatial.Studio.Fdo.CLineDef** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe ContextFlagsPtr* ContextFlagsPtrConstruct(ContextFlagsPtr* a, FdoXmlSpatialContextFlags* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe FdoXmlSpatialContextFlags* ContextFlagsPtrGet(ContextFlagsPtr* a)
	{
		return (FdoXmlSpatialContextFlags*)(*(int*)a);
	}

	internal static unsafe ContextReaderPtr* ContextReaderPtrConstruct(ContextReaderPtr* a, FdoXmlSpatialContextReader* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void ContextReaderPtrDestroy(ContextReaderPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe GeometryPtr* GeometryPtrConstruct(GeometryPtr* a, GisIGeometry* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void GeometryPtrDestroy(GeometryPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe GisIGeometry* GeometryPtrGet(GeometryPtr* a)
	{
		return (GisIGeometry*)(*(int*)a);
	}

	internal static unsafe EnvelopePtr* EnvelopePtrConstruct(EnvelopePtr* a, GisIEnvelope* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal static unsafe void EnvelopePtrDestroy(EnvelopePtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe GisIEnvelope* EnvelopePtrGet(EnvelopePtr* a)
	{
		return (GisIEnvelope*)(*(int*)a);
	}

	internal unsafe static ContextWriterPtr* ContextWriterPtrConstruct(ContextWriterPtr* a, FdoXmlSpatialContextWriter* lp)
	{
		*(int*)a = (int)lp;
		return a;
	}

	internal unsafe static void ContextWriterPtrDestroy(ContextWriterPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal unsafe static void ContextFlagsPtrDestroy(ContextFlagsPtr* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Shares the source pointer and calls AddRef when it is non-zero, so each copy releases its
	/// own reference.
	/// </summary>
	internal static unsafe GisStringsP* StringsPCopy(GisStringsP* a, GisStringsP* src)
	{
		int num = (*(int*)src);
		*(int*)a = num;
		if (num != 0)
		{
			AddRef((GisIDisposable*)num);
		}
		return a;
	}

	internal static unsafe StringCollectionPtr* StringCollectionPtrConstruct(StringCollectionPtr* a, StringCollectionPtr* lp)
	{
		int num = (*(int*)lp);
		*(int*)a = num;
		if (num != 0)
		{
			AddRef((GisIDisposable*)num);
		}
		return a;
	}

	internal static unsafe CountedRef* CountedRefCopy(CountedRef* a, CountedRef* lp)
	{
		int num = (*(int*)lp);
		*(int*)a = num;
		if (num != 0)
		{
			AddRef((GisIDisposable*)num);
		}
		return a;
	}

	internal static unsafe void CountedRefDestroy(CountedRef* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	internal static unsafe SharedRef* SharedRefCopy(SharedRef* a, SharedRef* lp)
	{
		int num = (*(int*)lp);
		*(int*)a = num;
		if (num != 0)
		{
			AddRef((GisIDisposable*)num);
		}
		return a;
	}

	internal static unsafe void SharedRefDestroy(SharedRef* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			Release((GisIDisposable*)num);
		}
	}

	/// <summary>
	/// Copies no bytes from b and returns a.
	/// </summary>
	internal static unsafe TagSlot* TagSlotCopy(TagSlot* a, TagSlot* b)
	{
		return a;
	}

	internal static unsafe ListNode* ListNodeCopy(ListNode* a, ListNode* b)
	{
		return a;
	}

	internal static unsafe QueueSlot* QueueSlotCopy(QueueSlot* a, QueueSlot* b)
	{
		return a;
	}

	internal static unsafe MapSlot* MapSlotCopy(MapSlot* a, MapSlot* b)
	{
		return a;
	}

	internal static unsafe SetNode* SetNodeCopy(SetNode* a, SetNode* b)
	{
		return a;
	}

	internal static unsafe StreamSlot* StreamSlotCopy(StreamSlot* a, StreamSlot* b)
	{
		return a;
	}

	internal static unsafe TextSlot* TextSlotCopy(TextSlot* a, TextSlot* b)
	{
		return a;
	}

	internal static unsafe ByteSlot* ByteSlotCopy(ByteSlot* a, ByteSlot* b)
	{
		return a;
	}

	internal static unsafe BufferSlot* BufferSlotCopy(BufferSlot* a, BufferSlot* b)
	{
		return a;
	}

	internal static unsafe FlagSlot* FlagSlotCopy(FlagSlot* a, FlagSlot* b)
	{
		return a;
	}

	internal static unsafe CounterSlot* CounterSlotCopy(CounterSlot* a, CounterSlot* b)
	{
		return a;
	}

	internal static void InitializeExitHandler()
	{
		ExitHandler = (void*)ExitHandlerTarget;
	}

	internal static void InitializeStartHandler()
	{
		StartHandler = (void*)StartHandlerTarget;
	}

	/// <summary>
	/// Lays out six doubles: dminx and dminy at 0 and 8, a zero at 16, dmaxx and dmaxy at 24 and
	/// 32, and a zero at 40.
	/// </summary>
	internal static unsafe RS_Bounds* BoundsConstruct(RS_Bounds* a, double dminx, double dminy, double dmaxx, double dmaxy)
	{
		*(double*)a = dminx;
		*(double*)((nint)a + 8) = dminy;
		*(double*)((nint)a + 16) = 0.0;
		*(double*)((nint)a + 24) = dmaxx;
		*(double*)((nint)a + 32) = dmaxy;
		*(double*)((nint)a + 40) = 0.0;
		return a;
	}

	/// <summary>
	/// Red, green and blue start at 0 and alpha at 255.
	/// </summary>
	internal static unsafe RS_Color* RsColorConstruct(RS_Color* a)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = 0;
		*(int*)((nint)a + 8) = 0;
		*(int*)((nint)a + 12) = 255;
		return a;
	}

	/// <summary>
	/// Four ints in order red, green, blue, alpha at offsets 0, 4, 8 and 12; the values are stored
	/// without range checks.
	/// </summary>
	internal static unsafe RS_Color* RsColorConstruct(RS_Color* h, int r, int g, int b, int a)
	{
		*(int*)h = r;
		*(int*)((nint)h + 4) = g;
		*(int*)((nint)h + 8) = b;
		*(int*)((nint)h + 12) = a;
		return h;
	}

	internal static unsafe int* ColorRed(RS_Color* a)
	{
		return (int*)a;
	}

	internal static unsafe int* ColorGreen(RS_Color* a)
	{
		return (int*)((nint)a + 4);
	}

	internal static unsafe int* ColorBlue(RS_Color* a)
	{
		return (int*)((nint)a + 8);
	}

	internal static unsafe int* ColorAlpha(RS_Color* a)
	{
		return (int*)((nint)a + 12);
	}

	/// <summary>
	/// Fill style layout: foreground color at offset 56, background color at 72 and pattern string
	/// at 88.
	/// </summary>
	internal static unsafe RS_Color* FillStyleColor(RS_FillStyle* a)
	{
		return (RS_Color*)((nint)a + 56);
	}

	internal static unsafe RS_Color* FillStyleBackground(RS_FillStyle* a)
	{
		return (RS_Color*)((nint)a + 72);
	}

	internal static unsafe NativeString* FillStylePattern(RS_FillStyle* a)
	{
		return (NativeString*)((nint)a + 88);
	}

	/// <summary>
	/// Destroys only the string at offset 24; the other fields need no teardown here.
	/// </summary>
	internal static unsafe void LineStrokeDestroy(RS_LineStroke* a)
	{
		NativeStringDestroy((NativeString*)((nint)a + 24));
	}

	/// <summary>
	/// Font layout: height as a double at 0, name string at 8, style int at 36 and units int at 40.
	/// </summary>
	internal static unsafe double* FontDefHeight(RS_FontDef* a)
	{
		return (double*)a;
	}

	internal static unsafe NativeString* FontDefName(RS_FontDef* a)
	{
		return (NativeString*)((nint)a + 8);
	}

	internal static unsafe int* FontDefStyle(RS_FontDef* a)
	{
		return (int*)((nint)a + 36);
	}

	internal static unsafe int* FontDefUnits(RS_FontDef* a)
	{
		return (int*)((nint)a + 40);
	}

	/// <summary>
	/// Text layout: horizontal alignment at 0, vertical at 4, background style at 8, text color at
	/// 12, frame color at 28, font at 48 and rotation at 96.
	/// </summary>
	internal static unsafe int* TextDefHAlign(RS_TextDef* a)
	{
		return (int*)a;
	}

	internal static unsafe int* TextDefVAlign(RS_TextDef* a)
	{
		return (int*)((nint)a + 4);
	}

	internal static unsafe int* TextDefBackgroundStyle(RS_TextDef* a)
	{
		return (int*)((nint)a + 8);
	}

	internal static unsafe RS_Color* TextDefTextColor(RS_TextDef* a)
	{
		return (RS_Color*)((nint)a + 12);
	}

	internal static unsafe RS_Color* TextDefFrameColor(RS_TextDef* a)
	{
		return (RS_Color*)((nint)a + 28);
	}

	internal static unsafe RS_FontDef* TextDefFont(RS_TextDef* a)
	{
		return (RS_FontDef*)((nint)a + 48);
	}

	internal static unsafe double* TextDefRotation(RS_TextDef* a)
	{
		return (double*)((nint)a + 96);
	}

	internal static unsafe void FontDefDestroy(RS_FontDef* a)
	{
		NativeStringDestroy((NativeString*)((nint)a + 8));
	}

	/// <summary>
	/// Copies the two leading ints, then copy-constructs the string at offset 8 through the native
	/// constructor rather than copying its bytes.
	/// </summary>
	internal unsafe static RS_UIGraphic* UiGraphicCopy(RS_UIGraphic* a, RS_UIGraphic* b)
	{
		*(int*)a = *(int*)b;
		*(int*)((nint)a + 4) = *(int*)((nint)b + 4);
		NativeStringConstruct((NativeString*)((nint)a + 8), (NativeString*)((nint)b + 8));
		return a;
	}

	/// <summary>
	/// The only owned resource is the font name, at 48 + 8 = 56 bytes into the text definition.
	/// </summary>
	internal static unsafe void TextDefDestroy(RS_TextDef* a)
	{
		RS_FontDef* intPtr = (RS_FontDef*)((nint)a + 48);
		NativeStringDestroy((NativeString*)((nint)intPtr + 8));
	}

	/// <summary>
	/// Copies three doubles field by field.
	/// </summary>
	internal unsafe static Vector3D* Vector3DCopy(Vector3D* a, Vector3D* vec)
	{
		*(double*)a = *(double*)vec;
		*(double*)((nint)a + 8) = *(double*)((nint)vec + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)vec + 16);
		return a;
	}

	internal unsafe static Point3D* Point3DCopy(Point3D* a, Point3D* pt)
	{
		*(double*)a = *(double*)pt;
		*(double*)((nint)a + 8) = *(double*)((nint)pt + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)pt + 16);
		return a;
	}

	internal unsafe static Matrix3D* Matrix3DCopy(Matrix3D* a, Matrix3D* matrix)
	{
		Matrix3DSet(a, matrix);
		return a;
	}

	/// <summary>
	/// Copies 16 doubles, 128 bytes in all, in storage order.
	/// </summary>
	internal static unsafe void Matrix3DSet(Matrix3D* a, Matrix3D* matrix)
	{
		*(double*)a = *(double*)matrix;
		*(double*)((nint)a + 8) = *(double*)((nint)matrix + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)matrix + 16);
		*(double*)((nint)a + 24) = *(double*)((nint)matrix + 24);
		*(double*)((nint)a + 32) = *(double*)((nint)matrix + 32);
		*(double*)((nint)a + 40) = *(double*)((nint)matrix + 40);
		*(double*)((nint)a + 48) = *(double*)((nint)matrix + 48);
		*(double*)((nint)a + 56) = *(double*)((nint)matrix + 56);
		*(double*)((nint)a + 64) = *(double*)((nint)matrix + 64);
		*(double*)((nint)a + 72) = *(double*)((nint)matrix + 72);
		*(double*)((nint)a + 80) = *(double*)((nint)matrix + 80);
		*(double*)((nint)a + 88) = *(double*)((nint)matrix + 88);
		*(double*)((nint)a + 96) = *(double*)((nint)matrix + 96);
		*(double*)((nint)a + 104) = *(double*)((nint)matrix + 104);
		*(double*)((nint)a + 112) = *(double*)((nint)matrix + 112);
		*(double*)((nint)a + 120) = *(double*)((nint)matrix + 120);
	}

	internal unsafe static Vector2D* Vector2DCopy(Vector2D* a, Vector2D* vec)
	{
		*(double*)a = *(double*)vec;
		*(double*)((nint)a + 8) = *(double*)((nint)vec + 8);
		return a;
	}

	internal unsafe static Point2D* Point2DCopy(Point2D* a, Point2D* pt)
	{
		*(double*)a = *(double*)pt;
		*(double*)((nint)a + 8) = *(double*)((nint)pt + 8);
		return a;
	}

	/// <summary>
	/// Hands the string pointer's address to acutDelBuffer as a generic buffer pointer.
	/// </summary>
	internal static unsafe void acutDelString(char** pString)
	{
		acutDelBuffer((void**)pString);
	}

	/// <summary>
	/// Destroys the string at offset 24 and frees the object only when bit 0 of b is set.
	/// </summary>
	internal static unsafe void* LineStrokeDeletingDestroy(RS_LineStroke* a, uint b)
	{
		NativeStringDestroy((NativeString*)((nint)a + 24));
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	/// <summary>
	/// Same flag rule: b = 1 destroys and frees, b = 0 only destroys.
	/// </summary>
	internal static unsafe void* NativeStringDeletingDestroy(NativeString* a, uint b)
	{
		NativeStringDestroy(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	/// <summary>
	/// Destroys the font name at offset 56 and frees the object only when bit 0 of b is set.
	/// </summary>
	internal static unsafe void* TextDefDeletingDestroy(RS_TextDef* a, uint b)
	{
		RS_FontDef* intPtr = (RS_FontDef*)((nint)a + 48);
		NativeStringDestroy((NativeString*)((nint)intPtr + 8));
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	/// <summary>
	/// Copies no bytes from b and returns a.
	/// </summary>
	internal unsafe static NativeBlock* NativeBlockCopy(NativeBlock* a, NativeBlock* b)
	{
		return a;
	}

	/// <summary>
	/// Array header layout: data pointer at 0, capacity at 4, used length at 8 and grow step at 12.
	/// The buffer is allocated up front only for a positive capacity; otherwise the data pointer
	/// stays null.
	/// </summary>
	internal static unsafe StringArray* StringArrayConstruct(StringArray* a, int initPhysicalLength, int initGrowLength)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = initPhysicalLength;
		*(int*)((nint)a + 8) = 0;
		*(int*)((nint)a + 12) = initGrowLength;
		if (initPhysicalLength > 0)
		{
			uint size;
			// Capacities up to 1073741823 become 4-byte-per-entry sizes, so 10 gives 40 bytes.
			// Anything larger asks for uint.MaxValue, whose allocation is expected to fail.
			if ((uint)initPhysicalLength <= 1073741823u)
			{
				size = (uint)(initPhysicalLength << 2);
			}
			else
			{
				size = uint.MaxValue;
			}
			void* ptr = AllocateMemory(size);
			*(int*)a = (int)ptr;
			// On failed allocation, capacity drops to 0 so the header matches its null buffer.
			if (ptr == null)
			{
				*(int*)((nint)a + 4) = 0;
			}
		}
		return a;
	}

	/// <summary>
	/// Frees only the pointer buffer, not the strings it points to.
	/// </summary>
	internal static unsafe void StringArrayDestroy(StringArray* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			FreeMemory((void*)num);
		}
	}

	/// <summary>
	/// The address is base + index * 4 with no check, so index must lie inside the allocated
	/// capacity.
	/// </summary>
	internal static unsafe char** StringArrayAt(StringArray* a, int index)
	{
		return (char**)(index * 4 + (*(int*)a));
	}

	/// <summary>
	/// Returns the used length at offset 8, which is distinct from the capacity at offset 4.
	/// </summary>
	internal static unsafe int StringArrayLength(StringArray* a)
	{
		return *(int*)((nint)a + 8);
	}

	/// <summary>
	/// A reason of uint.MaxValue (-1) means no DllMain call is in progress; any other value means
	/// one is.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInDllMain()
	{
		int result;
		if (__native_dllmain_reason == unchecked((uint)(-1)))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessAttach()
	{
		return __native_dllmain_reason == 1u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessDetach()
	{
		return __native_dllmain_reason == 0u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInVcclrit()
	{
		int result;
		if (__native_vcclrit_reason == unchecked((uint)(-1)))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// True when no DllMain call is in progress, or when the vcclrit reason is set. Otherwise it is
	/// true only for a reason other than 1 or 0; for example, reason 1 with vcclrit unset gives
	/// false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode()
	{
		int result;
		if (__native_dllmain_reason == unchecked((uint)(-1)))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		if ((byte)result == 0)
		{
			return true;
		}
		int result2;
		if (__native_vcclrit_reason == unchecked((uint)(-1)))
		{
			result2 = 0;
		}
		else
		{
			result2 = 1;
		}
		if ((byte)result2 != 0)
		{
			return true;
		}
		int result3;
		if (!(__native_dllmain_reason == 1u) && __native_dllmain_reason != 0u)
		{
			result3 = 1;
		}
		else
		{
			result3 = 0;
		}
		return (byte)result3 != 0;
	}

	/// <summary>
	/// Keeps a constant alive and returns 0; the cookie is not used.
	/// </summary>
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Pending when initialization is needed but vtables are not ready, or when uninitialization is
	/// needed while native init has not run and native startup is still uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInitializationPending()
	{
		int result;
		if (NeedsInitialization() && !InitializedVtables || (NeedsUninitialization() && !InitializedNative && __native_startup_state == __enative_startup_state.uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsPerAppDomainInitialized()
	{
		return IsInitialized;
	}

	/// <summary>
	/// The Reset helpers below each put one static back to its starting value: 0, false or
	/// NotStarted.
	/// </summary>
	internal static void ResetAppExitRegistered()
	{
		AppExitRegistered = 0;
	}

	internal static void ResetShutdownGuard()
	{
		ShutdownGuard = 0;
	}

	internal static void ResetIsInitialized()
	{
		IsInitialized = false;
	}

	internal static void ResetUnloadState()
	{
		UnloadState = CrtSupport.Progress.State.NotStarted;
	}

	internal static void ResetExitState()
	{
		ExitState = CrtSupport.Progress.State.NotStarted;
	}

	internal static void ResetRegisterState()
	{
		RegisterState = CrtSupport.Progress.State.NotStarted;
	}

	internal static void ResetLoadState()
	{
		LoadState = CrtSupport.Progress.State.NotStarted;
	}

	/// <summary>
	/// The message is set before DefaultDomainInitialize runs, so if that call throws,
	/// LanguageSupportInitialize reports this text.
	/// </summary>
	internal unsafe static void LanguageSupportInitializeDefaultDomain(CrtSupport.LanguageSupport* a)
	{
		StringRootAssign((StringRoot*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		DefaultDomainInitialize();
	}

	/// <summary>
	/// Sets the message for this stage, then registers OnDomainUnload for unload.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void LanguageSupportInitializeUninitializer(CrtSupport.LanguageSupport* a)
	{
		StringRootAssign((StringRoot*)a, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(OnDomainUnload);
	}

	internal static void CallAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback, then marks vtables uninitialized. The native runtime is torn down
	/// only if it was started, and native init is marked off whatever happened. Always returns 0.
	/// </summary>
	internal unsafe static int DefaultDomainExit(void* cookie)
	{
		_exit_callback();
		InitializedVtables = false;
		if (NativeCrtInitialized)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.uninitialized;
			NativeCrtInitialized = false;
		}
		InitializedNative = false;
		return 0;
	}

	/// <summary>
	/// Prepared ahead and marked not to corrupt state, so it can run during unload. Exchange lets
	/// only the first caller through, and that caller runs the app-exit callback before the last
	/// active module uninitializes.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		if (AppExitRegistered != 0 && Interlocked.Exchange(ref ShutdownGuard, 1) == 0)
		{
			// The decrement happens before the callback, so the module that drops the count to 0
			// is the one that calls ModuleUninitialize.
			bool flag = Interlocked.Decrement(ref ActiveModuleCount) == 0;
			_app_exit_callback();
			if (flag)
			{
				ModuleUninitialize();
			}
		}
	}

	/// <summary>
	/// Undoes the ActiveModuleCount increment after a failed load. Any error during cleanup is
	/// reported together with the original load failure through ThrowNestedException.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void LanguageSupportCleanup(CrtSupport.LanguageSupport* a, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref ActiveModuleCount) == 0;
			CallAppExitCallback();
			if (flag)
			{
				ModuleUninitialize();
			}
		}
		catch (Exception innerException2)
		{
			ThrowNestedException(innerException, innerException2);
		}
		catch
		{
			ThrowNestedException(innerException, null);
		}
	}

	/// <summary>
	/// Sets a default failure message, counts the module in, and runs
	/// LanguageSupportInitializeCore. Stages inside may replace the message, and a failure raises
	/// ThrowModuleLoadException with whatever message is current.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void LanguageSupportInitialize(CrtSupport.LanguageSupport* a)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			StringRootAssign((StringRoot*)a, "The C++ module failed to load.\n");
			// Doing the increment and setting flag inside a finally block keeps them together even
			// if an asynchronous exception arrives, so cleanup only undoes an increment that
			// happened.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref ActiveModuleCount);
				flag = true;
			}
			LanguageSupportInitializeCore(a);
		}
		catch (Exception innerException)
		{
			// Cleanup runs only when the increment happened, which keeps ActiveModuleCount
			// balanced.
			if (flag)
			{
				LanguageSupportCleanup(a, innerException);
			}
			ThrowModuleLoadException(StringRootGet((StringRoot*)a), innerException);
		}
		catch
		{
			if (flag)
			{
				LanguageSupportCleanup(a, null);
			}
			ThrowModuleLoadException(StringRootGet((StringRoot*)a), null);
		}
	}

	/// <summary>
	/// The first slot of the language support object is a StringRoot holding the failure message.
	/// </summary>
	internal unsafe static CrtSupport.LanguageSupport* LanguageSupportConstruct(CrtSupport.LanguageSupport* a)
	{
		StringRootConstruct((StringRoot*)a);
		return a;
	}

	internal static unsafe void LanguageSupportDestroy(CrtSupport.LanguageSupport* a)
	{
		StringRootDestroy((StringRoot*)a);
	}

	/// <summary>
	/// Stores a GCHandle with no target as a 32-bit int; StringRootAssign fills it and
	/// StringRootDestroy frees it.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StringRoot* StringRootConstruct(StringRoot* a)
	{
		*(int*)a = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
		return a;
	}

	/// <summary>
	/// Replaces the string target in place without allocating another handle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StringRoot* StringRootAssign(StringRoot* a, string t)
	{
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return a;
	}

	internal unsafe static string StringRootGet(StringRoot* a)
	{
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Adds AppDomainExitCallback to the per-domain exit list.
	/// </summary>
	internal static unsafe void RegisterAppDomainExit()
	{
		_atexit_m_appdomain((delegate*<void>)(&AppDomainExitCallback));
	}

	/// <summary>
	/// Calls InitializeSupport only when support is not yet available, then reports whether it is
	/// available now.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureInitialization()
	{
		if (!IsInitializationSupported())
		{
			InitializeSupport();
		}
		return IsInitializationSupported();
	}

	/// <summary>
	/// Allocates a 128-byte list of 32 function-pointer slots and sets begin and end to the same
	/// place, meaning empty. Returns 1 on success and 0 when initialization is not supported.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (EnsureInitialization())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			OnExitBegin = (delegate*<void>*)intPtr.ToPointer();
			OnExitEnd = OnExitBegin;
			ExitListSize = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same list setup for the domain-wide exit list, but it returns 1 even when initialization is
	/// unsupported and nothing was allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (EnsureInitialization())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)intPtr.ToPointer();
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Zeroes the slot first, so ExitValueHolderAssign starts from a holder that has no handle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void ExitValueHolderConstruct(ExitValueHolder* a, object value)
	{
		*(int*)a = 0;
		ExitValueHolderAssign(a, value);
	}

	/// <summary>
	/// Returns null for an empty slot; otherwise returns the boxed value held by the GCHandle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType ExitValueHolderGet(ExitValueHolder* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0u)
		{
			IntPtr value = new IntPtr(num);
			return (ValueType)GCHandle.FromIntPtr(value).Target;
		}
		return null;
	}

	/// <summary>
	/// Returns the handle of the module that defines CrtSupport.ThisModule, which ResolveFunction
	/// searches.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(CrtSupport.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer's value as a metadata method token in this module, resolves it to a
	/// runtime method handle, and returns that method's native entry point as a callable pointer.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunction(delegate*<void*> methodToken)
	{
		ModuleHandle handle = GetThisModuleHandle();
		RuntimeMethodHandle method = handle.ResolveMethodHandle((int)methodToken);
		IntPtr pointer = method.GetFunctionPointer();
		return (delegate*<void*>)pointer.ToPointer();
	}
}
