using System;
using System.Text;

internal partial class Resource
{
	// The string table and icons are held by this module's own file.
	private const string ResourceLibraryName = "Autodesk.Gis.FDO.UI.dll";

	public string GetString(int identifier)
	{
		if (m_hModule == IntPtr.Zero)
		{
			m_hModule = Module1.LoadLibraryW(ResourceLibraryName);
		}
		if (m_hModule == IntPtr.Zero)
		{
			return null;
		}
		StringBuilder buffer = new StringBuilder(1024);
		Module1.LoadStringW(m_hModule, (uint)identifier, buffer, buffer.Capacity);
		return buffer.ToString();
	}
}
