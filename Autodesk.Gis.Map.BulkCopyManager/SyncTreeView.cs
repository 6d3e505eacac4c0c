using System;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// A tree view that keeps a bound tree view scrolled alike: after a wheel scroll the bound
    /// tree shows the node at the same index path at its top. Expanding, collapsing and
    /// selecting are mirrored by SyncTree.
    /// </summary>
    public class SyncTreeView : TreeView
    {
        private TreeView bindTreeView;

        public TreeView BindTreeView
        {
            get { return bindTreeView; }
            set { bindTreeView = value; }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SyncScroll();
        }

        private void SyncScroll()
        {
            if (bindTreeView == null || this.TopNode == null)
            {
                return;
            }
            string path = SyncTree.Utility.GetNodePath(this, this.TopNode);
            TreeNode opponent = SyncTree.Utility.FindNode(bindTreeView, path);
            if (opponent != null && bindTreeView.TopNode != opponent)
            {
                bindTreeView.TopNode = opponent;
            }
        }
    }
}
