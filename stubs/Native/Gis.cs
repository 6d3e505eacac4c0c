// Stands in for the native Gis* base objects and helpers: reference-counted objects that may hold a managed object.
using System;
using System.Runtime.InteropServices;

/// <summary>Header every stand-in native object starts with: its reference count and an optional managed object.</summary>
public unsafe struct GisIDisposable
{
    public int m_refCount;
    public IntPtr m_handle;
}

public unsafe struct GisStringCollection { public GisIDisposable m_base; }
public unsafe struct GisXmlWriter { public GisIDisposable m_base; }
public unsafe struct GisIoStream { public GisIDisposable m_base; }

public static unsafe class GisObjectHelper
{
    /// <summary>Allocates a native object with one reference, holding <paramref name="managed"/> (may be null).</summary>
    public static T* Create<T>(object managed) where T : unmanaged
    {
        var p = (GisIDisposable*)Marshal.AllocHGlobal(Math.Max(sizeof(T), sizeof(GisIDisposable)));
        p->m_refCount = 1;
        p->m_handle = managed == null ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(managed));
        return (T*)p;
    }

    /// <summary>The managed object the native object holds, or null.</summary>
    public static object Target(GisIDisposable* p)
    {
        return p->m_handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(p->m_handle).Target;
    }

    public static void AddRef(GisIDisposable* p)
    {
        p->m_refCount++;
    }

    /// <summary>Drops one reference; the last one frees the object and its managed handle.</summary>
    public static void Release(GisIDisposable* p)
    {
        if (--p->m_refCount > 0)
            return;
        if (p->m_handle != IntPtr.Zero)
            GCHandle.FromIntPtr(p->m_handle).Free();
        Marshal.FreeHGlobal((IntPtr)p);
    }
}
