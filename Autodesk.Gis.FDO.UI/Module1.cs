using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

internal class Module1
{
	/// <summary>
	/// One Resource is shared by all callers. It is created on the first string or bitmap request.
	/// </summary>
	private static Resource s_resource;

	internal static Bitmap LoadResourceBitmap(int identifier)
	{
		if (s_resource == null)
		{
			s_resource = new Resource();
		}
		return s_resource.GetBitmap(identifier);
	}

	internal static string LoadResourceString(int identifier)
	{
		if (s_resource == null)
		{
			s_resource = new Resource();
		}
		return s_resource.GetString(identifier);
	}

	/// <summary>
	/// Native help file path (a wide string) that the provider tabs hand to the help call.
	/// </summary>
	internal static unsafe char* pStrHelpFile = (char*)Marshal.StringToHGlobalUni(System.IO.Path.ChangeExtension(typeof(Module1).Assembly.Location, ".chm"));

	/// <summary>
	/// Drops the caller's reference to a native data-access object.
	/// </summary>
	internal static unsafe void Release(GisIDisposable* pObject)
	{
		GisObjectHelper.Release(pObject);
	}

	internal static int LoadResourceInt(int identifier)
	{
		// Throws FormatException when the loaded string is not integer text.
		return int.Parse(LoadResourceString(identifier));
	}

	/// <summary>
	/// SetLastError lets Marshal.GetLastWin32Error report why a call failed.
	/// </summary>
	internal static IntPtr LoadImageW(IntPtr instance, IntPtr name, uint type, int cx, int cy, uint load) => Win32Resources.LoadImageW(instance, name, type, cx, cy, load);

	internal static IntPtr LoadLibraryW(string fileName) => Win32Resources.LoadLibraryW(fileName);

	internal static int LoadStringW(IntPtr instance, uint id, StringBuilder buffer, int bufferMax) => Win32Resources.LoadStringW(instance, id, buffer, bufferMax);
}
