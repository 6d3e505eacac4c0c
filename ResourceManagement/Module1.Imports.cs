/*
 * Binds Module1's native calls. Most go to the module's own native library, the memory routines go
 * to the C runtime, and the rest go to kernel32 and oleaut32. Imports marked ThisCall take the
 * native object as their first argument, the way C++ member functions receive this, while Cdecl
 * and StdCall ones are free functions. Where EntryPoint is given, the C# name is only a label for
 * that export; where it is not, the export must carry the method's own name. Several C# names are
 * overloaded and told apart only by the pointer types they take, and every member is either a
 * constant or an extern method.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
	/// <summary>
	/// The native half of this module, which the imports below call into. It is not shipped with the
	/// managed part; nothing in the repository calls these helpers.
	/// </summary>
	internal const string NativeLibrary = "ResourceManagement.dll";

	/// <summary>
	/// The C runtime that the native half links against.
	/// </summary>
	internal const string CrtLibrary = "msvcrt.dll";

	/// <summary>
	/// SetLastError makes the runtime save the thread's last-error code right after the call, for
	/// Marshal.GetLastWin32Error to read; the same holds for every import below that sets it.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="amj", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowHResult(int p0);

	/// <summary>
	/// Takes no arguments and returns nothing, so its only effects are on native state.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="aoi", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReleaseManagedClassFactoriesCleanup();

	/// <summary>
	/// No EntryPoint: the runtime looks up an export named exactly like the method.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ary();

	/// <summary>
	/// VectorClear has three overloads here, told apart by the vector type, and each binds to its
	/// own export, so the pointer type decides which native function runs.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="avd", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void VectorClear(std.ResourceVector* p0);

	/// <summary>
	/// The key travels as a pointer to a native WString, so a caller must first have one in native
	/// memory; a managed string cannot be passed here.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="avx", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.le._Node* TreeLowerBoundNode(std.ko* p0, std.WString* p1);

	/// <summary>
	/// Cdecl and argument-free, unlike the ThisCall vector members around it, so no vector pointer
	/// is passed.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="awl", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowVectorLengthError();

	/// <summary>
	/// The count is a 32-bit unsigned value, and the result addresses a block of IMapResource
	/// pointers; two more overloads further down take other allocator types.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="awm", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** PointerAllocatorAllocate(std.ResourcePointerAllocator* p0, uint p1);

	/// <summary>
	/// Same shape as TreeLowerBoundNode: the tree as this, the key as a native WString pointer, and
	/// a node pointer back.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="aww", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.le._Node* TreeUpperBoundNode(std.ko* p0, std.WString* p1);

	/// <summary>
	/// Nothing is returned, so any change shows only in the iterator struct that the pointer
	/// addresses; ConstIteratorDec below has the same shape.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="axb", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ConstIteratorInc(std.ko.const_iterator* p0);

	[DllImport(NativeLibrary, EntryPoint="axk", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ConstIteratorDec(std.ko.const_iterator* p0);

	/// <summary>
	/// Cdecl: a free function taking three element pointers and returning one; the MetaData
	/// overload further down has the same shape.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="axp", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** CopyPointerRange(ResourceManagement.IMapResource** p0, ResourceManagement.IMapResource** p1, ResourceManagement.IMapResource** p2);

	/// <summary>
	/// Takes the vector as this plus three element pointers and returns an element pointer; no
	/// count is passed, so the ranges are given by their pointers alone.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="axq", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** VectorUninitializedCopy(std.ResourceVector* p0, ResourceManagement.IMapResource** p1, ResourceManagement.IMapResource** p2, ResourceManagement.IMapResource** p3);

	/// <summary>
	/// The two iterators and the tag are passed by value as structs, so their layout must match the
	/// native ones byte for byte; the distance comes back through the uint pointer, since the
	/// function returns void.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="aye", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void BidirectionalDistance(std.ko.iterator p0, std.ko.iterator p1, uint* p2, std.bidirectional_iterator_tag p3);

	/// <summary>
	/// Argument-free Cdecl export bound by the method's own name, like several others below.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ayt();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bab();

	/// <summary>
	/// Passes p0 as this together with a ResourceManager pointer and returns a ResourceManagerImp
	/// pointer.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="baj", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.ResourceManagerImp* ResourceManagerImpConstruct(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.ResourceManager* p1);

	/// <summary>
	/// The outcome comes back as RMStatus and the enumerator through the double pointer, so the
	/// status should be checked before the enumerator is used.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bar", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpGetEnumerator(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceEnumerator** p1, std.WString* p2);

	/// <summary>
	/// U1 marshals the result as a single byte, matching a C++ bool; without it the runtime would
	/// read a four-byte BOOL and could take stray upper bytes as true.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bbf", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool ResourceManagerImpIsReady(ResourceManagement.ResourceManagerImp* p0);

	/// <summary>
	/// As in the other ResourceManagerImp imports, the implementation object goes first as this;
	/// here only an enumerator slot follows.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bbo", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpGetResources(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceEnumerator** p1);

	/// <summary>
	/// Save is overloaded three ways: a single resource with a WString, a collection with a
	/// WString, or a WString alone.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bbp", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpSave(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1, std.WString* p2);

	[DllImport(NativeLibrary, EntryPoint="bbp", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpSave(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.ResourceCollection* p1, std.WString* p2);

	[DllImport(NativeLibrary, EntryPoint="bbp", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpSave(ResourceManagement.ResourceManagerImp* p0, std.WString* p1);

	/// <summary>
	/// Returns a one-byte bool for the WString key, marshalled like ResourceManagerImpIsReady;
	/// ResourceManagerImpCanHandleUri below works the same way.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bbt", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool ResourceManagerImpContains(ResourceManagement.ResourceManagerImp* p0, std.WString* p1);

	/// <summary>
	/// A plain uint result needs no marshalling attribute and comes back as a 32-bit unsigned
	/// value.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bbu", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint ResourceManagerImpGetCount(ResourceManagement.ResourceManagerImp* p0);

	[DllImport(NativeLibrary, EntryPoint="bbv", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool ResourceManagerImpCanHandleUri(ResourceManagement.ResourceManagerImp* p0, std.WString* p1);

	/// <summary>
	/// Takes a resource and a MetaDataCollection, both as native pointers;
	/// ResourceManagerImpUpdateResource below has the same signature.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bbx", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpAddResource(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1, ResourceManagement.MetaDataCollection* p2);

	/// <summary>
	/// The trailing bool is also marshalled as one byte, matching a C++ bool argument rather than a
	/// four-byte BOOL.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bcf", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpRemoveResource(ResourceManagement.ResourceManagerImp* p0, std.WString* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport(NativeLibrary, EntryPoint="bcg", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpUpdateResource(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1, ResourceManagement.MetaDataCollection* p2);

	/// <summary>
	/// The metadata collection is passed in by pointer, so the caller must already hold one.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bci", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpGetMetaData(ResourceManagement.ResourceManagerImp* p0, std.WString* p1, ResourceManagement.MetaDataCollection* p2);

	/// <summary>
	/// The resource comes back through an IMapResource double pointer, again with RMStatus as the
	/// result.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bcj", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpGetResource(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource** p1, std.WString* p2);

	/// <summary>
	/// Children and parents share one signature: implementation, enumerator slot, WString.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bck", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpGetChildren(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceEnumerator** p1, std.WString* p2);

	[DllImport(NativeLibrary, EntryPoint="bcl", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpGetParents(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceEnumerator** p1, std.WString* p2);

	/// <summary>
	/// Register and unregister take the same handler pointer type; the service and listener pairs
	/// below follow the same pattern.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bcm", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpRegisterSchemeHandler(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, EntryPoint="bcn", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpUnregisterSchemeHandler(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, EntryPoint="bco", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpRegisterService(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResourceService* p1);

	[DllImport(NativeLibrary, EntryPoint="bcr", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpUnregisterService(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResourceService* p1);

	/// <summary>
	/// The service type is passed by value as the ResourceType enum, so its underlying size must
	/// match the native enum.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bcs", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpGetService(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResourceService** p1, ResourceManagement.ResourceType p2);

	[DllImport(NativeLibrary, EntryPoint="bct", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpAddListener(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceManagerEventListener* p1);

	[DllImport(NativeLibrary, EntryPoint="bcu", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpRemoveListener(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceManagerEventListener* p1);

	[DllImport(NativeLibrary, EntryPoint="bcv", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus ResourceManagerImpRegisterClone(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1);

	/// <summary>
	/// Redland.Model is passed by value as a struct, and the final bool travels as one byte.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcz(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceEnumerator** p1, std.WString* p2, Redland.Model p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	/// <summary>
	/// The output stream is passed as a native pointer, and nothing is returned.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bdh", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ResourceManagerImpDump(ResourceManagement.ResourceManagerImp* p0, std.OutputStream* p1);

	/// <summary>
	/// Both arguments have the same vector type; the first is this.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bft", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void VectorAssign(std.nl* p0, std.nl* p1);

	/// <summary>
	/// Second VectorClear overload, for a different vector type.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bku", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void VectorClear(std.nl* p0);

	/// <summary>
	/// Bound by the method's own name; takes one iterator pointer and returns nothing.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void blf(std.mc.const_iterator* p0);

	/// <summary>
	/// Third VectorClear overload, for the MetaData vector.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bma", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void VectorClear(std.MetaDataVector* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bmj(std.ResourceTypeMap.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bms(std.me.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.oc._Node* bnm(std.mc* p0, std.WString* p1);

	/// <summary>
	/// NodeAllocatorDestroy is overloaded for two allocator and node type pairs, and each pair
	/// binds to its own export.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bnt", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void NodeAllocatorDestroy(std.qc* p0, std.oc._Node* p1);

	/// <summary>
	/// The ResourceType key goes by pointer here, unlike ResourceManagerImpGetService, which takes
	/// it by value.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.om._Node* boa(std.ResourceTypeMap* p0, ResourceManagement.ResourceType* p1);

	[DllImport(NativeLibrary, EntryPoint="bov", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void NodeAllocatorDestroy(std.qi* p0, std.ox._Node* p1);

	/// <summary>
	/// The key is a native WString pointer, as in the tree lookups above.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.pg._Node* bpd(std.WStringSet* p0, std.WString* p1);

	/// <summary>
	/// Second PointerAllocatorAllocate overload, for another allocator type; the count is again
	/// 32-bit unsigned.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bql", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** PointerAllocatorAllocate(std.nq* p0, uint p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bqp();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bqv(std.ListenerSet.const_iterator* p0);

	/// <summary>
	/// Like ThrowVectorLengthError, this is Cdecl and argument-free.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bqy", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowMetaDataVectorLengthError();

	/// <summary>
	/// Third PointerAllocatorAllocate overload; this one returns MetaData pointers instead of
	/// IMapResource ones.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bqz", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.MetaData** PointerAllocatorAllocate(std.MetaDataPointerAllocator* p0, uint p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bte(std.mc.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bti(std.WStringSet.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void btj(std.ListenerSet.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void btl(std.ResourceTypeMap.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void btm(std.me.const_iterator* p0);

	/// <summary>
	/// MetaData counterpart of the CopyPointerRange above, with the same three-pointer shape.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bwe", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.MetaData** CopyPointerRange(ResourceManagement.MetaData** p0, ResourceManagement.MetaData** p1, ResourceManagement.MetaData** p2);

	/// <summary>
	/// MetaData counterpart of VectorUninitializedCopy: the vector as this and three element
	/// pointers.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="bwf", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.MetaData** VectorUninitializedCopy(std.MetaDataVector* p0, ResourceManagement.MetaData** p1, ResourceManagement.MetaData** p2, ResourceManagement.MetaData** p3);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cbo();

	/// <summary>
	/// Takes only the resolver as this and returns nothing.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="cbu", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ResourceResolverDestruct(ResourceManagement.ResourceResolver* p0);

	/// <summary>
	/// The resolver arrives as a 32-bit int in the this position rather than as a typed pointer;
	/// the unregister import below takes the same pair.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="cbz", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ResourceResolverRegisterSchemeHandler(int p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, EntryPoint="ccb", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ResourceResolverUnregisterSchemeHandler(int p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.sa._Node* cdw(std.rt* p0, std.WString* p1);

	/// <summary>
	/// Each of these two takes only an iterator pointer and returns nothing.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cei(std.rt.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cej(std.rt.const_iterator* p0);

	/// <summary>
	/// Returns an sbyte pointer to 8-bit text; new string(sbyte*) copies it into a managed string.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="cjb", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* CharStringCStr(std.CharString* p0);

	/// <summary>
	/// Takes only the string as this, and nothing comes back.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="cjd", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void WStringDestruct(std.WString* p0);

	/// <summary>
	/// Both strings travel by native pointer, the first as this.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="cje", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void WStringCopy(std.WString* p0, std.WString* p1);

	/// <summary>
	/// Cdecl although it takes two strings: a free function, not a member, with a one-byte bool
	/// result.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="cjk", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool WStringLessThan(std.WString* p0, std.WString* p1);

	/// <summary>
	/// Returns a char pointer to UTF-16 text, which new string(char*) copies up to the first null.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint="cjo", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* WStringCStr(std.WString* p0);

	/// <summary>
	/// The keyword new is escaped with @ so it can serve as a method name, and the size is a 32-bit
	/// unsigned value. Blocks from it go back through delete, not free, and blocks from calloc go
	/// back through free.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* @new(uint p0);

	/// <summary>
	/// delete is not a C# keyword, so unlike new it needs no @.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void delete(void* p0);

	/// <summary>
	/// Takes a pointer to an argument-free void function and returns an int status.
	/// </summary>
	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _atexit_m(delegate*<void> p0);

	/// <summary>
	/// Returns zero-filled memory for p0 elements of p1 bytes each, or null when the request fails,
	/// including when p0 times p1 would overflow; e.g. calloc(4, 8) gives 32 zeroed bytes.
	/// </summary>
	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* calloc(uint p0, uint p1);

	/// <summary>
	/// Resizes a calloc block to p1 elements of p2 bytes and zeroes any added bytes; on failure it
	/// returns null and the old block stays valid, so the old pointer must not be overwritten
	/// before the result is checked.
	/// </summary>
	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* _recalloc(void* p0, uint p1, uint p2);

	/// <summary>
	/// Accepts null and then does nothing; it is only for blocks from calloc or _recalloc.
	/// </summary>
	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void free(void* p0);

	/// <summary>
	/// Copies p3 bytes from p2 into p0, whose size p1 bounds the copy, and handles overlapping
	/// ranges; it returns zero on success and an error code when a pointer is null or p3 exceeds
	/// p1, e.g. p1 = 16 with p3 = 20.
	/// </summary>
	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int memmove_s(void* p0, uint p1, void* p2, uint p3);

	/// <summary>
	/// Calls the C runtime's invalid-parameter handler, which by default ends the process.
	/// </summary>
	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	/// <summary>
	/// Declared without SetLastError, so it simply returns the thread's last-error value at the
	/// moment of the call.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetLastError();

	/// <summary>
	/// Counts UTF-16 units before the terminating null, e.g. 5 for "Hello"; the terminator is not
	/// included.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int lstrlenW(char* p0);

	/// <summary>
	/// With p5 = 0 it returns the byte count needed instead of converting, and with p3 = -1 the
	/// input is null-terminated and the count includes the terminator, so a first call can size the
	/// buffer. A return of 0 means failure, readable through the saved last error.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	/// <summary>
	/// The critical section must not be owned by any thread when it is deleted, and must not be
	/// used afterwards.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Clears the destination p0 before copying p1 into it, deep-copying strings and arrays; it
	/// returns an HRESULT, 0 on success.
	/// </summary>
	[DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	/// <summary>
	/// Allocates a BSTR holding p1 bytes plus a terminator, copying from p0 when it is not null; it
	/// returns null when memory runs out, and the result is freed with SysFreeString.
	/// </summary>
	[DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

	/// <summary>
	/// Returns the BSTR's length in bytes, not characters and without the terminator, and 0 for a
	/// null BSTR; e.g. a BSTR of three UTF-16 characters gives 6.
	/// </summary>
	[DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint SysStringByteLen(char* p0);
}
