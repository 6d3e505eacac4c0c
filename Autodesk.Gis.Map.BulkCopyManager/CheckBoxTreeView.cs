/*
 * Gives tree nodes a three-way check state and keeps a tree's ticks consistent. A user tick
 * reaches OnAfterCheck, which calls SetState. SetState stamps the state on the node, pushes it
 * down the whole subtree, then walks up and recomputes each ancestor from its children. The
 * updating flag is held across these steps, so the Checked changes they make (each raising
 * AfterCheck again) are ignored instead of recursing. A partly checked node keeps its box ticked,
 * and OnDrawNode greys its text, because the box itself only shows ticked or not.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// A schema, class or property node of the source tree with a three-way check state. A
    /// partly checked node is shown ticked with grey text.
    /// </summary>
    public class CheckBoxTreeNode : TreeNode
    {
        public enum CheckState
        {
            Unchecked = 0,
            Checked = 1,
            Indeterminate = 2
        }

        /// <summary>
        /// Only SetStateOnly changes this value; it starts Unchecked to match the empty box of a
        /// new node.
        /// </summary>
        private CheckState state = CheckState.Unchecked;

        public CheckBoxTreeNode(string text, NodeType type)
            : base(text)
        {
            // The NodeType value is used directly as the image index, for both normal and selected
            // display.
            this.ImageIndex = (int)type;
            this.SelectedImageIndex = (int)type;
        }

        public CheckState State
        {
            get { return state; }
        }

        /// <summary>
        /// Sets the stored state and the box together without touching children or parents;
        /// Indeterminate gives a ticked box. Setting Checked raises AfterCheck, so callers inside
        /// the view set updating first.
        /// </summary>
        internal void SetStateOnly(CheckState value)
        {
            state = value;
            this.Checked = (value != CheckState.Unchecked);
        }
    }

    /// <summary>
    /// The source tree: checking a node checks or clears its whole subtree, and its parents become
    /// checked, unchecked or partly checked after their children.
    /// </summary>
    public class CheckBoxTreeView : SyncTreeView
    {
        /// <summary>
        /// True while SetState is changing boxes; OnAfterCheck returns early on it, so changes made
        /// by the code don't cascade again.
        /// </summary>
        private bool updating;

        /// <summary>
        /// Sets the state of the node and its subtree, then recomputes its parents.
        /// </summary>
        public void SetState(CheckBoxTreeNode node, CheckBoxTreeNode.CheckState state)
        {
            if (node == null)
            {
                return;
            }
            // The previous value is restored rather than false, so a nested SetState does not
            // clear the flag of an outer call.
            bool wasUpdating = updating;
            updating = true;
            try
            {
                node.SetStateOnly(state);
                // Indeterminate is not pushed down, so the children keep their own mixed states.
                if (state != CheckBoxTreeNode.CheckState.Indeterminate)
                {
                    SetSubtreeState(node, state);
                }
                // The parents are recomputed after the subtree, so they see the new child states.
                UpdateParents(node.Parent as CheckBoxTreeNode);
            }
            finally
            {
                updating = wasUpdating;
            }
            // Repaints so that ancestors which moved to or from Indeterminate get their grey or
            // normal text redrawn.
            this.Invalidate();
        }

        private static void SetSubtreeState(TreeNode node, CheckBoxTreeNode.CheckState state)
        {
            // Depth-first. A child that is not a CheckBoxTreeNode is skipped itself, but its own
            // children are still set.
            foreach (TreeNode child in node.Nodes)
            {
                CheckBoxTreeNode checkNode = child as CheckBoxTreeNode;
                if (checkNode != null)
                {
                    checkNode.SetStateOnly(state);
                }
                SetSubtreeState(child, state);
            }
        }

        private static void UpdateParents(CheckBoxTreeNode parent)
        {
            while (parent != null)
            {
                bool anyChecked = false;
                bool anyUnchecked = false;
                foreach (TreeNode child in parent.Nodes)
                {
                    CheckBoxTreeNode checkNode = child as CheckBoxTreeNode;
                    // A child of another node type counts as Unchecked.
                    CheckBoxTreeNode.CheckState childState =
                        checkNode != null ? checkNode.State : CheckBoxTreeNode.CheckState.Unchecked;
                    // Indeterminate sets both flags. Example: children Checked and Checked give
                    // Checked; Checked and Unchecked, or any single Indeterminate child, give
                    // Indeterminate.
                    if (childState != CheckBoxTreeNode.CheckState.Checked)
                    {
                        anyUnchecked = true;
                    }
                    if (childState != CheckBoxTreeNode.CheckState.Unchecked)
                    {
                        anyChecked = true;
                    }
                }

                // A parent with no children sets neither flag and so becomes Unchecked.
                if (!anyChecked)
                {
                    parent.SetStateOnly(CheckBoxTreeNode.CheckState.Unchecked);
                }
                else if (!anyUnchecked)
                {
                    parent.SetStateOnly(CheckBoxTreeNode.CheckState.Checked);
                }
                else
                {
                    parent.SetStateOnly(CheckBoxTreeNode.CheckState.Indeterminate);
                }
                // The walk goes on to the root even when this parent's state did not change.
                parent = parent.Parent as CheckBoxTreeNode;
            }
        }

        /// <summary>
        /// A tick or untick by the user applies to the node's subtree and its parents.
        /// </summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            // Skips the AfterCheck events raised by SetStateOnly during SetState.
            if (updating)
            {
                return;
            }
            CheckBoxTreeNode node = e.Node as CheckBoxTreeNode;
            if (node != null)
            {
                // A click only toggles the box, so an Indeterminate node, whose box is ticked,
                // becomes Unchecked.
                SetState(node, node.Checked ? CheckBoxTreeNode.CheckState.Checked
                                            : CheckBoxTreeNode.CheckState.Unchecked);
            }
        }

        /// <summary>
        /// The tree is drawn with OwnerDrawText: the node text is drawn here.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            // Nothing is drawn for a missing node or empty bounds.
            if (e.Node == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0)
            {
                return;
            }

            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            CheckBoxTreeNode node = e.Node as CheckBoxTreeNode;
            Color back = selected ? SystemColors.Highlight : this.BackColor;
            Color fore = selected ? SystemColors.HighlightText : this.ForeColor;
            // The grey marks a partly checked node only when it is not selected; a selected node
            // keeps the highlight colours.
            if (!selected && node != null && node.State == CheckBoxTreeNode.CheckState.Indeterminate)
            {
                fore = SystemColors.GrayText;
            }

            // NodeFont is null unless it is set on the node, and then the view's font is used.
            Font font = e.Node.NodeFont ?? this.Font;
            Size size = TextRenderer.MeasureText(e.Graphics, e.Node.Text, font);
            // The fill is widened to the measured text when the text is longer than the given
            // bounds, so the whole text sits on the background.
            Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y,
                Math.Max(size.Width, e.Bounds.Width), e.Bounds.Height);
            using (Brush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }
            // NoPrefix keeps an ampersand in a name from becoming an underline.
            TextRenderer.DrawText(e.Graphics, e.Node.Text, font, bounds, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}
