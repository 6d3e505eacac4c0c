using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// Data of a connection event: the feature source concerned.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        private string m_FeatureSourceName;

        public ConnectionEventArgs(string featureSourceName)
        {
            m_FeatureSourceName = featureSourceName;
        }

        public string FeatureSourceName
        {
            get { return m_FeatureSourceName; }
        }
    }

    /// <summary>
    /// The data grid's commands.
    /// </summary>
    public class DataGridConnectionExt
    {
        private static PaletteSet s_ps;

        /// <summary>
        /// Shows the data grid palette.
        /// </summary>
        [CommandMethod("DATAGRID")]
        public void ShowDataGrid()
        {
            if (s_ps == null || s_ps.Window.IsDisposed)
            {
                s_ps = new PaletteSet("Data Table");
                s_ps.Add("Data Table", new GridForm(s_ps));
            }
            s_ps.Visible = true;
        }

        /// <summary>
        /// Shows the joins dialog.
        /// </summary>
        [CommandMethod("DATAGRIDJOINS")]
        public void ShowJoins()
        {
            Module1.OpenJoinsDialog();
        }
    }
}
