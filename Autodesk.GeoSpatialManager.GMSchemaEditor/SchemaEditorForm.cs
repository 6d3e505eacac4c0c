/*
 * Runs a single, reused schema editor dialog that shows a data store's feature schemas as a tree
 * and opens an editing control in the right pane for the selected node. Each of the three static
 * factory methods creates or reuses the instance, sets the provider type, mode, capabilities and
 * spatial contexts, wraps native pointers in managed collections and rebuilds the tree from them.
 * Before a selection changes, CheckDialog may commit, cancel or veto edits in the open control.
 * After the change, ShowDetail asks the action manager for an "edit" action unless guard flags set
 * during tree rebuilding or control removal suppress it. Toolbar buttons and context menu items
 * create other named actions on the same manager. Apply refuses to close while classes depend on
 * each other in a cycle; callers then read the edited collections and a sorted schema sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Autodesk.GeoSpatialManager.GMSchemaEditor.UtilityClass;
using Autodesk.GeoSpatialManager.GMSchemaEditor.SupportClass;
using Autodesk.GeoSpatialManager.GMSchemaEditor.WindowsControls;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections.Capabilities;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Commands.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public partial class SchemaEditorForm
        : Form
    {
        #region SchemaEditorForm Member Variables

        /// <summary>
        /// Static, so the value set by one factory call stays in place until a later call changes
        /// it; it starts as SchemaFile.
        /// </summary>
        static FdoProviderType _providerType = FdoProviderType.SchemaFile;
        private static string _providerName;
        private SchemaEditorMode _editorMode;
        /// <summary>
        /// Spatial context names passed to EditSchemaInstance; every factory method clears the list
        /// first.
        /// </summary>
        private List<string> _spatialContext = new List<string>();
        /// <summary>
        /// The single form instance; it is created lazily and never reset, so state from an earlier
        /// opening remains unless a factory method overwrites it.
        /// </summary>
        private static SchemaEditorForm _instance = null;
        /// <summary>
        /// True only while RealRemoveUserControl clears the workspace, so ShowDetail ignores the
        /// selection changes that clearing causes.
        /// </summary>
        private bool _isRemoveUserControl = false;
        /// <summary>
        /// True only while updateTreeView rebuilds a subtree; together with _toExpand,
        /// _displayPanel and _dlgDisplayed it limits ShowDetail to at most one panel, and only for
        /// the node being expanded.
        /// </summary>
        private bool _isUpdateTreeView = false;
        private Item _toExpand = null;
        private bool _displayPanel;
        /// <summary>
        /// Reset at the start of each updateTreeView and set by ShowDetail once it has opened a
        /// control, which blocks a second control during the same rebuild.
        /// </summary>
        private bool _dlgDisplayed = false;
        /// <summary>
        /// Static capabilities read by other code through ProviderCapabilities; they start with no
        /// underlying capability objects and are replaced by SetManagedCapabilities on every
        /// factory call.
        /// </summary>
        static private Capabilities ControlCapabilities = new Capabilities(null, null, null);



        #endregion



        #region FdoProviderType Enum

        /// <summary>
        /// Provider kinds that GetProviderType derives from a provider name; SchemaFile is the
        /// fallback when no other kind matches.
        /// </summary>
        public enum FdoProviderType
        {
            Oracle,
            Shp,
            Sdf,
            SqlServer,
            MySql,
            ArcSDE,
            SchemaFile
        }

        #endregion

        #region Property

        public static FdoProviderType ProviderType
        {
            get
            {
                return _providerType;
            }
        }

        public SchemaEditorMode EditorMode
        {
            get
            {
                return _editorMode;
            }
        }

        /// <summary>
        /// Returns a new array on every read, so callers cannot change the internal list.
        /// </summary>
        public string[] SpatialContext
        {
            get
            {
                return _spatialContext.ToArray();
            }
        }

        public static Capabilities ProviderCapabilities
        {
            get
            {
                return ControlCapabilities;
            }
        }

        #endregion

        #region Private constructor

        /// <summary>
        /// Private, so instances come only from Instance and the three factory methods.
        /// </summary>
        private SchemaEditorForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Static constructor

        /// <summary>
        /// Returns the shared instance without touching its mode, provider or tree, unlike the
        /// factory methods.
        /// </summary>
        public static SchemaEditorForm Instance()
        {
            if (_instance == null)
            {
                _instance = new SchemaEditorForm();
            }
            return _instance;
        }

        /// <summary>
        /// The order of steps matters here: capabilities set the apply button first, and building
        /// the tree afterwards may override that for an empty or newly added schema collection. The
        /// target node can be looked up only after the tree exists. Selecting it raises the tree's
        /// BeforeSelect and AfterSelect events, so CheckDialog and ShowDetail run as they do for a
        /// user click.
        /// </summary>
        public static SchemaEditorForm EditSchemaInstance(string providerName, IntPtr schemaCollection, IntPtr schemaMappingCollection, IntPtr schemaCapabilities, IntPtr geometryCapabilities, IntPtr connectionCapabilities, ArrayList lstSpatialContxt, string targetElement)
        {
            if (_instance == null)
            {
                _instance = new SchemaEditorForm();
            }
            // Runs on every factory call, not only when the instance is first created.
            Item.InitializeItemMapping();

            _instance.SetProvider(providerName);
            _instance._editorMode = SchemaEditorMode.Edit_Schema_Mode;
            _instance.SetUnmanagedCapabilities(connectionCapabilities, schemaCapabilities, geometryCapabilities);
            _instance._spatialContext.Clear();     //Only keep one Spatial context name each time
            foreach (String sc in lstSpatialContxt)
                _instance._spatialContext.Add(sc);
            _instance.SetUnmanagedSchma(schemaCollection, schemaMappingCollection);
            // targetElement holds dot-separated node names; when it is null or any name fails to
            // match, the current selection is left as it is.
            ItemTreeNode target = _instance.GetNodeFromElementNames(targetElement);
            if (target != null)
            {
                _instance.treeViewSchemas.SelectedNode = target;
            }

            return _instance;

        }

        /// <summary>
        /// Reverse engineering gets capabilities built from null objects and no spatial contexts,
        /// but it still loads both the schema and the mapping collections.
        /// </summary>
        public static SchemaEditorForm ReverseEngineerInstance(string providerName, IntPtr schemaCollection, IntPtr schemaMappingCollection)
        {
            if (_instance == null)
            {
                _instance = new SchemaEditorForm();
            }
            Item.InitializeItemMapping();
            
            _instance.SetProvider(providerName);
            _instance._editorMode = SchemaEditorMode.ReverseEngineering_Mode;
            _instance.SetManagedCapabilities(null, null, null);
            _instance._spatialContext.Clear();
            _instance.SetUnmanagedSchma(schemaCollection, schemaMappingCollection);
            return _instance;
        }

        /// <summary>
        /// Schema-file editing sets the static provider type directly, leaves ProviderName at
        /// whatever an earlier call set, and passes no mapping collection, so
        /// ReturnedPhysicalSchemaMappingCollection depends on how DataStore handles a null mapping.
        /// </summary>
        public static SchemaEditorForm EditSchemaFileInstance(IntPtr schemaCollection)
        {
            if (_instance == null)
            {
                _instance = new SchemaEditorForm();
            }
            Item.InitializeItemMapping();
            
            _providerType = FdoProviderType.SchemaFile ;
            _instance._editorMode = SchemaEditorMode.Edit_SchemaFile_Mode;
            _instance.SetManagedCapabilities(null, null, null);
            _instance._spatialContext.Clear();
            _instance.SetManagedSchema(ObjectFactory.CreateFeatureSchemaCollection(schemaCollection, false), null);
            return _instance;
        }
        #endregion

        #region Sets capabilities and schema
    
        /// <summary>
        /// Wraps the three native capability pointers in managed objects and passes them on in the
        /// order connection, schema, geometry.
        /// </summary>
        private void SetUnmanagedCapabilities(
            IntPtr connectionCapabilitiesPtr,
            IntPtr schemaCapabilitiesPtr,
            IntPtr geometryCapabilitiesPtr)
        {
            SetManagedCapabilities(
                ObjectFactory.CreateIConnectionCapabilities(connectionCapabilitiesPtr, false),
                ObjectFactory.CreateISchemaCapabilities(schemaCapabilitiesPtr, false),
                ObjectFactory.CreateIGeometryCapabilities(geometryCapabilitiesPtr, false));
        }

        /// <summary>
        /// Wraps the native schema and mapping collection pointers, then rebuilds the tree from
        /// them.
        /// </summary>
        private void SetUnmanagedSchma(
            IntPtr inputSchemaCollectionsPtr, 
            IntPtr inputSchemaMappingCollectionsPtr)
        {
            SetManagedSchema(
                ObjectFactory.CreateFeatureSchemaCollection(inputSchemaCollectionsPtr, false),
                ObjectFactory.CreatePhysicalSchemaMappingCollection(inputSchemaMappingCollectionsPtr, false));
        }

        /// <summary>
        /// Lowercases the name and matches substrings in a fixed order, so the first keyword found
        /// wins. For example, "Provider.SDF.3" becomes "provider.sdf.3", which contains "sdf" and
        /// gives Sdf, while a name containing both "oracle" and "sdf" gives Oracle because Oracle
        /// is checked earlier. providerName must not be null, because ToLower is called on it.
        /// </summary>
        public static FdoProviderType GetProviderType(string providerName)
        {
            providerName = providerName.ToLower();
            if (-1 != providerName.IndexOf("arcsde"))
            {
                return FdoProviderType.ArcSDE;
            }
            else if (-1 != providerName.IndexOf("mysql"))
            {
                return FdoProviderType.MySql;
            }
            else if (-1 != providerName.IndexOf("oracle") )
            {
                return FdoProviderType.Oracle;
            }
            else if (-1 != providerName.IndexOf("sdf"))
            {
                return FdoProviderType.Sdf;
            }
            else if (-1 != providerName.IndexOf("shp"))
            {
                return FdoProviderType.Shp;
            }
            else if (-1 != providerName.IndexOf("sqlserver"))
            {
                return FdoProviderType.SqlServer;
            }
                // Any name matching none of the keywords, including an empty one, is treated as a
                // schema file.
                return FdoProviderType.SchemaFile;
        }

        /// <summary>
        /// Replaces the shared static capabilities, so every later reader of ProviderCapabilities
        /// sees the new provider's values; the apply button follows schema-modification support.
        /// </summary>
        private void SetManagedCapabilities(
            IConnectionCapabilities connectionCapabilities, 
            ISchemaCapabilities schemaCapabilities,
            IGeometryCapabilities geometryCapabilities)
        {
            ControlCapabilities = new Capabilities(connectionCapabilities, schemaCapabilities, geometryCapabilities);
            this.applyButton.Enabled = ProviderCapabilities.SupportsSchemaModification;
        }

        private void SetManagedSchema(
            FeatureSchemaCollection inputSchemaCollections, 
            PhysicalSchemaMappingCollection inputSchemaMappingCollections)
        {
            InitSchemaTreeView(inputSchemaCollections, inputSchemaMappingCollections);
        }

        /// <summary>
        /// Updates both static provider fields together, so ProviderName and ProviderType stay
        /// consistent for this provider.
        /// </summary>
        private void SetProvider(string providerName)
        {
            _providerName = providerName;
            _providerType = GetProviderType(providerName);

        }

        static public string ProviderName 
        {
            get
            {
                return _providerName;
            }
            set
            {
                _providerName = value;
            }
        }

        #endregion

        #region Fires events

        // Create a delegate as the event handler.
        // When defining the event, you use a delegate to specify the signature
        // of the event, so the compiler knows what parameters to look for in methods
        // that subscribe to this event.

        // Define the event signature.
        public delegate string GetHelp();

        // Define the event (the public event declaration is on the "class level").
        public event GetHelp GetHelpPath;

        #endregion

        #region Fills the whole dialog container

        /// <summary>
        /// Rebuilds the whole tree from a schema collection. Any control open in the workspace is
        /// discarded without the unsaved-change prompt.
        /// </summary>
        private void InitSchemaTreeView(
            FeatureSchemaCollection schemaCollection,
            PhysicalSchemaMappingCollection schemaMappingCollection)
        {
            // close workspace's children windows
            workspace.Controls.Clear();

            // close tree view & node
            treeViewSchemas.SelectedNode = null;
            treeViewSchemas.Nodes.Clear();
            // The collection is treated as editable when it is null, is empty, or its first schema
            // is in the Added state (for example, a collection holding one newly created schema).
            // In that case modification support is forced on and the apply button is enabled,
            // whatever the provider reported.
            if (null == schemaCollection || 0 == schemaCollection.Count || (0 != schemaCollection.Count && SchemaElementState.Added == schemaCollection.get_RealTypeItem(0).ElementState))
            {
                ProviderCapabilities.SupportsSchemaModification = true;
                this.applyButton.Enabled = true;
            }

            if (null == schemaCollection)
            {
                schemaCollection = new FeatureSchemaCollection(null);
                // With no collection the root fields are cleared, so later code that reads
                // InternalRootNode, such as CurrentSchemaCollection and the toolbar handlers,
                // needs a loaded collection.
                InternalRootItem = null;
                InternalRootNode = null;
            }
            else
            {
                // The root item wraps both collections under a localized display name; passing the
                // root itself as toExpand with displayPanel true makes the rebuild select the root
                // and open its panel once.
                Item item = new DataStore(null, LocalizedStrings.GetString("MainForm.RootNodeName"), "", schemaCollection, schemaMappingCollection);
                InternalRootItem = item;
                InternalRootNode = item.CreateTreeNode();
                treeViewSchemas.Nodes.Add(InternalRootNode);
                updateTreeView(InternalRootNode, InternalRootNode.Item, true);
            }
        }
        #endregion

        #region Event processing

        /// <summary>
        /// Closes with OK only when the class dependency resolver reports no cycles for the current
        /// data store. Otherwise the dialog stays open and the warning lists one cycle per line: a
        /// cycle reported as A, B, C is appended as a new line "A, B, C", with no comma after the
        /// last name.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            // the data store isn't allowed to have the circular schema dependency
            ClassDependencyResolver resolver = ClassDependencyResolver.Instance();
            List<List<string>> dependencyCycles = new List<List<string>>();
            // The cast requires a loaded root item; InternalRootItem is null when the tree was
            // built from a null collection.
            resolver.GetCircularDependency((DataStore)this.InternalRootItem, dependencyCycles);
            // If the data store doesn't have any circular dependency, exit the dialog box.
            if (0 == dependencyCycles.Count)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            // Otherwise, display all the detailed circular dependency list.
            // Each cycle item follow the sequence: A link to B, ..., and Z link to A.
            else
            {
                StringBuilder message = new StringBuilder(LocalizedStrings.GetString("SchemaEditorForm.WarnCircularDependency"));
                foreach (List<string> cycle in dependencyCycles)
                {
                    message.Append("\n");
                    for (int i = 0; i < cycle.Count; i++)
                    {
                        message.Append(cycle[i]);
                        message.Append(i == (cycle.Count - 1) ? "" : ", ");
                    }
                }
                GMErrorHandler.Instance().HandleError(this, message.ToString());
                
            }
        }
        
        /// <summary>
        /// Sets Cancel explicitly as well, because RealRemoveUserControl can clear CancelButton
        /// while the dialog is open.
        /// </summary>
        private void dismissButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Display dialog

        /// <summary>
        /// Shows a control in the workspace, defaulting to a new Welcome control when dialog is
        /// null. If a control whose removal was deferred has the same type, Clone is called on it
        /// with the new control and it is kept in place and handed back through the ref parameter,
        /// so the workspace never holds two controls of that type. A deferred control of any other
        /// type is removed for real before the new control is docked to fill the workspace.
        /// </summary>
        public void DisplayDialog(ref BaseControl dialog)
        {
            if (dialog == null)
            {
                dialog = new Welcome(this);
            }

            BaseControl current = dialog;
            if (deletedControl != null && deletedControl.GetType() == dialog.GetType())
            {
                // a interrupted deletion is undone
                deletedControl.Clone(dialog);
                current = deletedControl;
                dialog = deletedControl;

            }
            else
            {
                if (deletedControl != null)
                {
                    // a interrupted deletion is forced to redo
                    RealRemoveUserControl(deletedControl);
                }
                current = dialog;
                ResetErrorMessage();

                current.Dock = DockStyle.Fill;
                workspace.Controls.Add(current);
            }
        }
        #endregion

        #region Remove user control

        /// <summary>
        /// Clearing the workspace can change the tree selection, so the selected node is saved
        /// first and put back afterwards; _isRemoveUserControl stops ShowDetail from opening a
        /// control during that time. The form's accept and cancel buttons are also cleared, so
        /// Enter and Esc no longer trigger apply or dismiss after a control has been removed.
        /// </summary>
        private void RealRemoveUserControl(UserControl control)
        {
            _isRemoveUserControl = true;
            deletedControl = null;
            ItemTreeView tmpCurrentSelectedTree = m_curSelectedTree;
            ItemTreeNode tmpCurrentNode = (ItemTreeNode)m_curSelectedTree.SelectedNode;
            workspace.Controls.Clear();

            m_curSelectedTree = tmpCurrentSelectedTree;
            tmpCurrentSelectedTree.SelectedNode = tmpCurrentNode;

            ResetErrorMessage();

            this.AcceptButton = null;
            this.CancelButton = null;

            _isRemoveUserControl = false;
        }

        public void ResetErrorMessage()
        {
        }

        public void DisplayWarningMessage(string message)
        {
            GMErrorHandler.Instance().HandleError(this, message);
        }

        public IGWS Gws
        {
            get
            {
                return null;
            }
        }

        
        /// <summary>
        /// With force the control leaves the workspace at once. Otherwise it is marked as having no
        /// logical or physical changes and kept as deletedControl, so the next DisplayDialog either
        /// reuses it (same type) or removes it.
        /// </summary>
        public void RemoveUserControl(BaseControl control, bool force)
        {
            if (force)
            {
                RealRemoveUserControl(control);
            }
            else
            {
                control.SetLogicalOrPhysicalChanged(false, false);
                deletedControl = control;
            }
        }
        #endregion

        #region Display message in error message box control

        public void DisplaySuccessMessage(string message)
        {
        }
        #endregion

        #region TreeView selecting logic control

        /// <summary>
        /// Detaches the item, removes its node from the top-level nodes and selects the node just
        /// before it. For example, removing the node at index 2 selects index 1, while removing
        /// index 0, or a node that IndexOf cannot find (-1), selects the new index 0. When nothing
        /// is left, ShowDetail shows the blank panel.
        /// </summary>
        public void removeSchemaNode(ItemTreeNode removeNode, bool displayPanel)
        {
            removeNode.Item.Detach();
            int deselectedNodeIndex = 0;
            int removeNodeCOllectedIndex = treeViewSchemas.Nodes.IndexOf(removeNode);
            if (removeNodeCOllectedIndex <= 0)
            {
                deselectedNodeIndex = 0;
            }
            else
            {
                deselectedNodeIndex = removeNodeCOllectedIndex - 1;
            }
            treeViewSchemas.Nodes.Remove(removeNode);
            if (treeViewSchemas.Nodes.Count > 0)
            {
                ItemTreeNode node = treeViewSchemas.Nodes[deselectedNodeIndex] as ItemTreeNode;
                treeViewSchemas.SelectedNode = node;
                updateTreeView(node, null, displayPanel);
            }
            else
            {
                ShowDetail();
            }
        }

        /// <summary>
        /// Sets the guard state that ShowDetail reads, removes "fake" placeholder children, then
        /// clears and rebuilds the node's children from its item. With a toExpand item the rebuild
        /// also expands and selects that item's node, which can show at most one panel. The flag is
        /// cleared afterwards, so selection changes later go through ShowDetail normally.
        /// </summary>
        public void updateTreeView(ItemTreeNode node, Item toExpand, bool displayPanel)
        {
            _isUpdateTreeView = true;
            _dlgDisplayed = false;
            _toExpand = toExpand;
            _displayPanel = displayPanel;
            // Placeholder items must be detached before Nodes.Clear drops their nodes, because
            // afterwards they can no longer be reached.
            checkTreeView(node);
            node.Nodes.Clear();
            if (toExpand == null)
            {
                redrawTree(node, node.Item);
            }
            else
            {
                redrawTree(node, node.Item, toExpand, true, displayPanel);
            }

            _isUpdateTreeView = false;
        }

        /// <summary>
        /// Looks at only the direct children of the node and compares each item's InternalName with
        /// "fake" using a case-sensitive match.
        /// </summary>
        public void checkTreeView(ItemTreeNode node)
        {
            for (int nodeIndex = 0; nodeIndex < node.Nodes.Count; nodeIndex++)
            {   
                if (((ItemTreeNode)node.Nodes[nodeIndex]).Item.InternalName.Equals("fake"))
                {
                    ((ItemTreeNode)node.Nodes[nodeIndex]).Item.Detach();
                    node.Nodes.Remove(node.Nodes[nodeIndex]);
                }
            }
        }

        /// <summary>
        /// Used to restore node for select item 
        /// </summary>
        public void redrawTree(ItemTreeNode node, Item item)
        {
            ItemTreeNode childNode = null;
            // Reuses the node when the item is the node's own item (the top call from
            // updateTreeView); otherwise it creates a child node. The walk is depth first, so a
            // root holding schema S with class C gets S under the root and C under S.
            if (node.Item.Equals(item))
            {
                childNode = node;
            }
            else
            {
                childNode = item.CreateTreeNode();
                node.Nodes.Add(childNode);
            }

            if (item.Children.Length != 0)
            {
                foreach (Item childItem in item.Children)
                {
                    redrawTree(childNode, childItem);
                }
            }
        }

        /// <summary>
        /// Used to update the treeview 
        /// </summary>
        public void redrawTree(ItemTreeNode node, Item item, Item toExpand, bool isSelect, bool displayPanel)
        {
            ItemTreeNode childNode = null;
            // Same rebuild as the two-argument overload, but it also sets each node's Text and
            // Name from the item name, and GetNodeFromElementNames matches against Name.
            if (node.Item.Equals(item))
            {
                childNode = node;
                childNode.Text = item.Name;
                childNode.Name = item.Name;	//For the node selection for the error message handling
            }
            else
            {
                childNode = item.CreateTreeNode();
                node.Nodes.Add(childNode);
                childNode.Text = item.Name;
                childNode.Name = item.Name;	//For the node selection for the error message handling
            }
            // The matching node is expanded and selected before its own children are added,
            // because children are added only by the recursion below.
            if (item.Equals(toExpand))
            {
                expandTreeNode(childNode, isSelect, displayPanel);
            }

            if (item.Children.Length != 0)
            {
                foreach (Item childItem in item.Children)
                {
                    redrawTree(childNode, childItem, toExpand, isSelect, displayPanel);
                }
            }
        }

        /// <summary>
        /// Expands every ancestor up to the top of the tree but not the node itself. The node is
        /// selected only when GetTreeView can resolve its key path; that selection raises
        /// BeforeSelect and AfterSelect, and displayPanel is passed on to the tree's Select.
        /// </summary>
        private void expandTreeNode(ItemTreeNode node, bool isSelect, bool displayPanel)
        {
            TreeNode ancestor = node.Parent;
            while (ancestor != null)
            {
                ancestor.Expand();
                ancestor = ancestor.Parent;
            }
            if (isSelect)
            {
                ItemTreeView tree = null;
                tree = GetTreeView(node);
                if (null != tree)
                {
                    tree.SelectedNode = node;
                    tree.Select(displayPanel);
                }
            }
        }

        /// <summary>
        /// Returns the key path from the root to the specified node.
        /// </summary>
        /// <param name="node">the node who's key path is required.</param>
        /// <param name="delimiter">the delimiter used to seperate items along the path.</param>
        private string GetKeyPath(ItemTreeNode node, char delimiter)
        {
            // Builds the path from the node upward, inserting each ancestor key and the delimiter
            // at the front; with keys R, S and C and '.', the class node gives "R.S.C".
            StringBuilder path = new StringBuilder(node.Item.Key);
            ItemTreeNode currentNode = (ItemTreeNode)node.Parent;
            while (currentNode != null)
            {
                path.Insert(0, currentNode.Item.Key + delimiter);
                currentNode = (ItemTreeNode)currentNode.Parent;
            }
            return path.ToString();
        }

        /// <summary>
        /// Returns the schema tree only when the node's key path resolves in it; otherwise it
        /// returns null and expandTreeNode selects nothing.
        /// </summary>
        public ItemTreeView GetTreeView(ItemTreeNode node)
        {
            String path = GetKeyPath(node, '.');
            if (null != getNodeFromKeyPath(treeviewSF, path))
            {
                return treeviewSF;
            }

            return null;
        }

        public void updateToolMenu()
        {
        }

        #region Fake control


        #endregion

        public void AddFakeTreeNode(ItemTreeNode treenode)
        {
        }

        public List<DataStore> getDataStoreList()
        {
            return null;
        }

        /// <summary>
        /// Get the ItemTreeNode from the specified element name.
        /// </summary>
        /// <param name="elemNames">The element name, e.g., "My_DataStore.MyClass.MyProperty"</param>
        private ItemTreeNode GetNodeFromElementNames(string elemNames)
        {
            // Matching starts among the root node's children, not at the root itself; each name is
            // compared with node.Name ignoring case. For example, "S.C" finds child S of the root,
            // then child C of S. Once a name fails to match, parentNode becomes null and the loop
            // stops.
            if (null == elemNames || null == rootNode)
            {
                return null;
            }

            string[] namesArray = elemNames.Split('.');
            int i = 0;
            ItemTreeNode parentNode = rootNode;
            ItemTreeNode currentNode = null;

            while (null != parentNode && i < namesArray.Length)
            {
                // Search the element node.
                currentNode = null;
                foreach (ItemTreeNode node in parentNode.Nodes)
                {
                    if (0 == string.Compare(node.Name, namesArray[i], true))
                    {
                        currentNode = node;
                        break;
                    }
                }

                parentNode = currentNode;   // got a node then find its child in next loop.
                ++i;
            }

            // Holds the node matched by the last name, or null if any name failed to match.
            return parentNode;
        }

        /// <summary>
        /// Splits the path at each '.' and descends one level per key, comparing Item.Key exactly.
        /// For "R.S.C" it finds R among the top-level nodes, S among R's children, and returns C.
        /// When the last key matches nothing, it returns null.
        /// </summary>
        public ItemTreeNode getNodeFromKeyPath(ItemTreeView tree, string path)
        {

            string upstreampath = path;
            TreeNodeCollection currentLevel = tree.Nodes;
            ItemTreeNode foundNode = null;
            int index = -1;
            do
            {
                index = upstreampath.IndexOf(".");
                string keyName = null;
                // index 0 (a path starting with '.') is treated like no dot: the rest of the path
                // becomes the key and the loop ends.
                if (index > 0)
                {
                    keyName = upstreampath.Substring(0, index);
                    upstreampath = upstreampath.Substring(index + 1);
                }
                else
                {
                    keyName = upstreampath;
                    upstreampath = "";
                }
                foreach (ItemTreeNode currentNode in currentLevel)
                {
                    if (currentNode.Item.Key.Equals(keyName))
                    {
                        if (upstreampath.Equals(""))
                        {
                            return currentNode;
                        }
                        else
                        {
                            currentLevel = currentNode.Nodes;
                            break;
                        }
                    }
                }
            }
            while (index > 0);
            return foundNode;
        }

        /// <summary>
        /// The root is checked by comparing key path strings before any tree walk; every other path
        /// is resolved in the current tree.
        /// </summary>
        public ItemTreeNode getNodeFromKeyPath(string path)
        {
            if (IsRootPath(path))
            {
                return InternalRootNode;
            }
            else
            {
                ItemTreeNode findNode = null;
                if (null != (findNode = getNodeFromKeyPath(CurrentSelectedTreeView, path)))
                {
                    return findNode;
                }
            }
            return null;
        }

        private bool IsRootPath(string path)
        {
            bool haveFound = false;
            // Returns false when there is no root; otherwise the path must equal the root's key
            // path exactly, with case counted.
            if (null != InternalRootNode && 0 == string.Compare(path, InternalRootNode.Item.GetKeyPath('.')))
            {
                haveFound = true;
            }
            return haveFound;
        }
        public void DisplayErrorMessage(string message)
        {
            GMErrorHandler.Instance().HandleError(this, message);
        }
        #endregion

        #region show detail

        /// <summary>
        /// check if proceed when switch window .
        /// </summary>
        public bool CheckDialog()
        {
            // Lets selection changes and toolbar actions go ahead only when the open control's
            // edits are settled. With unsaved changes the user is asked, with the item name put in
            // place of $(ItemName). Yes commits and defers removal of the control, but a failed
            // commit returns false; No cancels the edits and keeps the control; any other answer
            // returns false. An unchanged control is deferred for removal. The saved selection is
            // put back before returning.
            ItemTreeNode selectedNode = (ItemTreeNode)m_curSelectedTree.SelectedNode;
            ItemTreeView selectedTree = m_curSelectedTree;
            bool ok = true;
            if (workspace.Controls.Count > 0)
            {
                BaseControl source = (BaseControl)workspace.Controls[0];
                if (source.IsChanged)
                {
                    DialogResult tdr = GMErrorHandler.Instance().HanldeYesNo(this, LocalizedStrings.GetString("MainForm.AutoSaveMessage").Replace("$(ItemName)", source.SourceItem.Name));
                    
                    if (tdr == DialogResult.Yes)
                    {
                        if (!source.Commit())
                        {
                            ok = false;
                        }
                        else
                        {
                            RemoveUserControl(source, false);
                        }
                    }
                    else if (tdr == DialogResult.No)
                    {
                        source.Cancel();
                    }
                    else
                    {
                        ok = false;
                    }
                }
                else
                {
                    RemoveUserControl(source, false);
                }
            }
            // Prompting and deferring can disturb the selection, so it is reassigned; the
            // m_curSelectedTree setter ignores its value, so only the SelectedNode assignment has
            // an effect.
            m_curSelectedTree = selectedTree;
            m_curSelectedTree.SelectedNode = selectedNode;

            return ok;
        }

        /// <summary>
        /// Show the control displaying the detail.
        /// </summary>
        private void ShowDetail()
        {
            ItemTreeNode currentNode = (ItemTreeNode)m_curSelectedTree.SelectedNode;
            

            if (currentNode != null)
            {
                // Panel2 is the workspace, so a control already open for the same item is kept and
                // nothing is reopened.
                if (splitContainer.Panel2.Controls.Count != 0)
                {
                    BaseControl control = (BaseControl)workspace.Controls[0];
                    if (control.SourceItem != null && control.SourceItem.Equals(currentNode.Item))
                    {
                        return;
                    }
                }
                if (_isRemoveUserControl)
                {
                    return;
                }
                // During a rebuild a panel opens only for the toExpand item, only when
                // displayPanel is true, and only once per rebuild.
                if (_isUpdateTreeView)
                {
                    if (_toExpand == null)
                    {
                        return;
                    }
                    if (!_toExpand.Equals(currentNode.Item))
                    {
                        return;
                    }
                    if (!_displayPanel)
                    {
                        return;
                    }
                    if (_dlgDisplayed)
                    {
                        return;
                    }
                }
                // Set before the action runs, so a nested selection that the edit action causes
                // during the same rebuild cannot open a second panel.
                _dlgDisplayed = true;
                ActionManager.GetActionManager.CreateAction("edit", this, currentNode.Item, currentNode);
                ActionManager.GetActionManager.Execute();
            }
            else
            {
                // With no selected node, the blank panel is shown through the ref field, which
                // DisplayDialog may replace with a deferred control of the same type.
                DisplayDialog(ref blankPanel);
            }
        }
        /// <summary>
        /// Runs after every selection change, including ones made by code during rebuilds; whether
        /// a panel opens is left to ShowDetail's guards.
        /// </summary>
        private void treeViewSchemas_AfterSelect(object sender, TreeViewEventArgs e)
        {
            updateToolMenu();
            updateToolButtonStatus();
            ShowDetail();
        }


        /// <summary>
        /// Bit 0x04 allows New Schema on a data store node, 0x02 allows New Class on a schema node,
        /// and 0x01 allows New Property on a feature class node; each result is also gated by
        /// schema-modification support. For example, a provider without multiple-schema support
        /// whose data store already holds one schema gives flag 0, so New Schema is disabled. When
        /// the selection is not an ItemTreeNode, such as null, the buttons keep their previous
        /// state.
        /// </summary>
        private void updateToolButtonStatus()
        {
            bool modificationAllowded = ProviderCapabilities.SupportsSchemaModification;
            if (treeViewSchemas.SelectedNode is ItemTreeNode)
            {
                ItemTreeNode selectedItemNode = (ItemTreeNode)treeViewSchemas.SelectedNode;
                int toolButtonStatusFlag = 0;
                if (selectedItemNode is DataStoreNode)
                {
                    if (ControlCapabilities.SupportsMultipleSchema || 0 == selectedItemNode.Nodes.Count)
                    {
                        toolButtonStatusFlag |= 0x04;
                    }
                }
                else if (selectedItemNode is SchemaNode)
                {
                    if (ControlCapabilities.SupportMultipleClass || 0 == selectedItemNode.Nodes.Count)
                    {
                        toolButtonStatusFlag |= 0x02;
                    }
                }
                else if (selectedItemNode is FeatureClassNode)
                {
                    toolButtonStatusFlag |= 0x01;
                }
                DataStore root = (DataStore)((ItemTreeNode)treeViewSchemas.Nodes[0]).Item;

                toolStripButtonNewSchema.Enabled = ((toolButtonStatusFlag & 0x04)>0) && modificationAllowded;
                toolStripButtonNewClass.Enabled = ((toolButtonStatusFlag & 0x02)>0) && modificationAllowded;
                toolStripButtonNewProperty.Enabled = ((toolButtonStatusFlag & 0x01)>0) && modificationAllowded;

            }
        }
        #endregion

        #region manage all the treeview

        #region DataResource control
        /// <summary>
        /// Always returns the single schema tree; assignments are ignored.
        /// </summary>
        public ItemTreeView CurrentSelectedTreeView
        {
            get
            {
                return treeViewSchemas;
            }
            set
            {
            }
        }
        public ItemTreeView treeviewSF
        {
            get
            {
                return treeViewSchemas;
            }
            set
            {
            }
        }
        #endregion

        #region UserControl Ares
        // the container of the all the user controls
        private Panel workspace
        {
            // Panel2 of the split container; at most one detail control is expected in it, because
            // callers read Controls[0] as the current control.
            get
            {
                return splitContainer.Panel2;
            }
        }
        #endregion

        #region data item
        /// <summary>
        /// Reads always give the schema tree, so every assignment to this property in the class has
        /// no effect.
        /// </summary>
        private ItemTreeView m_curSelectedTree
        {
            get
            {
                return treeViewSchemas;	// No use anymore for the multiple selection
            }
            set
            {   // no use anymore ...
            }
        }

        #endregion
        #endregion

        #region Provide return Schema

        /// <summary>
        /// Returns the list that SchemaDependencyResolver.Sort computes from the current schema
        /// collection; it needs a loaded root, as CurrentSchemaCollection does.
        /// </summary>
        public List<int> ApplySchemaSequence
        {
            get
            {
                return SchemaDependencyResolver.Instance().Sort(CurrentSchemaCollection);
            }
        }

        /// <summary>
        /// Converts the root DataStore item to its schema collection with an explicit cast;
        /// InternalRootNode must be non-null, which holds only after a non-null collection was
        /// loaded.
        /// </summary>
        public FeatureSchemaCollection CurrentSchemaCollection
        {
            get
            {
                ItemTreeNode root = InternalRootNode;
                DataStore dataStore = (DataStore)root.Item;
                FeatureSchemaCollection fsc = (FeatureSchemaCollection)dataStore;

                return fsc;
            }
        }

        /// <summary>
        /// Exposes the native pointer of the edited collection, so native callers can read the
        /// result without copying it.
        /// </summary>
        public IntPtr CurrentSchemaCollectionPointer
        {
            get
            {
                return CurrentSchemaCollection.UnmanagedObject;
            }
        }

        /// <summary>
        /// Gets the mapping collection from the root DataStore through an explicit conversion, with
        /// the same need for a loaded root.
        /// </summary>
        public PhysicalSchemaMappingCollection ReturnedPhysicalSchemaMappingCollection
        {
            get
            {
                ItemTreeNode root = InternalRootNode;
                DataStore dataStore = (DataStore)root.Item;
                PhysicalSchemaMappingCollection psmc = (PhysicalSchemaMappingCollection)dataStore;

                return psmc;
            }
        }

        public IntPtr ReturnedPhysicalSchemaMappingCollectionPointer
        {
            get
            {
                return ReturnedPhysicalSchemaMappingCollection.UnmanagedObject;
            }
        }

        #endregion

        #region Export Schema File

        /// <summary>
        /// Exports the whole data store from the root node, whatever node is currently selected.
        /// </summary>
        private void toolStripButtonSaveSchemaFile_Click(object sender, EventArgs e)
        {
            ActionManager.GetActionManager.CreateAction("exportxml", this, InternalRootNode.Item, InternalRootNode);
            ActionManager.GetActionManager.Execute();
        }

        #endregion

        #region Context Menus

        /// <summary>
        /// Only right clicks on a node open a menu, and only when the provider allows schema
        /// changes.
        /// </summary>
        private void treeViewSchemas_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ItemTreeNode selectedNode = (ItemTreeNode)treeviewSF.GetNodeAt(e.X, e.Y);

                if (selectedNode != null && ProviderCapabilities.SupportsSchemaModification)
                {
                    handleContextMenus(treeviewSF, selectedNode, e);
                }
            }
        }

        /// <summary>
        /// Selects the clicked node first, so the menu's commands apply to it. If the open control
        /// has unsaved changes, it returns before showing anything. Schema.New is left out for a
        /// data store that already has a schema when multiple schemas are unsupported, and
        /// Class.New is left out in the same way for schemas. Each item's Name is the raw command,
        /// which the click handler matches on.
        /// </summary>
        private void handleContextMenus(ItemTreeView tree, ItemTreeNode node, MouseEventArgs e)
        {
            tree.SelectedNode = node;	//make sure the right claick menu to appear is for the correct node
            tree.Select();
            bool ok = true;
            contextMenu.Items.Clear();

            if (workspace.Controls.Count > 0)
            {
                BaseControl source = (BaseControl)workspace.Controls[0];
                if (source.IsChanged)
                {
                    return;
                }
            }

            if (ok)
            {
                string[] commandList = node.Item.EnumerateCommands();
                if (commandList != null)
                {
                    foreach (string command in commandList)
                    {
                        if (!(node is DataStoreNode && !ControlCapabilities.SupportsMultipleSchema && node.Nodes.Count >= 1 && command.Equals("Schema.New")))
                        {
                            if (!(node is SchemaNode && !ControlCapabilities.SupportMultipleClass && node.Nodes.Count >= 1 && command.Equals("Class.New")))
                            {
                                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                                menuItem.Name = command;
                                menuItem.Text = translateMenuText(command);
                                menuItem.Click += new EventHandler(treeContextMenuItem_Click);
                                contextMenu.Items.Add(menuItem);
                            }
                        }
                    }
                }
            }
            contextMenu.Show(tree, e.X, e.Y);
        }

        /// <summary>
        /// A non-empty localized string for the command wins. Otherwise the text is built from the
        /// parts before and after the last dot, verb first: "Class.New" gives "New Feature Class",
        /// "DataStore.Show" gives "Show Foreign Data Store" and "Edit.Rename" gives just "Rename".
        /// Without a localized string the command must contain a dot, since Substring with -1
        /// throws.
        /// </summary>
        private string translateMenuText(string command)
        {
            string ret = LocalizedStrings.GetString(command);
            if (ret.CompareTo("") != 0)
                return ret;

            string part1 = null;
            string part2 = null;

            int lastDotPos = command.LastIndexOf(".");

            switch (command.Substring(0, lastDotPos))
            {
            case "SF":
                part1 = "Schema File";
                break;
            case "DataResource":
                part1 = "Data Resource";
                break;
            case "DataStore":
                part1 = "Data Store";
                break;
            case "Class":
                part1 = "Feature Class";
                break;
            case "Edit":
                // if the part is "Edit", ignore it.
                part1 = null;
                break;
            default:
                part1 = command.Substring(0, lastDotPos);
                break;
            }

            switch (command.Substring(lastDotPos + 1))
            {
            case "SaveTo":
                part2 = "Save to";
                break;
            case "Show":
            case "Hide":
                part2 = command.Substring(lastDotPos + 1);
                part1 = "Foreign Data Store";
                break;
            case "ImportXMI":
                part2 = "Import XMI";
                break;
            case "ImportXML":
                part2 = "Import XML";
                break;
            case "ExportXML":
                part2 = "Export XML";
                break;
            default:
                part2 = command.Substring(lastDotPos + 1);
                break;
            }

            // part1 is null only for the "Edit" prefix, and the Show and Hide cases overwrite it
            // with the foreign data store label.
            if (part1 == null)
                return part2;
            else
                return part2 + " " + part1;
        }

        /// <summary>
        /// Dispatches on a substring of the item name, testing in a fixed order and taking the
        /// first match; for example, "Class.New" creates a "new" action for the selected node.
        /// Names containing none of the tested substrings do nothing.
        /// </summary>
        private void treeContextMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem mi = (ToolStripItem)sender;
            if (mi is ToolStripMenuItem)
            {
                ItemTreeNode selectedNode = (ItemTreeNode)m_curSelectedTree.SelectedNode;
                if (-1 != mi.Name.IndexOf(".New"))
                {
                    Item item = selectedNode.Item;
                    ActionManager.GetActionManager.CreateAction("new", this, item, selectedNode);
                    ActionManager.GetActionManager.Execute();
                }
                else if (-1 != mi.Name.IndexOf(".Edit"))
                {
                    Item item = selectedNode.Item;
                    ActionManager.GetActionManager.CreateAction("edit", this, item, selectedNode);
                    ActionManager.GetActionManager.Execute();
                }
                else if (-1 != mi.Name.IndexOf(".Delete"))
                {
                    ActionManager.GetActionManager.CreateAction("delete", this, selectedNode.Item, selectedNode);
                    ActionManager.GetActionManager.Execute();
                }
                else if (-1 != mi.Name.IndexOf(".ImportSchema"))
                {
                    ActionManager.GetActionManager.CreateAction("importschema", this, selectedNode.Item, selectedNode);
                    ActionManager.GetActionManager.Execute();
                }
                else if (-1 != mi.Name.IndexOf(".ImportXMI"))
                {
                    ActionManager.GetActionManager.CreateAction("importxmi", this, selectedNode.Item, selectedNode);
                    ActionManager.GetActionManager.Execute();
                }
                else if (-1 != mi.Name.IndexOf(".ImportXML"))
                {
                    ActionManager.GetActionManager.CreateAction("importxml", this, selectedNode.Item, selectedNode);
                    ActionManager.GetActionManager.Execute();
                }
                else if (-1 != mi.Name.IndexOf(".ExportXML"))
                {
                    ActionManager.GetActionManager.CreateAction("exportxml", this, selectedNode.Item, selectedNode);
                    ActionManager.GetActionManager.Execute();
                }
            }

        }
        #endregion

        #region SchemaRootNode

        /// <summary>
        /// Null when the tree was built from a null collection; the toolbar and return properties
        /// read it without a null check.
        /// </summary>
        public ItemTreeNode InternalRootNode
        {
            get
            {
                return rootNode;
            }
            set
            {
                rootNode = value;
            }
        }

        Item InternalRootItem
        {
            get
            {
                return rootItem;
            }
            set
            {
                rootItem = value;
            }
        }

        #endregion

        /// <summary>
        /// Settles the open control's edits first; a veto from CheckDialog cancels creating the
        /// schema.
        /// </summary>
        private void toolStripButtonNewSchema_Click(object sender, EventArgs e)
        {
            if (!CheckDialog())
            {
                return;
            }
            ActionManager.GetActionManager.CreateAction("new", this, InternalRootNode.Item, InternalRootNode);
            ActionManager.GetActionManager.Execute();
        }

        /// <summary>
        /// Cancelling keeps the node with the unsaved control selected, so the user never leaves an
        /// edit without committing, cancelling or explicitly staying.
        /// </summary>
        private void treeViewSchemas_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (!CheckDialog())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Does nothing unless a schema node is selected, matching the enabling rule in
        /// updateToolButtonStatus.
        /// </summary>
        private void toolStripButtonNewClass_Click(object sender, EventArgs e)
        {
            ItemTreeNode currentNode = (ItemTreeNode)m_curSelectedTree.SelectedNode;
            if (currentNode is SchemaNode)
            {
                if (!CheckDialog())
                {
                    return;
                }
                ActionManager.GetActionManager.CreateAction("new", this, currentNode.Item, currentNode);
                ActionManager.GetActionManager.Execute();
            }
        }

        /// <summary>
        /// Does nothing unless a feature class node is selected, as the 0x01 bit requires.
        /// </summary>
        private void toolStripButtonNewProperty_Click(object sender, EventArgs e)
        {
            ItemTreeNode currentNode = (ItemTreeNode)m_curSelectedTree.SelectedNode;
            if (currentNode is FeatureClassNode)
            {
                if (!CheckDialog())
                {
                    return;
                }
                ActionManager.GetActionManager.CreateAction("new", this, currentNode.Item, currentNode);
                ActionManager.GetActionManager.Execute();
            }
        }

        /// <summary>
        /// Starts a schema import on the root node without calling CheckDialog first, unlike the
        /// New buttons.
        /// </summary>
        private void toolStripButtonLoadSchemaFile_Click(object sender, EventArgs e)
        {
            ActionManager.GetActionManager.CreateAction("importschema", this, InternalRootNode.Item, InternalRootNode);
            ActionManager.GetActionManager.Execute();
        }

        /// <summary>
        /// The toolbar state is computed once on load, because the factory methods can select a
        /// node before the form is shown.
        /// </summary>
        private void SchemaEditorForm_Load(object sender, EventArgs e)
        {
            updateToolButtonStatus();
        }

        /// <summary>
        /// The map name comes from the GetHelpPath subscriber, or stays empty when there is none,
        /// and is passed with the fixed topic id to the host application's help.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            // call back autocad help function. The tree id "schema_editor_dialog_box" is defined in ACAD.chm
            string mapname = "";
            if (null != GetHelpPath)
            {
                // Execute any method attached.
                mapname = GetHelpPath();
            }
            Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(mapname, "schema_editor_dialog_box");
        }

        /// <summary>
        /// F1 and other help requests take the same path as the help button.
        /// </summary>
        private void SchemaEditorForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            helpButton_Click(sender, hlpevent);
        }

      
      }
}
