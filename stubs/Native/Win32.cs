// Stands in for the Win32 handle, variant and critical-section structs used through pointers.
public unsafe struct HKEY__ { }
public unsafe struct tagVARIANT { }
public unsafe struct _RTL_CRITICAL_SECTION { }
