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

	internal static int LoadResourceInt(int identifier)
	{
		// Throws FormatException when the loaded string is not integer text.
		return int.Parse(LoadResourceString(identifier));
	}

	/// <summary>
	/// SetLastError lets Marshal.GetLastWin32Error report why a call failed.
	/// </summary>
	[DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern IntPtr LoadImageW(IntPtr instance, IntPtr name, uint type, int cx, int cy, uint load);

	[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern IntPtr LoadLibraryW(string fileName);

	[DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern int LoadStringW(IntPtr instance, uint id, StringBuilder buffer, int bufferMax);
}
