/*
 * Lets the user copy feature data between two connections chosen from a shared feature-source
 * collection, mapping source schemas, classes and properties to target names in two linked tree
 * views. IntializeConnection must fill the collection before the form loads, because the Load
 * handler reads it to build the connection lists. Picking a connection refreshes its version list
 * and tree. Clicking a target node opens an overlay drop-down whose choice is written back into
 * the mapping when it loses focus. Start, save and load all gather the checkbox options and tree
 * mappings into one shared BulkCopy object. A copy runs synchronously on the UI thread; the
 * copying flag, result fields and saved enable states carry its outcome to FinishCopy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Commands.LongTransaction;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Utilities.BulkCopy;
using Autodesk.Gis.Map.Data.Net;
using Autodesk.GeoSpatialManager.GMSchemaEditor;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    public partial class BulkCopyForm : Form 
    {
        /// <summary>
        /// Batch size for the copy. It is set in the constructor and set again before each copy, so
        /// it holds even if a loaded XML setting changed it.
        /// </summary>
        private const int DEFAULT_TRANSACTION_SIZE = 200;
        /// <summary>
        /// Pixel width given to the overlay drop-down, whatever the width of the node it covers.
        /// </summary>
        private const int TargetSelectionWidth = 200;
        /// <summary>
        /// Command code searched for in the target's command capabilities. Without it the copy is
        /// refused.
        /// </summary>
        private const int FeatureModifyCommand = 6;
        /// <summary>
        /// Feature-source collection owner. It is assigned only by IntializeConnection and read by
        /// every connection lookup.
        /// </summary>
        private IGWS gws;
        /// <summary>
        /// Shared copy settings object. Start, save and load all write into it, and the tree
        /// mapping step may replace it with the instance it returns.
        /// </summary>
        private BulkCopy bulkCopy;
        /// <summary>
        /// Overlay combo for naming a target node. InitDropDown rebuilds it for each click, so it
        /// is null until the first click and is null-checked before every Hide.
        /// </summary>
        private ComboBox TargetSelection; 
        /// <summary>
        /// Placeholder texts. One is always the last drop-down item, and they are blanked when
        /// selected so they never become stored names.
        /// </summary>
        static private string NewSchemaText = LocalizedStrings.GetString("BulckCopyForm.NewSchemaText");
        static private string NewClassText = LocalizedStrings.GetString("BulckCopyForm.NewClassText");
        static private string NewPropertyText = LocalizedStrings.GetString("BulckCopyForm.NewPropertyText");

        #region Delegate Event Definition

        public delegate void StartProgress(string title, string message);
        public delegate void EndProgress();
        public delegate string GetHelp();
        
        public event StartProgress ShowProgressDialog;
        public event EndProgress HideProgressDialog;
        /// <summary>
        /// Optional help-path provider. The help button calls it only when something is subscribed,
        /// otherwise it passes an empty path.
        /// </summary>
        public event GetHelp GetHelpPath;

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the designer controls, then a BulkCopy with the default batch size. The
        /// default-value controls start disabled. The wheel handler is attached here because the
        /// designer file hooks the other target-tree events but not MouseWheel.
        /// </summary>
        public BulkCopyForm()
        {
            InitializeComponent();

            bulkCopy = new BulkCopy();
            bulkCopy.TransactionSize = DEFAULT_TRANSACTION_SIZE;
            EnableDefaultValueSetting = false;

            this.targetTreeView.MouseWheel += new MouseEventHandler(targetTreeView_MouseWheel);
        }
        #endregion

        #region Copy
        /// <summary>
        /// Undoes what StartCopy set up. It restores controls and the cursor, and clears the
        /// copying flag so the form may close again. It then reports either the copied count or the
        /// captured exception, and shows the log only when the log holds something.
        /// </summary>
        private void FinishCopy()
        {
            EnableControls(true); //Enable disabled controls
            this.UseWaitCursor = false;
            copying = false;

            if (copySucceed)
            {
                ExceptionHandler.Handler.LogMessage(
                    string.Format(LocalizedStrings.GetString("BulkCopyForm.CopyCompleteMessge"), copiedNum));
            }
            else
            {
                ExceptionHandler.Handler.Push(exceptionCausedByCopy);
            }

            if (!LogFileHelper.Instance.IsEmpty)
            {
                DisplayLogFile();
            }
        }

        private bool copySucceed = true;

        /// <summary>
        /// Runs the copy and records its outcome instead of throwing it. Any exception is stored
        /// and copySucceed is cleared, so the caller can always go on to FinishCopy. The result
        /// fields are reset first so a previous run's count or error never leaks into this report.
        /// </summary>
        private void StartCopy()
        {
            this.UseWaitCursor = true;
            EnableControls(false);  // Disable controls when copying

            copiedNum = 0;
            copySucceed = true;
            exceptionCausedByCopy = null;
            copying = true;
            
            try
            {
                copiedNum = bulkCopy.Execute();
                

                // Due to the limitation of SHP and SDF provider
                // the connection must be closed and reopen
                // or infinite loop will occur!!!
                string providerName = bulkCopy.TargetConnection.ConnectionInfo.ProviderName;

                // Exact provider-name match, so the reopen happens only for these two names.
                if (providerName=="OSGeo.SDF.3.0" ||
                    providerName == "OSGeo.SHP.3.0")
                {
                    bulkCopy.TargetConnection.Close();
                    bulkCopy.TargetConnection.Open();
                }
            }
            catch (Exception e)
            {
                exceptionCausedByCopy = e;
                copySucceed = false;
            }
        }
        #endregion

        #region Private Method

        // When mouse wheel shifts, hide the drop down list
        private void targetTreeView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (TargetSelection != null)
            {
                TargetSelection.Hide();
            }
        }
        #region Target Tree popup menu

        /// <summary>
        /// Shows the target tree's context menu for the selected node. It finds the node's mapping
        /// record by its tree path, does nothing for records typed None, and shows the menu only
        /// when SetPopupMenu actually added an item.
        /// </summary>
        public void OnPopupMenu(object sender, int x, int y)
        {
            TreeNode selectedNode = this.targetTreeView.SelectedNode;
            if (selectedNode != null)
            {
                String path = SyncTree.Utility.GetNodePath(this.targetTreeView, selectedNode);
                ExtraInfoNode extraNode = ExtraInfoManager.Manager.Find(path);
                if (extraNode.Type == NodeType.None)
                {
                    return;
                }

                if (SetPopupMenu(extraNode))
                {
                    this.PopupMenu(sender, x, y);
                }
            }
        }

        /// <summary>
        /// Rebuilds the menu from scratch each time so items from a previous node never accumulate.
        /// Class nodes get an add-property item, and properties flagged new get a delete item.
        /// Anything else, including existing properties and schemas, returns false and no menu
        /// appears.
        /// </summary>
        private bool SetPopupMenu(ExtraInfoNode extraNode)
        {
            this.DestinationContextMenu.Items.Clear();
            
            if (extraNode.Type == NodeType.Class)
            {
                String add = LocalizedStrings.GetString("BulkCopyForm.AddPropertyMenu");
                this.DestinationContextMenu.Items.Add(add, null, this.OnAddProperty);
                return true;
            }

            if (extraNode.Type == NodeType.Property && extraNode.IsNew)
            {
                String del = LocalizedStrings.GetString("BulkCopyForm.DelPropertyMenu");
                this.DestinationContextMenu.Items.Add(del, null, this.OnDeleteProperty);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Assumes the target tree's selected node is still the one the menu was opened for. It
        /// looks up that node's record and lets CopyManager add a property to both trees.
        /// </summary>
        private void OnAddProperty(Object sender, EventArgs e)
        {
            TreeNode selectedNode = this.targetTreeView.SelectedNode;

            String path = SyncTree.Utility.GetNodePath(this.targetTreeView, selectedNode);
            ExtraInfoNode extraNode = ExtraInfoManager.Manager.Find(path);

            CopyManager.AddNewProperty(extraNode, this.sourceTreeView, this.targetTreeView);
        }

        private void OnDeleteProperty(Object sender, EventArgs e)
        {
            TreeNode selectedNode = this.targetTreeView.SelectedNode;

            String path = SyncTree.Utility.GetNodePath(this.targetTreeView, selectedNode);
            ExtraInfoNode extraNode = ExtraInfoManager.Manager.Find(path);
        }
        #endregion 

        /// <summary>
        /// Set-only switch that enables or disables the default-value type list and text box
        /// together.
        /// </summary>
        public bool EnableDefaultValueSetting
        {
            set
            {
                DefaultValueTypeList.Enabled = value;
                DefaultValue.Enabled = value;
            }
        }

        /// <summary>
        /// The sender must be a Control, because it is cast directly and used as the anchor for the
        /// menu at client coordinates x, y.
        /// </summary>
        public void PopupMenu(object sender, int x, int y)
        {
            this.DestinationContextMenu.Show((Control)sender, x, y);
        }

        /// <summary>
        /// Attaches the shared destination menu as the sender's own context menu. The sender must
        /// be a Control.
        /// </summary>
        public void SetPopupMenu(object sender)
        {
            ((Control)sender).ContextMenuStrip = this.DestinationContextMenu;
        }

        /// <summary>
        /// These accessors return the checkbox controls themselves, so callers can read or change
        /// their state directly.
        /// </summary>
        public CheckBox GetIgnoreInsertErrors()
        {
            return IgnoreInsertErrors;
        }

        public CheckBox GetIgnoreUnmatchedData()
        {
            return IgnoreUnmatchedData;
        }

        public CheckBox GetIgnoreCoordinateSystem()
        {
            return IgnoreCoordinateSystem;
        }

        /// <summary>
        /// Initialize Source and Target Connection
        /// </summary>
        private void InitConnection()
        {
            // Rebuilds both connection lists from the collection. A session is started on every
            // source to read its provider name. A name can end up in both lists, in one, or in
            // neither.
            IGWSFeatureSourceCollection col = gws.FeatureSourceCollection;

            sourceConnectionName.Items.Clear();
            targetConnectionName.Items.Clear();
            
            foreach (string str in col.Names)
            {
                IConnection connection=col.Find(str).StartSession().Connection;
                if(ValidateSourceConnection(connection))
                {
                    sourceConnectionName.Items.Add(str);
                }
                if (ValidateTargetConnection(connection))
                {
                    targetConnectionName.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// Replaces any earlier collection. The two lists are paired by index, so connections needs
        /// at least as many entries as connectionNames. Each source is connected before it is
        /// added.
        /// </summary>
        public IGWS IntializeConnection(List<string> connectionNames, List<IConnection> connections)
        {
            gws = new IGWS();
            IGWSFeatureSourceCollection col = gws.FeatureSourceCollection;

            for (int i = 0; i < connectionNames.Count; ++i)
            {
                IGWSFeatureSource src = IGWSFeatureSource.Create(connections[i]);
                src.Connect();
                col.Add(connectionNames[i], src);
            }

            return gws;
        }

        /// <summary>
        /// The drop down list is used for name mapping
        /// The element of drop down list is output schemas/classes/properties
        /// Plus the currently existed destination object
        /// </summary>
        /// <param name="node"></param>
        private void InitDropDown(ExtraInfoNode node)
        {
            // Initialize drop-down list
            this.TargetSelection = new ComboBox();
            this.TargetSelection.Parent = targetTreeView;
            this.TargetSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TargetSelection.Hide();
            this.TargetSelection.SelectedIndexChanged += new EventHandler(TargetSelection_SelectedIndexChanged);
            this.TargetSelection.Leave += new EventHandler(TargetSelection_Leave);
            this.TargetSelection.MouseLeave += new EventHandler(TargetSelection_MouseLeave);
            this.TargetSelection.MouseUp += new MouseEventHandler(TargetSelection_MouseUp);

            // Items are the candidate names for the node's level, then its current target name if
            // non-empty and not already listed, then the placeholder last. For example, schemas A
            // and B with target name C give A, B, C and the new-schema text. Other node types get
            // no items.
            switch (node.Type)
            {
                case NodeType.Schema:
                    if (node.Schemas != null)
                    {
                        FeatureSchemaCollection col = node.Schemas; 
                        foreach (FeatureSchema element in col)
                        {
                            TargetSelection.Items.Add(element.Name);
                        }
                    }

                    // Add currently defined schema in target data store if there is any 
                    if ((node.TargetName != null) && (node.TargetName != "") &&
                        (TargetSelection.Items.IndexOf(node.TargetName) == -1))
                    {
                        TargetSelection.Items.Add(node.TargetName);
                    }

                    TargetSelection.Items.Add(NewSchemaText);
                    break;
                case NodeType.Class:
                    if (node.Classes != null)
                    {
                        ClassCollection col = node.Classes;
                        foreach (ClassDefinition element in col)
                        {
                            TargetSelection.Items.Add(element.Name);
                        }
                    }

                    // Add currently defined Class in selected Schema if there is any 
                    if ((node.TargetName != null) && (node.TargetName != "") &&
                        (TargetSelection.Items.IndexOf(node.TargetName) == -1))
                    {
                        TargetSelection.Items.Add(node.TargetName);
                    }

                    TargetSelection.Items.Add(NewClassText);
                    break;
                case NodeType.Property:
                    if (node.Properties != null)
                    {
                        PropertyDefinitionCollection col = node.Properties;
                        foreach (PropertyDefinition element in col)
                        {
                            TargetSelection.Items.Add(element.Name);
                        }
                    }

                    // Add currently defined Property in selected Class if there is any 
                    if ((node.TargetName != null) && (node.TargetName != "") &&
                        (TargetSelection.Items.IndexOf(node.TargetName) == -1))
                    {
                        TargetSelection.Items.Add(node.TargetName);
                    }

                    TargetSelection.Items.Add(NewPropertyText);
                    break;
            }

            // locate the current selected one in the drop down list
            string path = SyncTree.Utility.GetNodePath(sourceTreeView, sourceTreeView.SelectedNode);
            TreeNode target = SyncTree.Utility.FindNode(targetTreeView, path);
            if (target != null)
            {
                for (int i = 0; i < TargetSelection.Items.Count; ++i)
                {
                    if (TargetSelection.Items[i].ToString() == target.Text)
                    {
                        TargetSelection.SelectedIndex = i;
                        break;
                    }
                }
            }
        }


        void TargetSelection_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Commits the overlay's value into the mapping record of the source tree's selected node.
        /// Nothing happens when no source node is selected or no target connection is chosen. After
        /// naming the node, a name matching an existing target schema or class is used to match
        /// that node's children.
        /// </summary>
        void TargetSelection_Leave(object sender, EventArgs e)
        {
            TreeNode sourceNode = sourceTreeView.SelectedNode;

            if(sourceNode != null)
            {
                String path = SyncTree.Utility.GetNodePath(sourceTreeView, sourceNode);
                ExtraInfoNode node = ExtraInfoManager.Manager.Find(path);
                IConnection connection=GetTargetConnection();
                if(connection == null )
                {
                    return; //do nothing 
                }

                //
                // Allow Create new object
                //

                if (TargetSelection.Text == NewSchemaText ||
                    TargetSelection.Text == NewClassText ||
                    TargetSelection.Text == NewPropertyText)
                {
                    // A placeholder left as the text would otherwise be stored as a real name, so
                    // it is turned into an empty name.
                    TargetSelection.Text = "";
                }

                node.TargetName = this.TargetSelection.Text;

                // handle tree node 
                TreeNode targetNode = SyncTree.Utility.FindNode(this.targetTreeView, path);
                if (targetNode != null)
                {
                    // An empty name makes the target node show the default text for its level
                    // instead of a blank label.
                    if (node.TargetName != null && node.TargetName != "")
                    {
                        targetNode.Text = node.TargetName;
                    }
                    else
                    {
                        switch (node.Type)
                        {
                            case NodeType.Schema:
                                targetNode.Text = SyncTree.Utility.DefaultSchemaText;
                                break;
                            case NodeType.Class:
                                targetNode.Text = SyncTree.Utility.DefaultClassText;
                                break;
                            case NodeType.Property:
                                targetNode.Text = SyncTree.Utility.DefaultPropertyText;
                                break;
                            default:
                                break;
                        }
                    }
                }
                
                //
                // Apply to all child, if exist the same name and type
                //
                FeatureSchema sch;
                ClassDefinition cls;
                
                // For example, mapping a source schema to an existing target schema S matches each
                // source class under it against S's classes. Mapping a class applies its
                // properties the same way. A new or unknown name finds nothing, so the children
                // are left as they are.
                switch (node.Type)
                {
                    case NodeType.Schema:
                        {
                            sch = CopyManager.GetSchema(node.Schemas, node.TargetName);
                            // If no already existed schema path is selected
                            // do not apply
                            if (sch != null)
                            {
                                foreach (TreeNode child in sourceNode.Nodes)
                                {
                                    CopyManager.ApplyClassCollection(child, sch.Classes);
                                }
                            }
                        }
                        break;
                    case NodeType.Class:
                        {
                            cls = CopyManager.GetClass(node.Classes, node.TargetName);
                            // If no already existed class path is selected
                            // do not apply
                            if (cls != null)
                            {
                                foreach (TreeNode child in sourceNode.Nodes)
                                {
                                    CopyManager.ApplyPropertyCollection(child, cls.Properties);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                
            }
        }

        /// <summary>
        /// The last item is always the placeholder. Choosing it switches the combo to editable mode
        /// with empty text so a new name can be typed. Any other choice switches back to fixed-list
        /// mode.
        /// </summary>
        void TargetSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // if the Selected item is in "Create New Name" status
            // change the drop down list style
            int index=this.TargetSelection.SelectedIndex;
            if(index == this.TargetSelection.Items.Count-1)
            {
                this.TargetSelection.DropDownStyle = ComboBoxStyle.DropDown; 
                this.TargetSelection.Text = ""; 
            }
            else
            {
                this.TargetSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // if canceled, Copy Manager is writed nothing.
            // and the bulkCopy is holded because did not rotate
            // bulk copy variable. So we do not need to
            // reset anything.
            this.Close();
        }

        /// <summary>
        /// Returns null when no source is selected. Otherwise it finds the source by its displayed
        /// name and starts a session on every call, returning that session's connection.
        /// </summary>
        private IConnection GetSourceConnection()
        {
            if (sourceConnectionName.SelectedIndex == -1)
            {
                return null;
            }

            IGWSFeatureSourceCollection cts = gws.FeatureSourceCollection;
            IGWSFeatureSource src = cts.Find(sourceConnectionName.Items[sourceConnectionName.SelectedIndex].ToString());
            IGWSFeatureSourceSession session = src.StartSession();
            return session.Connection;
        }

        private IConnection GetTargetConnection()
        {
            if (targetConnectionName.SelectedIndex == -1)
            {
                return null;
            }

            IGWSFeatureSourceCollection cts = gws.FeatureSourceCollection;
            IGWSFeatureSource src = cts.Find(targetConnectionName.Items[targetConnectionName.SelectedIndex].ToString());
            IGWSFeatureSourceSession session = src.StartSession();
            return session.Connection;
        }

        /// <summary>
        /// Disconnects the selected target source and starts a new session on it. It does nothing
        /// when no target is selected or the name is not found.
        /// </summary>
        private void ReopenTargetConnection()
        {
            IGWSFeatureSourceCollection cts = gws.FeatureSourceCollection;
            if (targetConnectionName.SelectedIndex != -1)
            {
                IGWSFeatureSource src = cts.Find(targetConnectionName.Items[targetConnectionName.SelectedIndex].ToString());
                if (src != null)
                {
                    src.Disconnect();
                    src.StartSession();
                }
            }
        }

        /// <summary>
        /// Enabled states of the version combos saved when controls are disabled. Those combos are
        /// enabled only for long-transaction connections, so re-enabling must restore the saved
        /// state rather than force true.
        /// </summary>
        private bool sourceVersionEnableState;
        private bool targetVersionEnableState;

        /// <summary>
        /// On disable, the version combos' states are saved before they are turned off. On enable
        /// they are restored. For example, a target without long transactions stays disabled after
        /// the copy. The connection lists and the start button simply follow the argument.
        /// </summary>
        private void EnableControls(bool enable)
        {
            if (enable)
            {
                this.sourceVersion.Enabled = sourceVersionEnableState;
                this.targetVersion.Enabled = targetVersionEnableState;
            }
            else
            {
                sourceVersionEnableState = this.sourceVersion.Enabled;
                targetVersionEnableState = this.targetVersion.Enabled;

                this.sourceVersion.Enabled = enable;
                this.targetVersion.Enabled = enable;
            }

            this.sourceConnectionName.Enabled = enable;
            this.targetConnectionName.Enabled = enable;
            this.startCopyButton.Enabled = enable;
        } 

        /// <summary>
        /// Display log file
        /// </summary>
        private void DisplayLogFile()
        {
            // Shows the log contents in a modal window and deletes the log file once the window is
            // closed.
            LogFileWindow window = new LogFileWindow();
            window.Log=LogFileHelper.Instance.Content;
            window.ShowDialog();
            System.IO.File.Delete(LogFileHelper.Instance.LogFilename);
        }

        /// <summary>
        /// Checks in order, stopping at the first failure with a logged message and false. Both
        /// connections must be set. The target must list the modify command code. At least one
        /// mapping schema must exist. More than one schema needs a target that supports multiple
        /// schemas.
        /// </summary>
        static public bool IsValidBulkCopySetting(BulkCopy bulkCopy)
        {
            IConnection srcConn = bulkCopy.SourceConnection;
            IConnection dstConn = bulkCopy.TargetConnection;

            if (srcConn == null || dstConn == null)
            {
                ExceptionHandler.Handler.LogMessage(
                    LocalizedStrings.GetString("BulkCopyForm.ConnectionNotSetErrorMsg"));
                return false;
            }

            bool supportModification = false;
            // Linear search for the command code; its position in the list does not matter.
            foreach (int commandType in dstConn.CommandCapabilities.Commands)
            {
                if (commandType == FeatureModifyCommand)
                {
                    supportModification = true;
                    break;
                }
            }

            if (!supportModification)
            {
                ExceptionHandler.Handler.LogMessage(LocalizedStrings.GetString("BulkCopyForm.NotSupportModification"));
                return false;
            }

            if (bulkCopy.MappingSchemas.Count == 0)
            {
                ExceptionHandler.Handler.LogMessage(
                    LocalizedStrings.GetString("BulkCopyForm.NoItemSelected"));
                return false;
            }

            if (!dstConn.SchemaCapabilities.SupportsMultipleSchemas
                && bulkCopy.MappingSchemas.Count > 1)
            {
                ExceptionHandler.Handler.LogMessage(LocalizedStrings.GetString("BulkCopyForm.NotSupportMultipleSchemasCopy"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the shared BulkCopy from the controls, merges in the tree mappings, and validates.
        /// Only then does it show the progress window, run the copy and report. Everything runs on
        /// the UI thread, so the form does not respond during Execute.
        /// </summary>
        private void startCopyButton_Click(object sender, EventArgs e)
        {
            this.bulkCopy.LogFile = LogFileHelper.Instance.LogFilename;
            this.bulkCopy.SourceConnection = GetSourceConnection();
            this.bulkCopy.TargetConnection = GetTargetConnection();
            // The three checkbox flags are combined into one options value and stored as an int.
            this.bulkCopy.Options=(int)CopyManager.SetOptions(
                this.IgnoreInsertErrors.Checked,
                this.IgnoreUnmatchedData.Checked,
                this.IgnoreCoordinateSystem.Checked);
            this.bulkCopy.TransactionSize = DEFAULT_TRANSACTION_SIZE;
            // The returned instance replaces the field, so later steps and later clicks use
            // whatever GetBulkCopyFromTree produced.
            this.bulkCopy = CopyManager.GetBulkCopyFromTree(bulkCopy, sourceTreeView, targetTreeView);

            if (!IsValidBulkCopySetting(bulkCopy))
            {
                return;
            }

            ProcessIndicator p = new ProcessIndicator(); 
            p.StartProcess(LocalizedStrings.GetString("BulkCopyForm.ProgressTitle"),
                LocalizedStrings.GetString("BulkCopyForm.ProgressMessage"));
            
            StartCopy();

            p.EndProcess();

            FinishCopy();
        }

        /// <summary>
        /// Accepts only exact provider names, including their version suffix. This source list has
        /// one entry, the WFS provider, that the target list lacks.
        /// </summary>
        private bool ValidateSourceConnection(IConnection connection)
        {
            string provider = connection.ConnectionInfo.ProviderName;
             if ( provider == "Autodesk.Oracle.3.0" 
                || provider == "Autodesk.SqlServer.3.0" 
                || provider == "OSGeo.MySQL.3.0"
                || provider == "OSGeo.SDF.3.0"
                || provider == "OSGeo.SHP.3.0"
                || provider == "OSGeo.ArcSDE.3.0"
                || provider == "OSGeo.ODBC.3.0"
                || provider == "OSGeo.WFS.3.0"
                )
            {
                return true;
            }

            return false;
        }
        
        private bool ValidateTargetConnection(IConnection connection)
        {
             string provider = connection.ConnectionInfo.ProviderName;

             if ( provider == "Autodesk.Oracle.3.0" 
                || provider == "Autodesk.SqlServer.3.0" 
                || provider == "OSGeo.MySQL.3.0"
                || provider == "OSGeo.SDF.3.0"
                || provider == "OSGeo.SHP.3.0"
                || provider == "OSGeo.ArcSDE.3.0"
                || provider == "OSGeo.ODBC.3.0")
            {
                return true;
            }

            return false;
        }
     
        /// <summary>
        /// Opens help at a fixed topic, in the file given by GetHelpPath when a handler is
        /// attached.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            string path = "";
            if (null != GetHelpPath)
            {
                path = GetHelpPath();
            }
            AcAp.InvokeHelp(path, "bulk_copy_dialog_box");
        }

        #region Save and read XML
        /// <summary>
        /// Save the bulk_copy object by using XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Options and tree mappings are copied into the shared BulkCopy before the dialog
            // opens, so a cancelled save still leaves them updated. Only OK writes the XML.
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = LocalizedStrings.GetString("BulkCopyForm.XMLFileDescription");
            saveFileDlg.DefaultExt = "xml";

            bulkCopy.Options = (int)CopyManager.SetOptions(
                this.IgnoreInsertErrors.Checked,
                this.IgnoreUnmatchedData.Checked,
                this.IgnoreCoordinateSystem.Checked);
            
            bulkCopy = CopyManager.GetBulkCopyFromTree(bulkCopy, sourceTreeView, targetTreeView);
           
            //
            // FDO does not validate bulk copy settings here.
            //
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                bulkCopy.WriteXml(saveFileDlg.FileName);
            }

        }


        /// <summary>
        /// Read and parse XML, deserialize it into bulk_copy object,
        /// show the bulk_copy object in tree view. At the same time, reset
        /// the dialog option check box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Loads the XML into the shared BulkCopy. It stops with a message if the file yields
            // no mapping schemas or if either connection is unselected. Otherwise it collapses
            // both trees, applies the mappings to them, and sets the checkboxes from the option
            // flags read by key.
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = LocalizedStrings.GetString("BulkCopyForm.XMLFileDescription");
            openFileDlg.DefaultExt = "xml";

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                bulkCopy.ReadXml(openFileDlg.FileName);
                if (bulkCopy.MappingSchemas.Count == 0)
                {
                    ExceptionHandler.Handler.LogMessage(
                        LocalizedStrings.GetString("BulkCopyForm.XMLFileErrorMsg"));
                    return;
                }

                IConnection srcConn = GetSourceConnection();
                IConnection dstConn = GetTargetConnection();
                if (srcConn == null || dstConn == null)
                {
                    ExceptionHandler.Handler.LogMessage(
                        LocalizedStrings.GetString("BulkCopyForm.ConnectionNotSetErrorMsg"));
                    return ;
                }

                // Close all tree nodes
                this.sourceTreeView.CollapseAll();
                this.targetTreeView.CollapseAll();

                CopyManager.ApplyBulkCopyToTree(bulkCopy, this.sourceTreeView, this.targetTreeView);

                Dictionary<string, bool> opts = CopyManager.GetOptions((BulkCopyOptions)bulkCopy.Options);
                this.IgnoreInsertErrors.Checked = opts["ignore_insert_errors"];
                this.IgnoreUnmatchedData.Checked = opts["ignore_unmatched_data"];
                this.IgnoreCoordinateSystem.Checked = opts["ignore_coordinate_system"];
            }
        }
        #endregion

        /// <summary>
        /// Replaces the combo's items with every version name the reader returns, in reader order.
        /// </summary>
        private void InitVersion(ComboBox combo, IConnection connection)
        {
            combo.Items.Clear();
            ILongTransactionReader reader = CopyManager.GetVersions(connection);
            while (reader.ReadNext())
            {
                combo.Items.Add(reader.GetName());
            }
        }

        /// <summary>
        /// After changing connection, the source tree view should be updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceConnectionName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores deselection. A version list is filled and enabled only when the source
            // supports long transactions; otherwise it is cleared and disabled. Then the source
            // tree is regenerated and its structure copied into the target tree.
            ComboBox comboBox = ((ComboBox)sender);
            if (comboBox.SelectedIndex != -1)
            {
                IConnection src = GetSourceConnection();
                if (src == null)
                {
                    return;
                }

                if (src.ConnectionCapabilities.SupportsLongTransactions())
                {
                    InitVersion(sourceVersion, src);
                    sourceVersion.Enabled = true;
                }
                else
                {
                    sourceVersion.Items.Clear();
                    sourceVersion.Enabled = false;
                }

                CopyManager.GenerateSourceTreeView(src, sourceTreeView, targetTreeView);
                //
                // Following step is vital
                // Because after loading the source tree,
                // the target tree will be emptied.
                // Defect ID: DREN00061591
                // 
                SyncTree.Utility.CloneStructure(sourceTreeView, targetTreeView);
            }
        }

        /// <summary>
        /// After changing connection, the target tree view should be updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TargetConnectionName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores deselection and updates the version list as for the source. It then matches
            // each top-level target tree node against the target connection's schemas.
            ComboBox comboBox = ((ComboBox)sender);
            if (comboBox.SelectedIndex != -1)
            {
                IConnection targetConnection = GetTargetConnection();

                if (targetConnection == null)
                {
                    return;
                }

                if (targetConnection.ConnectionCapabilities.SupportsLongTransactions())
                {
                    InitVersion(targetVersion, targetConnection);
                    targetVersion.Enabled = true;
                }
                else
                {
                    targetVersion.Items.Clear();
                    targetVersion.Enabled = false;
                }

                FeatureSchemaCollection schema = CopyManager.GetSchemas(targetConnection);

                foreach (TreeNode node in targetTreeView.Nodes)
                {
                    CopyManager.ApplySchemaCollection(node, schema);
                }

            }
        }
        #endregion

        #region Events

        /// <summary>
        /// A left click selects the node under the pointer and removes any previous overlay before
        /// building a new one. No overlay appears when the matching source node is unchecked. The
        /// source tree's nodes are assumed to be CheckBoxTreeNode, as the cast requires.
        /// </summary>
        private void targetTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode targetNode = this.targetTreeView.GetNodeAt(e.X, e.Y);
                if (targetNode == null)
                {
                    return;
                }

                // regardless status of check box, to select if possible
                targetTreeView.SelectedNode = targetNode;

                if (TargetSelection != null)
                {
                    TargetSelection.Hide();
                    TargetSelection.Dispose();
                }

                string path = SyncTree.Utility.GetNodePath(targetTreeView, targetNode);
                CheckBoxTreeNode sourceNode = (CheckBoxTreeNode)
                    SyncTree.Utility.FindNode(sourceTreeView, path);
                
                if (sourceNode != null)
                {
                    if (sourceNode.State == CheckBoxTreeNode.CheckState.Unchecked)
                    {
                        return;
                    }

                    ExtraInfoNode node = ExtraInfoManager.Manager.Find(path);
                    InitDropDown(node);

                    // The overlay takes the node's position and height but the fixed width. For
                    // example, bounds (20, 48, 90, 16) become (20, 48, 200, 16).
                    Rectangle nodeBounds = targetNode.Bounds;
                    nodeBounds.Width = TargetSelectionWidth;
                    TargetSelection.Bounds = nodeBounds;
                    TargetSelection.Show();
                }
            }
        }

        /// <summary>
        /// Empties both trees once the form has closed.
        /// </summary>
        private void BulkCopyForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.sourceTreeView.Nodes.Clear();
            this.targetTreeView.Nodes.Clear();
        }

        //
        // underlying tree view catches mouse leave event
        // and only this case can trigger its mouse leave event
        // will covered tree view receive this event
        //
        private void targetTreeView_Leave(object sender, EventArgs e)
        {
            if (TargetSelection != null)
            {
                TargetSelection.Hide();
            }
        }

        private void targetTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (TargetSelection != null)
            {
                TargetSelection.Hide();
            }
        }

        private void targetTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (TargetSelection != null)
            {
                TargetSelection.Hide();
            }
        }

        /// <summary>
        /// MouseLeave also fires when the pointer moves onto the overlay, which is a child of the
        /// tree. The overlay is hidden only when the pointer is really outside the tree's client
        /// area.
        /// </summary>
        private void targetTreeView_MouseLeave(object sender, EventArgs e)
        {
            if (!this.targetTreeView.ClientRectangle.Contains(
                this.targetTreeView.PointToClient(Control.MousePosition))
                && TargetSelection != null)
            {
                TargetSelection.Hide();
            }
        }

        /// <summary>
        /// Leaving the overlay uses the same test, so the overlay hides only if the pointer has
        /// also left the tree.
        /// </summary>
        private void TargetSelection_MouseLeave(object sender, EventArgs e)
        {
            targetTreeView_MouseLeave(sender, e);
        }

        /// <summary>
        /// Activates the chosen version on the source connection. A negative index, as after
        /// clearing, does nothing.
        /// </summary>
        private void sourceVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox.SelectedIndex >= 0)
            {
                IConnection src = GetSourceConnection();
                if (src != null)
                {
                    CopyManager.ActiveVersion(src, comboBox.Items[comboBox.SelectedIndex].ToString());
                }
            }
        }

        /// <summary>
        /// Same as for the source, applied to the target connection.
        /// </summary>
        private void targetVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox.SelectedIndex >= 0)
            {
                IConnection dst = GetTargetConnection();
                if (dst != null)
                {
                    CopyManager.ActiveVersion(dst, comboBox.Items[comboBox.SelectedIndex].ToString());
                }
            }
        }

        /// <summary>
        /// Fills the connection lists, then constructs a SyncTree over the two trees; the instance
        /// is not kept here.
        /// </summary>
        private void BulkCopyForm_Load(object sender, EventArgs e)
        {
            InitConnection();
            new SyncTree(this.sourceTreeView, this.targetTreeView);
        }

        /// <summary>
        /// True only between StartCopy and FinishCopy. It blocks closing the form.
        /// </summary>
        private bool copying;

        /// <summary>
        /// Cancels any close request while a copy is in progress and allows it otherwise.
        /// </summary>
        private void BulkCopyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.copying)
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = false;
        }

        /// <summary>
        /// Rows copied by the last run, reported by FinishCopy on success.
        /// </summary>
        private int copiedNum = 0;
        private Exception exceptionCausedByCopy = null;

        /// <summary>
        /// F1 help reuses the help button's handler.
        /// </summary>
        private void BulkCopyForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.button5_Click(sender, hlpevent);
        }
        #endregion

        #region Process Indicator
        /// <summary>
        /// Small always-on-top window showing a title and message while the copy blocks the UI
        /// thread. It has no control box, so the user cannot close it.
        /// </summary>
        private class ProcessIndicator : Form
        {
            private System.ComponentModel.IContainer components = null;
            private Label msgLabel;

            public ProcessIndicator()
            {
                InitializeComponent();
            }

            /// <summary>
            /// Shows the window without blocking and refreshes it right away, so it is painted
            /// before the caller starts the long synchronous work.
            /// </summary>
            public void StartProcess(string title, string message)
            {
                this.msgLabel.Text = message;
                this.Text = title;
                if (!this.Visible)
                {
                    this.Show();
                }
                this.Refresh();
            }

            public void EndProcess()
            {
                this.Close();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Lays out one label and sizes the window to 208 by 53. It places the window 50 pixels
            /// up and left of the centre of the screen's working area.
            /// </summary>
            private void InitializeComponent()
            {
                this.msgLabel = new Label();
                this.SuspendLayout();
                // 
                // msgLabel
                // 
                this.msgLabel.AutoSize = true;
                this.msgLabel.Location = new Point(23, 17);
                this.msgLabel.Size = new Size(81, 13);
                this.msgLabel.TabIndex = 0;
                // 
                // ProcessIndicator
                // 
                this.AutoScaleDimensions = new SizeF(6F, 13F);
                this.AutoScaleMode = AutoScaleMode.Font;
                this.ClientSize = new Size(208, 53);
                this.ControlBox = false;
                this.TopMost = true;
                this.ShowInTaskbar = false;
                this.UseWaitCursor = true;
                this.Location = new Point(
                    Screen.GetWorkingArea(this).Width / 2 - 50,
                    Screen.GetWorkingArea(this).Height / 2 - 50);
                this.Controls.Add(this.msgLabel);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
        #endregion
    }
}
