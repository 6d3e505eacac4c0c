using System;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    internal partial class GridUtil
    {
        /// <summary>
        /// The active drawing's workspace, with a reference the caller owns; null when there is none.
        /// </summary>
        public unsafe static IGWS* GetGWS()
        {
            IGWS* pGws = IGWS.Current;
            if (pGws != null)
                Module1.AddRefInterface((GisIDisposable*)pGws);
            return pGws;
        }

        /// <summary>
        /// Compares two native strings ignoring case: negative, zero or positive.
        /// </summary>
        public unsafe static int Stricmp(char* s1, char* s2)
        {
            if (s1 == null || s2 == null)
                return (s1 == null ? 0 : 1) - (s2 == null ? 0 : 1);
            return string.Compare(new string(s1), new string(s2), StringComparison.OrdinalIgnoreCase);
        }
    }
}
