using System;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// Module-wide state of the data grid.
    /// </summary>
    internal static class DataGridModule
    {
        /// <summary>Set while the grid handles a drawing selection change, so its own highlighting is not taken for one.</summary>
        public static bool s_bImpliedChanged;
        /// <summary>Set while the grid zooms to rows.</summary>
        public static bool s_bZoomInProgress;

        private static IntPtr s_pHelpFileName;

        /// <summary>
        /// The help file of the data grid, as a native string.
        /// </summary>
        public unsafe static char* GetHelpFileName()
        {
            if (s_pHelpFileName == IntPtr.Zero)
                s_pHelpFileName = Marshal.StringToHGlobalUni("DataGrid.chm");
            return (char*)s_pHelpFileName;
        }
    }
}
