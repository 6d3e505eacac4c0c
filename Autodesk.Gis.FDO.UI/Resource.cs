/*
 * Loads a native library on the first call and keeps its handle in m_hModule, then turns a 16x16
 * icon resource into a Bitmap, or returns null when loading fails.
 */
using System;
using System.Drawing;

internal partial class Resource
{
	private const uint IMAGE_ICON = 1;

	private IntPtr m_hModule;

	public Resource()
	{
		m_hModule = IntPtr.Zero;
	}

	public Bitmap GetBitmap(int identifier)
	{
		if (m_hModule == IntPtr.Zero)
		{
			m_hModule = Module1.LoadLibraryW(ResourceLibraryName);
		}
		if (m_hModule == IntPtr.Zero)
		{
			return null;
		}
		IntPtr icon = Module1.LoadImageW(m_hModule, new IntPtr((ushort)identifier), IMAGE_ICON, 16, 16, 0);
		return Bitmap.FromHicon(icon);
	}
}
