/*
 * Keeps a source CheckBoxTreeView and a target TreeView in step. Expanding, collapsing or
 * selecting a node in either tree does the same to the node at the same index path in the other.
 * Nodes are matched only by position, so both trees must have the same shape;
 * Utility.CloneStructure and the paired inserts in CopyManager keep them that way. Utility also
 * defines the path format used as a key throughout: child indexes separated by backslashes.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    class SyncTree
    {
        private CheckBoxTreeView source;
        private TreeView target;

        public SyncTree(CheckBoxTreeView source, TreeView target)
        {
            this.source = source;
            this.target = target;

            InitializeComboBox();
        }

        /// <summary>
        /// Called once by the constructor. A second call would subscribe every handler again, so
        /// each event would be handled twice.
        /// </summary>
        public void InitializeComboBox()
        {
            source.AfterExpand += new TreeViewEventHandler(OnAfterExpand);
            target.AfterExpand += new TreeViewEventHandler(OnAfterExpand);

            source.AfterCollapse += new TreeViewEventHandler(OnAfterCollapse);
            target.AfterCollapse += new TreeViewEventHandler(OnAfterCollapse);

            source.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
            target.AfterSelect += new TreeViewEventHandler(OnAfterSelect);

            source.MouseWheel += new MouseEventHandler(OnMouseWheel);
            target.MouseWheel += new MouseEventHandler(OnMouseWheel);
        }
	
        void OnMouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Selects the node at the same path in the other tree. Nothing happens if that tree has no
        /// node at the path.
        /// </summary>
        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView opponent1 = GetOpponent((TreeView)sender);
            TreeNode opponent2 = GetOpponentNode((TreeView)sender, e.Node);

            if (opponent1 != null && opponent2 != null)
            {
                opponent1.SelectedNode = opponent2;
            }
        }

        private void OnAfterCollapse(object sender, TreeViewEventArgs e)
        {
            TreeNode opponent = GetOpponentNode((TreeView)sender, e.Node);

            if (opponent != null)
            {
                opponent.Collapse();
            }
        }
        
        private void OnAfterExpand(object sender, TreeViewEventArgs e)
        {
            TreeNode opponent = GetOpponentNode((TreeView)sender, e.Node);

            if (opponent != null)
            { 
                opponent.Expand();
            }
        }

        /// <summary>
        /// Besides finding the counterpart, this also selects the given node in the sender tree, so
        /// expanding or collapsing a node selects it as well. Returns null when the other tree is
        /// empty or the path is empty.
        /// </summary>
        private TreeNode GetOpponentNode(TreeView sender, TreeNode node)
        {
            TreeView opponent = GetOpponent(sender);
            string path = Utility.GetNodePath(sender, node);
            TreeNode opponentNode = Utility.FindNode(opponent, path);
            sender.SelectedNode = node;

            return opponentNode;
        }

        /// <summary>
        /// Any tree other than source is treated as the target.
        /// </summary>
        private TreeView GetOpponent(TreeView sender)
        {
            TreeView opponent;
            if (sender == source)
            {
                opponent = target;
            }
            else
            {
                opponent = source;
            }
            return opponent;
        }

        public class Utility
        {
            /// <summary>
            /// These default texts are loaded once, when Utility is first used, and label the nodes
            /// built by CloneStructure.
            /// </summary>
            public static string DefaultSchemaText = LocalizedStrings.GetString("SyncTree.DefaultSchemaText");
            public static string DefaultClassText = LocalizedStrings.GetString("SyncTree.DefaultClassText");
            public static string DefaultPropertyText = LocalizedStrings.GetString("SyncTree.DefaultPropertyText");

            /// <summary>
            /// Encodes a node's position as child indexes joined by backslashes. For example, the
            /// second child of the first root is 0\1. A node not in the tree gives an empty string.
            /// </summary>
            public static string GetNodePath(TreeView tree, TreeNode node)
            {
                return _GetPath(tree.Nodes, node);
            }

            /// <summary>
            /// Decodes a path produced by GetNodePath by indexing one level per segment. For
            /// example, 1\0 takes the second root, then its first child. An empty path or an empty
            /// tree gives null.
            /// </summary>
            public static TreeNode FindNode(TreeView treeView, string path)
            {
                string[] tags = path.Split('\\');
                TreeNode ret = null;
                TreeNodeCollection nodes = treeView.Nodes;
                if (nodes == null || nodes.Count == 0 || path == "")
                {
                    return null;
                }
                foreach (string tag in tags)
                {
                    int i = int.Parse(tag);
                    ret = nodes[i];
                    if (ret == null)
                    {
                        break;
                    }
                    nodes = ret.Nodes;
                }
                return ret;
            }

            /// <summary>
            /// Rebuilds target as a three-level copy of source's shape, with localized default text
            /// at each level, so index paths line up between the trees. Levels below properties are
            /// not copied.
            /// </summary>
            public static void CloneStructure(TreeView source, TreeView target)
            {
                target.Nodes.Clear();
                foreach (TreeNode schemaNode in source.Nodes)
                {
                    TreeNode newSchemaNode = AddNode(target, null, DefaultSchemaText);
                    foreach (TreeNode classNode in schemaNode.Nodes)
                    {
                        TreeNode newClassNode = AddNode(target, newSchemaNode, DefaultClassText);
                        foreach (TreeNode propertyNode in classNode.Nodes)
                        {
                            TreeNode newPropertyNode = AddNode(target, newClassNode, DefaultPropertyText);
                        }
                    }
                }
            }

            /// <summary>
            /// Depth-first search: each item is compared first, then its subtree is searched, and
            /// the current index is prefixed to any non-empty result.
            /// </summary>
            private static string  _GetPath(TreeNodeCollection items, TreeNode item)
            {
               for (int i=0;i<items.Count;i++)
               {
                   if (items[i] == item)
                   {
                       return String.Format("{0}", i);
                   }
                   string subTree = _GetPath(items[i].Nodes,item);
                   if (subTree != "")
                   {
                       return String.Format("{0}\\{1}", i, subTree);
                   }
               }
               return "";
            }

            private static TreeNode AddNode(TreeView target, TreeNode TargetNode, string Text)
            {
                TreeNode newNode = new TreeNode(Text);
                if (TargetNode == null)
                {
                    target.Nodes.Add(newNode);
                }
                else
                {
                    TargetNode.Nodes.Add(newNode);
                }
                return newNode;
            }
        }
    }

    /// <summary>
    /// None is -1, outside the 0 to 2 range that numbers the Schema, Class and Property levels.
    /// </summary>
    public enum NodeType
    {
        None = -1,
        Schema = 0,
        Class = 1,
        Property = 2
    }
}
