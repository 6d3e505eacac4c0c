using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;


using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.GraphicsInterface;

using Autodesk.Gis.Map.DataGrid;
using Autodesk.Gis.Map.DataGrid.UI;
using Autodesk.Gis.Map.DataConnect.Tools;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// The unique identifier for a row in the grid, composed of the data name
    /// that defines the row and an optional order by value.
    /// Note that multiple rows can have the same identifier.
    /// </summary>
    unsafe internal abstract partial class RowId : IDisposable
    {
        /// <summary>Mutable features of this row</summary>
        protected List<IntPtr> m_pMutableFeatures;
        /// <summary>DataName that uniquely defines this row in the grid</summary>
        private DataName m_rDataName;
        /// <summary>Order by value, if an order by clause was included on the select</summary>
        FdoDataValue* m_pOrderByValue;
        /// <summary>
        /// Default constructor
        /// </summary>
        protected RowId()
        {
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="idSource"></param>
        public RowId(RowId idSource)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rDataName"></param>
        /// <param name="orderByVal"></param>
        public RowId(DataName rDataName, FdoDataValue* orderByVal)
        {
            // The list is created only here; the protected and copy constructors leave it null, so
            // code using m_pMutableFeatures must allow for that.
            m_pMutableFeatures = new List<System.IntPtr>();
            m_rDataName = rDataName;
            m_pOrderByValue = orderByVal;
            // The row keeps its own hold on the order by value. This call is balanced by the
            // single ReleaseHandle in Dispose or FinalizeCore, and the pointer is then nulled so
            // the hold is given up at most once. A null order by value is allowed and is simply
            // not held.
            if (m_pOrderByValue != null)
                Module1.AddRefInterface((GisIDisposable*)m_pOrderByValue);
        }
        /// <summary>
        /// C++ destructor
        /// </summary>
        private void DisposeCore()
        {
            // Cached features are cleared before the order by value is let go, the same order
            // Dispose(true) uses.
            CacheClear();
            if (m_pOrderByValue != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pOrderByValue);
            // Nulling the pointer makes a second Dispose, or a later finalizer run, skip the
            // release.
            m_pOrderByValue = null;
        }
        /// <summary>
        /// C++ finalizer
        /// </summary>
        private void FinalizeCore()
        {
            CacheClear();
            if (m_pOrderByValue != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pOrderByValue);
            m_pOrderByValue = null;
        }
        /// <summary>
        /// assignment operator
        /// </summary>
        /// <param name="idSource"></param>
        /// <returns></returns>
        public RowId op_Assign(RowId idSource)
        {
            // Self-assignment is skipped. Only the data name is taken from the source; the order
            // by value and the mutable features stay as they are on this row.
            if(object.ReferenceEquals(this, idSource) == false)
            {
                m_rDataName = idSource.m_rDataName;
            }
            return this;
        }
        /// <summary>
        /// Return the AcDbExtents of a feature, if possible.
        /// </summary>
        /// <param name="extents"></param>
        /// <returns></returns>
        public virtual unsafe bool GetGeometryExtents(AcDbExtents* extents)
        {
            // The base row has no geometry; derived rows override this and return true only when
            // extents were filled in.
            return false;
        }
        /// <summary>
        /// Highlight a feature
        /// </summary>
        /// <param name="trans">Transaction in which to do it</param>
        /// <param name="pVectElem">Vector element to highlight</param>
        /// <param name="pBulkEnt">AcDbEntity, may be null if must re-get</param>
        /// <param name="highlight"></param>
        /// <returns></returns>
        public virtual unsafe bool HighlightGeometry(Transaction trans, JalnoRelDMGisVectorElement* pVectElem, Entity pBulkEnt, HighlightType highlight)
        {
            // Returns false when nothing was highlighted; derived rows supply the real work.
            return false;
        }
        /// <summary>
        /// Get the feature for a property.
        /// </summary>
        /// <param name="rstrPropertyName"></param>
        /// <returns></returns>
        public virtual unsafe IGWSMutableFeature* GetGwsFeature(string rstrPropertyName)
        {
            // A null result means this row has no feature for the property.
            return null;
        }

        /// <summary>Read only accessor for user</summary>
        public DataName IdDataName { get { return m_rDataName; } }

        /// <summary>
        /// Compare RowIds based on the OrderBy value.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int CompareOrderByValues(RowId x, RowId y)
        {
            // Both order by values may be null when the select had no order by clause. This is
            // meant as a sort comparison, so it must give a consistent order for any pair of rows.
            return Module1.Compare(x.m_pOrderByValue, y.m_pOrderByValue);
        }
        /// <summary>
        /// Implement the IDisposable interface
        /// </summary>
        /// <param name="c"></param>
        protected virtual unsafe void Dispose(bool c)
        {
            // The managed and finalizer paths do the same release; both null the pointer so the
            // release is never repeated.
            if (c)
            {
                CacheClear();
                if (m_pOrderByValue != null)
                    Module1.ReleaseHandle((GisIDisposable*)m_pOrderByValue);
                m_pOrderByValue = null;
            }
            else
            {
                FinalizeCore();
            }
        }
        /// <summary>
        /// Implement the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit dispose the native hold is already gone, so the finalizer must not
            // run again.
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// A holder for a Property Definition; used so that it's easier to maintain the FDO lifetime in sorted lists.
    /// </summary>
    internal class PropertyDefItem : IDisposable
    {
        /// <summary>Position in the colection</summary>
        private Int16 m_nItem;
        /// <summary>How we get a reference to it</summary>
        unsafe FdoPropertyDefinition* m_pDef;
        /// <summary>
        /// Default constructor
        /// </summary>
        protected PropertyDefItem()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="nItem">index into collection</param>
        /// <param name="pdef">FDO def object</param>
        public unsafe PropertyDefItem(Int16 nItem, FdoPropertyDefinition* pdef)
        {
            // m_nItem is the position in the source collection and is kept so that an item sorted
            // elsewhere can still map back to that position.
            m_nItem = nItem;
            m_pDef = pdef;
            // The item holds its own reference to the definition until Dispose or the finalizer
            // calls ReleaseHandle. A null definition is stored and never released.
            if (pdef != null)
                Module1.AddRefInterface((GisIDisposable*)pdef);
        }
        /// <summary>
        /// C++ destructor
        /// </summary>
        private unsafe void DisposeCore()
        {
            if(m_pDef != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pDef);
            m_pDef = null;
        }
        /// <summary>
        /// C++ finalizer
        /// </summary>
        private unsafe void FinalizeCore()
        {
            if (m_pDef != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pDef);
            m_pDef = null;
        }
        /// <summary>
        /// C++ GetPropertyDefinition
        /// </summary>
        /// <returns></returns>
        public unsafe FdoPropertyDefinition* GetPropertyDefinition()
        {
            // Every caller gets its own hold on the returned definition and is responsible for
            // giving it up; the item's own hold is not passed on.
            if(m_pDef != null)
                Module1.AddRefInterface((GisIDisposable*)m_pDef);
            return m_pDef;
        }
        /// <summary>
        /// C++ GetNItem
        /// </summary>
        /// <returns></returns>
        public Int16 GetNItem()
        {
            return m_nItem;
        }
        /// <summary>
        /// Implement the IDisposable interface
        /// </summary>
        /// <param name="c"></param>
        protected virtual unsafe void Dispose(bool c)
        {
            if (c)
            {
                if (m_pDef != null)
                    Module1.ReleaseHandle((GisIDisposable*)m_pDef);
                m_pDef = null;
            }
            else
            {
                FinalizeCore();
            }
        }
        /// <summary>
        /// Implement the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // The definition has already been released, so the finalizer is suppressed to keep it
            // from being released twice.
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// A custom ToolStripControlHost for a tree-type combobox.
    /// </summary>
    internal partial class DataNameComboBoxTree : ToolStripControlHost
    {
        /// <summary>Dictionary of data names to tree nodes</summary>
        Dictionary<DataName, TreeNode> m_rdictNameNodes;

        #region Design and Implementation Notes
        // The m_LayersNode exists only if one or more layer data names are defined.
        // The m_DataTablesNode exists only if one or more data table data names are defined.
        // The Text of the respective nodes can be translated for other languages.
        // Variables are retained to help with the selection and allow the control to be cleared.
        #endregion

        #region Local Definitions
        /// <summary>Layers node, expanded by default</summary>
        TreeNode m_LayersNode;
        /// <summary>Data tables node</summary>
        TreeNode m_DataTablesNode;
        /// <summary>Node that represents the selected name, may be different after an update due to sort order</summary>
        TreeNode m_SelectedNode;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DataNameComboBoxTree()
            : base(new ComboBoxTree())
        {
            m_rdictNameNodes = new Dictionary<DataName, TreeNode>();
            this.AutoSize = false;
            // Only leaf nodes can be chosen, so the Layers and Data Tables group nodes and other
            // non-name nodes are never the selection.
            ComboTree.AbsoluteChildrenSelectableOnly = true;
            ComboTree.Size = this.Size;
            ComboTree.AutoExpand = false; // simplification to avoid having to look at what's selected before setting populated boolean class variables
            ComboTree.FullPathText = false;
        }

        /// <summary>
        /// SelectionChanged event declaration
        /// </summary>
        public event EventHandler SelectionChanged;

        #region Public Methods
        /// <summary>
        /// Set the selected item, must already be in the control.
        /// To clear the selection, set the property to null.
        /// </summary>
        public DataName SelectedItem
        {
            get
            {
                DataName rName = null;
                foreach (KeyValuePair<DataName, TreeNode> pair in m_rdictNameNodes)
                    if (pair.Value == m_SelectedNode)
                        rName = pair.Key;
                return rName;
            }
            set
            {
                TreeNode rNode = null;
                if (null != value)
                {
                    // An unknown name leaves rNode null, so the selection is cleared rather than
                    // throwing.
                    m_rdictNameNodes.TryGetValue(value, out rNode);
                }
                ComboTree.SelectedNode = rNode;
                if (null == rNode)
                    ComboTree.Text = string.Empty; // don't leave the prior text
                else
                    ComboTree.Text = rNode.Text;
            }
        }
        /// <summary>
        /// Clear all existing items and reset internal variables
        /// </summary>
        public void Clear()
        {
            m_rdictNameNodes.Clear();
            ComboTree.Nodes.Clear();
            ComboTree.Text = string.Empty;
            m_LayersNode = null;
            m_DataTablesNode = null;
            m_SelectedNode = null;
        }
        /// <summary>
        /// Add an array of items.
        /// </summary>
        public void AddRange(DataName[] names)
        {
            if (null != names)
            {
                for (int nIndex = 0; nIndex < names.Length; ++nIndex)
                {
                    Add(names[nIndex]);
                }
            }
        }
        /// <summary>
        /// Add one tree node; must not already exist.
        /// </summary>
        public void Add(DataName name)
        {
            if (null != name)
            {
                TreeNode rNode;
                if(IsTable(name))
                {
                    rNode = AddTable(name);
                }
                else
                {
                    if (null == m_LayersNode)
                    {
                        // The Layers group is created on the first layer name and always goes to
                        // index 0, so it sits above the Data Tables group whatever the text sorts
                        // to.
                        TreeNode rLayersNode = ComboTree.Nodes.Insert(0, GridApp.GetGridResString("StringMapDataGridComboDataLayers"));
                        m_LayersNode = rLayersNode;
                        // Layers start expanded. The Data Tables group has no such step.
                        rLayersNode.Expand();
                    }
                    rNode = AddSortedNode(m_LayersNode.Nodes, name.ToString());
                }
                if (null != rNode)
                {
                    // Duplicate names are not added to the map twice, but a second tree node is
                    // still made for them. Callers must not add the same name twice.
                    if (false == m_rdictNameNodes.ContainsKey(name))
                    {
                        m_rdictNameNodes.Add(name, rNode);
                    }
                }
            }
        }
        /// <summary>
        /// Remove an item.
        /// </summary>
        public void Remove(DataName name)
        {
            TreeNode rNode = null;
            if (null != name)
            {
                if (m_rdictNameNodes.TryGetValue(name, out rNode))
                {
                    // The selection check is made before the node is removed, while the reference
                    // can still be compared.
                    bool bCleared = (m_SelectedNode == rNode);
                    // Removing a leaf also removes any group above it that is left empty, and
                    // clears m_LayersNode or m_DataTablesNode, so the next Add rebuilds the group.
                    RemoveEmptyToRoot(rNode);
                    m_rdictNameNodes.Remove(name);
                    if (bCleared)
                    {
                        ComboTree.Text = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// Update a display name without any other change.
        /// </summary>
        public void SetItemText(DataName name)
        {
            TreeNode rNode = null;
            if (null != name)
            {
                if (m_rdictNameNodes.TryGetValue(name, out rNode))
                {
                    // The node keeps its place in the tree, so a new name can end up out of sort
                    // order until the list is rebuilt.
                    rNode.Text = name.ToString();
                    if (rNode == m_SelectedNode)
                    {
                        ComboTree.Text = name.ToString();
                    }
                }
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Forward events to our event handler.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Group nodes are not in the map, so picking one is ignored; a null selection still
            // goes through so that clearing is reported.
            if (null == ComboTree.SelectedNode || m_rdictNameNodes.ContainsValue(ComboTree.SelectedNode))
            {
                // The event fires only on a real change, so a drop-down close with the same node
                // raises nothing.
                if (m_SelectedNode != ComboTree.SelectedNode)
                {
                    m_SelectedNode = ComboTree.SelectedNode;
                    if (null != SelectionChanged)
                        SelectionChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Re-evaluate the selection when the dropdown closes.
        /// </summary>
        private void OnDropDownClosed(object sender, EventArgs e)
        {
            // Closing the drop-down is treated as a selection change so that a choice made while
            // it was open is picked up.
            OnSelectionChanged(sender, e);
        }
        /// <summary>C++ ComboTree property, cast from base</summary>
        protected ComboBoxTree ComboTree
        {
            get
            {
                // The hosted control is always the ComboBoxTree passed to the base constructor.
                return Control as ComboBoxTree;
            }
        }
        /// <summary>
        /// Override to wire up our event handlers
        /// </summary>
        /// <param name="c"></param>
        protected override void OnSubscribeControlEvents(Control c)
        {
            base.OnSubscribeControlEvents(c);
            ComboBoxTree combo;
            combo = c as ComboBoxTree;
            // Handlers are added here and removed in OnUnsubscribeControlEvents; the two must stay
            // in step or the handlers will fire twice.
            combo.SelectionChanged += new System.EventHandler(OnSelectionChanged);
            combo.DropDownClosed += new System.EventHandler(OnDropDownClosed);
        }
        /// <summary>
        /// Override to unwire up our event handlers
        /// </summary>
        protected override void OnUnsubscribeControlEvents(Control c)
        {
            base.OnUnsubscribeControlEvents(c);
            ComboBoxTree combo;
            combo = c as ComboBoxTree;
            combo.SelectionChanged -= new System.EventHandler(OnSelectionChanged);
            combo.DropDownClosed -= new System.EventHandler(OnDropDownClosed);
        }
        /// <summary>C++ IsTable method, nothing more</summary>
        private bool IsTable(DataName name)
        {
            return ((name is DataTableName) ? true : false);
        }
        /// <summary>
        /// Get an existing tree node or create a new tree node that isn't a data name.
        /// </summary>
        /// <param name="nodes">TreeNodeCollection to search</param>
        /// <param name="strText">Text string to match</param>
        /// <returns></returns>
        private TreeNode GetCreateNonNameNode(TreeNodeCollection nodes, string strText)
        {
            TreeNode rFound = null;
            foreach (TreeNode rChild in nodes)
            {
                // Nodes that stand for data names are skipped, so a group is never merged with a
                // leaf that happens to have the same text.
                if (false == m_rdictNameNodes.ContainsValue(rChild))
                {
                    if (rChild.Text == strText)
                    {
                        rFound = rChild;
                        break;
                    }
                }
            }
            if (null == rFound)
            {
                rFound = AddSortedNode(nodes, strText);
            }
            return rFound;
        }
        /// <summary>
        /// Insert a new node before the first node whose text sorts after the given text.
        /// </summary>
        private TreeNode AddSortedNode(TreeNodeCollection nodes, string strText)
        {
            TreeNode rFound = null;
            foreach (TreeNode rChild in nodes)
            {
                // The first child that sorts strictly after the text marks the insert point, so
                // equal texts keep the order they were added in. For example, adding "B" to A, C
                // goes before C.
                if (string.Compare(rChild.Text, strText, StringComparison.CurrentCulture) > 0)
                {
                    rFound = rChild;
                    break;
                }
            }
            TreeNode rCreated;
            if (null == rFound)
            {
                rCreated = nodes.Add(strText);
            }
            else
            {
                // Insert puts the new node at the index the found child had, pushing that child
                // down.
                rCreated = nodes.Insert(nodes.IndexOf(rFound), strText);
            }
            return rCreated;
        }
        /// <summary>
        /// Remove nodes up to the root that do not have any children
        /// </summary>
        /// <param name="node"></param>
        private void RemoveEmptyToRoot(TreeNode node)
        {
            TreeNode rItem = node;
            // The loop climbs only while a node has no children, so a group that still holds other
            // names stops the removal.
            while (null == rItem.FirstNode)
            {
                TreeNode rParent = rItem.Parent;
                // The group references are cleared before the node goes, so Add and Clear never
                // use a removed node.
                if (rItem == m_DataTablesNode)
                    m_DataTablesNode = null;
                if (rItem == m_LayersNode)
                    m_LayersNode = null;
                ComboTree.Nodes.Remove(rItem);
                rItem = rParent;
                if (null == rItem)
                    break;
            }
        }
        #endregion
    }

}
