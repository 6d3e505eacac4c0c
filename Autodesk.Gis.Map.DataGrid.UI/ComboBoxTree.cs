/*
 * A combo box whose drop-down is a TreeView hosted in a separate borderless top-level form. The
 * button or a click on the text toggles DroppedDown, which places and shows that form below the
 * control. A node click or Enter goes through ChooseNode, which closes the drop-down, writes the
 * text and sets SelectedNode, which raises SelectionChanged. Every hide, whether from a choice, a
 * toggle or deactivation, raises DropDownClosed. A partial DataNameComboBoxTree adds tables under
 * one group node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// A combo box whose drop-down is a tree: the box shows the chosen node's text.
    /// </summary>
    internal class ComboBoxTree : UserControl
    {
        private TextBox m_text;
        private Button m_button;
        private TreeView m_tree;
        private Form m_dropDown;

        public ComboBoxTree()
        {
            m_text = new TextBox();
            // Read-only, so the text changes only through ChooseNode or the Text setter; a click
            // on it opens the drop-down like the button does.
            m_text.ReadOnly = true;
            m_text.Dock = DockStyle.Fill;
            m_text.BackColor = SystemColors.Window;
            m_text.Click += new EventHandler(OnButtonClick);
            m_button = new Button();
            m_button.Text = "v";
            m_button.Width = 20;
            m_button.Dock = DockStyle.Right;
            m_button.Click += new EventHandler(OnButtonClick);
            Controls.Add(m_text);
            Controls.Add(m_button);
            // The control takes the text box's preferred height so the box and the docked button
            // fill it exactly.
            Height = m_text.PreferredHeight;

            m_tree = new TreeView();
            m_tree.BorderStyle = BorderStyle.None;
            // Keeps the chosen node highlighted even while the tree does not have focus.
            m_tree.HideSelection = false;
            m_tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(OnNodeMouseClick);
            m_tree.KeyDown += new KeyEventHandler(OnTreeKeyDown);
            m_tree.Dock = DockStyle.Fill;
            // A separate top-level form lets the list extend past the parent's bounds; a manual
            // start position keeps the Bounds set in DroppedDown.
            m_dropDown = new Form();
            m_dropDown.FormBorderStyle = FormBorderStyle.FixedSingle;
            m_dropDown.ControlBox = false;
            m_dropDown.Text = string.Empty;
            m_dropDown.ShowInTaskbar = false;
            m_dropDown.StartPosition = FormStartPosition.Manual;
            m_dropDown.Controls.Add(m_tree);
            // Deactivate closes the list when the user clicks elsewhere; VisibleChanged reports
            // each close, whatever caused it.
            m_dropDown.Deactivate += new EventHandler(OnDropDownDeactivate);
            m_dropDown.VisibleChanged += new EventHandler(OnDropDownVisibleChanged);
        }

        /// <summary>Only nodes without children can be chosen.</summary>
        public bool AbsoluteChildrenSelectableOnly { get; set; }
        /// <summary>Expand the tree to the chosen node on drop-down.</summary>
        public bool AutoExpand { get; set; }
        /// <summary>Show the node's full path instead of its text.</summary>
        public bool FullPathText { get; set; }

        public TreeNodeCollection Nodes
        {
            get { return m_tree.Nodes; }
        }

        public override string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }

        private TreeNode m_chosen;

        /// <summary>The chosen node; a change raises SelectionChanged.</summary>
        public TreeNode SelectedNode
        {
            get { return m_chosen; }
            set
            {
                // Assigning the same node returns early, so SelectionChanged fires only on a real
                // change, including a change to null.
                if (m_chosen == value)
                    return;
                m_chosen = value;
                // Keeps the tree's highlight in step, so reopening shows the current node and
                // Enter picks it again.
                m_tree.SelectedNode = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectionChanged;
        public event EventHandler DropDownClosed;

        public bool DroppedDown
        {
            get { return m_dropDown.Visible; }
            set
            {
                if (value == m_dropDown.Visible)
                    return;
                if (value)
                {
                    m_tree.ExpandAll();
                    // Placed just under the control in screen coordinates; width is at least 200,
                    // so a 150-wide control gets a 200x200 list and a 300-wide one a 300x200 list.
                    m_dropDown.Bounds = new Rectangle(PointToScreen(new Point(0, Height)), new Size(Math.Max(Width, 200), 200));
                    m_dropDown.Show(FindForm());
                    // Focus goes to the tree so arrow keys and Enter work at once.
                    m_tree.Focus();
                }
                else
                {
                    m_dropDown.Hide();
                }
            }
        }

        /// <summary>Chooses a node as a click in the drop-down does.</summary>
        public void ChooseNode(TreeNode node)
        {
            // With AbsoluteChildrenSelectableOnly, a node that has children is ignored and the
            // list stays open; null always passes and clears the choice.
            if (node != null && AbsoluteChildrenSelectableOnly && node.Nodes.Count > 0)
                return;
            // Closing first means DropDownClosed is raised before SelectionChanged when the list
            // was open.
            DroppedDown = false;
            // FullPath joins the ancestors' texts with the tree's PathSeparator.
            m_text.Text = (node == null) ? string.Empty : (FullPathText ? node.FullPath : node.Text);
            SelectedNode = node;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            DroppedDown = !DroppedDown;
        }

        private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ChooseNode(e.Node);
        }

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            // Enter picks the tree's current node, which is null if none is selected.
            if (e.KeyCode == Keys.Enter)
                ChooseNode(m_tree.SelectedNode);
        }

        private void OnDropDownDeactivate(object sender, EventArgs e)
        {
            DroppedDown = false;
        }

        private void OnDropDownVisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged fires on show and on hide; only a hide is reported.
            if (!m_dropDown.Visible && DropDownClosed != null)
                DropDownClosed(this, EventArgs.Empty);
        }
    }

    internal partial class DataNameComboBoxTree
    {
        /// <summary>
        /// Adds a table under the Data Tables group, creating the group after the layers.
        /// </summary>
        private TreeNode AddTable(DataName name)
        {
            // The group node is created on the first table only, so it is appended after the root
            // nodes that exist then; later tables reuse it.
            if (null == m_DataTablesNode)
            {
                m_DataTablesNode = ComboTree.Nodes.Add(GridApp.GetGridResString("StringMapDataGridComboDataTables"));
            }
            // DataName.ToString gives the node text as the source name, " - ", and the class name.
            return AddSortedNode(m_DataTablesNode.Nodes, name.ToString());
        }
    }
}
