using System;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// Application-level entry points of the data grid.
    /// </summary>
    internal static class GridApp
    {
        private static System.Resources.ResourceManager s_pResourceManager;

        /// <summary>
        /// A string of the data grid's resources.
        /// </summary>
        public static string GetGridResString(string id)
        {
            if (s_pResourceManager == null)
                s_pResourceManager = new System.Resources.ResourceManager("Autodesk.Gis.Map.DataGrid.UI.GridApp", typeof(GridApp).Assembly);
            return s_pResourceManager.GetString(id, System.Globalization.CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Shows the joins dialog for a table (null: the first table of the workspace).
        /// </summary>
        public unsafe static DialogResult ShowJoinsDialog(IWin32Window owner, string rsFeatureSourceName, string rsClassName)
        {
            using (JoinsForm form = new JoinsForm(rsFeatureSourceName, rsClassName))
            {
                return form.ShowDialog(owner);
            }
        }
    }
}
