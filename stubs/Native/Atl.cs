// Stands in for the ATL helper types (ATL namespace) that the parts use only through pointers.
namespace ATL
{
    public unsafe struct CAtlException { }
    public unsafe struct CAtlReleaseManagedClassFactories { }
    public unsafe struct CComBSTR { }
    public unsafe struct CComCriticalSection { }
    public unsafe struct CComVariant { }
    public unsafe struct CHandle { }
    public unsafe struct CRegKey { }
    public unsafe struct WideToMultiByteConverter { }
}
