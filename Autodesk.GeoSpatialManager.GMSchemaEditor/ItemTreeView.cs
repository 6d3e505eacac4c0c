/*
 * Tree view that re-runs its AfterSelect handling for the current node, both on request and
 * whenever it gains focus.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Description of ItemTreeView.
	/// </summary>
	public class ItemTreeView : TreeView
	{
        public void Select(bool displayPanel)
        {
            // Focus moves first. When displayPanel is true, the AfterSelect handling then runs for
            // the current node even though the selection did not change.
            this.Select();
            if (displayPanel)
            {
                TreeViewEventArgs e = new TreeViewEventArgs(SelectedNode);
                this.OnAfterSelect(e);
            }
              
        }
        protected override void OnEnter(EventArgs e)
        {
            if (this.SelectedNode != null)
            {
                TreeViewEventArgs args = new TreeViewEventArgs(SelectedNode);
                this.OnAfterSelect(args);
            }
            base.OnEnter(e);
        }
	}
}
