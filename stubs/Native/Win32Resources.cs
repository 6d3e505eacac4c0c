// Stands in for the Win32 resource calls (kernel32 LoadLibraryW, user32 LoadStringW / LoadImageW): a resource library is an assembly whose embedded .resources hold its strings and icons under their numeric ids.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;

public static class Win32Resources
{
    /// <summary>Loads the library (looked up in the program's folder when the name has no path); zero when it is not there.</summary>
    public static IntPtr LoadLibraryW(string fileName)
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        if (!File.Exists(path))
            return IntPtr.Zero;
        return GCHandle.ToIntPtr(GCHandle.Alloc(Assembly.LoadFrom(path)));
    }

    /// <summary>Copies string <paramref name="id"/> into the buffer, cut to bufferMax - 1 characters; returns its length, 0 when absent.</summary>
    public static int LoadStringW(IntPtr instance, uint id, StringBuilder buffer, int bufferMax)
    {
        string text = Find(instance, (int)id) as string;
        if (text == null || bufferMax <= 0)
            return 0;
        if (text.Length >= bufferMax)
            text = text.Substring(0, bufferMax - 1);
        buffer.Length = 0;
        buffer.Append(text);
        return text.Length;
    }

    /// <summary>Returns a handle to icon <paramref name="name"/> (an integer resource id) at cx by cy; zero when absent.</summary>
    public static IntPtr LoadImageW(IntPtr instance, IntPtr name, uint type, int cx, int cy, uint load)
    {
        Icon icon = Find(instance, (int)name) as Icon;
        return icon == null ? IntPtr.Zero : new Icon(icon, cx, cy).Handle;
    }

    static object Find(IntPtr instance, int id)
    {
        if (instance == IntPtr.Zero)
            return null;
        Assembly library = (Assembly)GCHandle.FromIntPtr(instance).Target;
        foreach (string resource in library.GetManifestResourceNames())
        {
            if (!resource.EndsWith(".resources"))
                continue;
            object value = new ResourceManager(resource.Substring(0, resource.Length - ".resources".Length), library).GetObject(id.ToString());
            if (value != null)
                return value;
        }
        return null;
    }
}
