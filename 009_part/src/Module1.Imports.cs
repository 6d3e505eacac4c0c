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

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void amj(int p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void aoi();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ary();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void avd(std.lb* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.le._Node* avx(std.ko* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void awl();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** awm(std.lc* p0, uint p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.le._Node* aww(std.ko* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void axb(std.ko.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void axk(std.ko.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** axp(ResourceManagement.IMapResource** p0, ResourceManagement.IMapResource** p1, ResourceManagement.IMapResource** p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** axq(std.lb* p0, ResourceManagement.IMapResource** p1, ResourceManagement.IMapResource** p2, ResourceManagement.IMapResource** p3);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void aye(std.ko.iterator p0, std.ko.iterator p1, uint* p2, std.bidirectional_iterator_tag p3);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ayt();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bab();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.ResourceManagerImp* baj(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.ResourceManager* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bar(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.lz** p1, std.br* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool bbf(ResourceManagement.ResourceManagerImp* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bbo(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.lz** p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bbp(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1, std.br* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bbp(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.kx* p1, std.br* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bbp(ResourceManagement.ResourceManagerImp* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool bbt(ResourceManagement.ResourceManagerImp* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint bbu(ResourceManagement.ResourceManagerImp* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool bbv(ResourceManagement.ResourceManagerImp* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bbx(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1, ResourceManagement.ma* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcf(ResourceManagement.ResourceManagerImp* p0, std.br* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcg(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1, ResourceManagement.ma* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bci(ResourceManagement.ResourceManagerImp* p0, std.br* p1, ResourceManagement.ma* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcj(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource** p1, std.br* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bck(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.lz** p1, std.br* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcl(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.lz** p1, std.br* p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcm(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcn(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bco(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResourceService* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcr(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResourceService* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcs(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResourceService** p1, ResourceManagement.ResourceType p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bct(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceManagerEventListener* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcu(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IResourceManagerEventListener* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcv(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.IMapResource* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.RMStatus bcz(ResourceManagement.ResourceManagerImp* p0, ResourceManagement.lz** p1, std.br* p2, Redland.Model p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bdh(ResourceManagement.ResourceManagerImp* p0, std.ce* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bft(std.nl* p0, std.nl* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bku(std.nl* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void blf(std.mc.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bma(std.np* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bmj(std.md.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bms(std.me.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.oc._Node* bnm(std.mc* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bnt(std.qc* p0, std.oc._Node* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.om._Node* boa(std.md* p0, ResourceManagement.ResourceType* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bov(std.qi* p0, std.ox._Node* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.pg._Node* bpd(std.mj* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.IMapResource** bql(std.nq* p0, uint p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bqp();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bqv(std.mf.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bqy();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.MetaData** bqz(std.nv* p0, uint p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bte(std.mc.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bti(std.mj.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void btj(std.mf.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void btl(std.md.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void btm(std.me.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.MetaData** bwe(ResourceManagement.MetaData** p0, ResourceManagement.MetaData** p1, ResourceManagement.MetaData** p2);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ResourceManagement.MetaData** bwf(std.np* p0, ResourceManagement.MetaData** p1, ResourceManagement.MetaData** p2, ResourceManagement.MetaData** p3);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cbo();

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cbu(ResourceManagement.ResourceResolver* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cbz(int p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ccb(int p0, ResourceManagement.IUriSchemeHandler* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern std.sa._Node* cdw(std.rt* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cei(std.rt.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cej(std.rt.const_iterator* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* cjb(std.av* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cjd(std.br* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void cje(std.br* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool cjk(std.br* p0, std.br* p1);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* cjo(std.br* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* @new(uint p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void delete(void* p0);

	[DllImport(NativeLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _atexit_m(delegate*<void> p0);

	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* calloc(uint p0, uint p1);

	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* _recalloc(void* p0, uint p1, uint p2);

	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void free(void* p0);

	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int memmove_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport(CrtLibrary, CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetLastError();

	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int lstrlenW(char* p0);

	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint SysStringByteLen(char* p0);
}
