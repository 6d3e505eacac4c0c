/*
 * A window action name becomes an ActionMode, which is packed with the form, item and tree node
 * into an Action held by the shared ActionManager until the next Execute runs it once.
 * Action.Execute hands itself and the mode to the node's Accept, and the Visit methods here are
 * its side of that exchange. Data store, schema, feature class and property nodes build an edit
 * panel for Edit and call Run; the other node kinds return false. Run either shows the panel,
 * whose commit later runs the "edit" command through Commit, or runs a CommandFactory command and
 * redraws the tree through the form. ErrorException and WarningException are reported through
 * GMErrorHandler and turn into false.
 */
using System.IO;
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// The actions the editor window starts on a tree node.
    /// </summary>
    public enum ActionMode
    {
        /// <summary>
        /// Edit is also the fallback: GetMode maps any name it does not know to this value.
        /// </summary>
        Edit,
        New,
        Delete,
        ImportSchema,
        ImportXMI,
        ImportXML,
        ExportXML
    }

    /// <summary>
    /// Visits one tree node type per method, so an action can act on the node's item.
    /// </summary>
    public interface IActionVisitor
    {
        bool VisitSchemaFile(SchemaFileNode node, ActionMode mode, params object[] args);
        bool VisitRDBMSProvider(RDBMSProviderNode node, ActionMode mode, params object[] args);
        bool VisitFileBasedProvider(FileBasedProviderNode node, ActionMode mode, params object[] args);
        bool VisitService(ServiceNode node, ActionMode mode, params object[] args);
        bool VisitDataStore(DataStoreNode node, ActionMode mode, params object[] args);
        bool VisitSchema(SchemaNode node, ActionMode mode, params object[] args);
        bool VisitFeatureClass(FeatureClassNode node, ActionMode mode, params object[] args);
        bool VisitProperty(PropertyNode node, ActionMode mode, params object[] args);
        bool VisitSchemaFileHome(SchemaFileHomeNode node, ActionMode mode, params object[] args);
    }

    /// <summary>
    /// Turns an action name of the window ("new", "edit", "delete", "importschema", "importxml",
    /// "importxmi", "exportxml") into an action on an item and its tree node, and runs it.
    /// </summary>
    public class ActionManager
    {
        /// <summary>
        /// Created on the first read of GetActionManager and reused after that.
        /// </summary>
        private static ActionManager _instance;
        /// <summary>
        /// Holds at most one pending action; a second CreateAction before Execute replaces the
        /// first.
        /// </summary>
        private Action _action;

        public static ActionManager GetActionManager
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ActionManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The name is matched without regard to case, so "ImportXML" gives ImportXML mode and an
        /// unknown name such as "rename" gives Edit.
        /// </summary>
        public void CreateAction(string name, SchemaEditorForm form, Item item, ItemTreeNode node)
        {
            _action = new Action(Action.GetMode(name), form, item, node);
        }

        /// <summary>
        /// Returns false when no action is pending, for example when Execute is called twice after
        /// one CreateAction.
        /// </summary>
        public bool Execute()
        {
            if (_action == null)
            {
                return false;
            }
            Action action = _action;
            // Cleared before the run, so the action runs at most once even when it throws.
            _action = null;
            try
            {
                // Other exception types are not caught here and reach the caller.
                return action.Execute();
            }
            catch (ErrorException e)
            {
                GMErrorHandler.Instance().HandleError(action.Form, e.Message);
            }
            catch (WarningException e)
            {
                GMErrorHandler.Instance().HandleWarning(action.Form, e.Message);
            }
            return false;
        }
    }

    /// <summary>
    /// One action on a node: edit shows the item's panel, whose commit runs the "edit" command;
    /// the others run the CommandFactory command of the same name and redraw the tree.
    /// </summary>
    public class Action : IActionVisitor
    {
        /// <summary>
        /// Receives the panel and the values its DoCommit passes, in the order the item's command
        /// expects; Commit below is the handler passed to every panel built here.
        /// </summary>
        public delegate bool CommitHandler(BaseControl control, params object[] args);
        public delegate void RollbackHandler(BaseControl control);

        private ActionMode _mode;
        private SchemaEditorForm _form;
        private Item _item;
        private ItemTreeNode _node;

        public Action(ActionMode mode, SchemaEditorForm form, Item item, ItemTreeNode node)
        {
            _mode = mode;
            _form = form;
            _item = item;
            _node = node;
        }

        public SchemaEditorForm Form
        {
            get { return _form; }
        }

        /// <summary>
        /// Lowercased with the invariant culture first; a null name throws from ToLowerInvariant.
        /// </summary>
        public static ActionMode GetMode(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "new": return ActionMode.New;
                case "delete": return ActionMode.Delete;
                case "importschema": return ActionMode.ImportSchema;
                case "importxmi": return ActionMode.ImportXMI;
                case "importxml": return ActionMode.ImportXML;
                case "exportxml": return ActionMode.ExportXML;
                default: return ActionMode.Edit;
            }
        }

        public bool Execute()
        {
            return _node.Accept(this, _mode);
        }

        #region Running the modes

        /// <summary>
        /// For Edit the panel is only shown and true returned at once; the item changes later, when
        /// the panel's commit handler runs. For the other modes the Visit methods pass a null
        /// panel.
        /// </summary>
        private bool Run(BaseControl panel, params object[] args)
        {
            switch (_mode)
            {
                case ActionMode.Edit:
                    // Passed by ref, so the form may replace the variable; it is not read again
                    // here.
                    _form.DisplayDialog(ref panel);
                    return true;
                case ActionMode.New:
                    return New();
                case ActionMode.Delete:
                    return Delete();
                case ActionMode.ImportSchema:
                    // A null command name makes Import offer both file types and choose the
                    // command from the file's extension.
                    return Import(null);
                case ActionMode.ImportXML:
                    return Import("importxml");
                case ActionMode.ImportXMI:
                    return Import("importxmi");
                case ActionMode.ExportXML:
                    return Export();
            }
            return false;
        }

        private bool New()
        {
            Command command = CommandFactory.CreateCommand(_form.Gws, _item, "new");
            // Fails both when the command fails and when it produces no item, since the tree
            // update needs the new item.
            if (!command.Execute(true) || command.Target == null)
            {
                return false;
            }
            // The new item is selected and its panel opened.
            _form.updateTreeView(_node, command.Target, true);
            return true;
        }

        private bool Delete()
        {
            // A root node gives null here, while a parent that is not an ItemTreeNode throws
            // InvalidCastException.
            ItemTreeNode parentNode = (ItemTreeNode)_node.Parent;
            Command command = CommandFactory.CreateCommand(_form.Gws, _item, "delete");
            if (!command.Execute(true))
            {
                return false;
            }
            // A root node is removed through removeSchemaNode; otherwise the parent is redrawn
            // from its own item so the deleted child disappears.
            if (parentNode == null)
            {
                _form.removeSchemaNode(_node, true);
            }
            else
            {
                _form.updateTreeView(parentNode, parentNode.Item, true);
            }
            return true;
        }

        /// <summary>
        /// importschema picks XML or XMI by the chosen file's extension.
        /// </summary>
        private bool Import(string commandName)
        {
            // Each mode has its own filter; for importschema XML is listed first, and the *.*
            // entry lets any file be chosen.
            string filter = commandName == "importxmi" ? "XMI (*.xmi)|*.xmi" :
                commandName == "importxml" ? "XML (*.xml)|*.xml" :
                "XML (*.xml)|*.xml|XMI (*.xmi)|*.xmi|*.*|*.*";
            string path;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                // A cancelled dialog returns false without creating a command.
                if (dialog.ShowDialog(_form) != DialogResult.OK)
                {
                    return false;
                }
                path = dialog.FileName;
            }
            if (commandName == null)
            {
                // For example "roads.XMI" gives ".xmi" and so importxmi, while "roads.txt" or a
                // name without extension (empty extension) gives importxml.
                commandName = Path.GetExtension(path).ToLowerInvariant() == ".xmi" ? "importxmi" : "importxml";
            }
            return Import(commandName, path);
        }

        /// <summary>
        /// Reads the file through the import command with the capability check, shows the warnings
        /// it collected and redraws the tree.
        /// </summary>
        public bool Import(string commandName, string path)
        {
            // Filled in by the import command with an error code and the messages it collected.
            ImportSchemasTracking tracking = new ImportSchemasTracking();
            Command command = CommandFactory.CreateCommand(_form.Gws, _item, commandName);
            bool success = command.Execute(true, path, tracking);
            // This error replaces the warnings dialog, so collected messages are not shown in that
            // case. Either report appears whether or not the command succeeded.
            if (tracking.ErrorCode == Autodesk.Gis.Fdo.Schema.ImportSchemasErrorCode.eNoAllowMultipleSchemas)
            {
                GMErrorHandler.Instance().HandleError(_form, LocalizedStrings.GetString("ActionManager.NoAllowMultipleSchemas"));
            }
            else if (tracking.Messages.Count > 0)
            {
                using (ImportSchemasWarningForm warnings = new ImportSchemasWarningForm(tracking.Messages))
                {
                    warnings.ShowDialog(_form);
                }
            }
            if (success)
            {
                // The tree is redrawn only after a successful import.
                _form.updateTreeView(_node, _item, true);
            }
            return success;
        }

        private bool Export()
        {
            string path;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "XML (*.xml)|*.xml";
                if (dialog.ShowDialog(_form) != DialogResult.OK)
                {
                    return false;
                }
                path = dialog.FileName;
            }
            // No tree update follows an export.
            return CommandFactory.CreateCommand(_form.Gws, _item, "exportxml").Execute(true, path);
        }

        #endregion

        #region Commit and rollback of the panels

        /// <summary>
        /// Runs the "edit" command with the panel's values and shows the new name and kind on the
        /// item's node.
        /// </summary>
        private bool Commit(BaseControl control, params object[] args)
        {
            // For the panels built in the Visit methods, SourceItem is the visited node's
            // SourceItem.
            Command command = CommandFactory.CreateCommand(_form.Gws, control.SourceItem, "edit");
            if (!command.Execute(true, args))
            {
                return false;
            }
            // Both the label and the node's key follow a rename.
            _node.Text = control.SourceItem.Name;
            _node.Name = control.SourceItem.Name;
            // Only these three node kinds recompute their icon, and the normal and selected images
            // get the same index.
            if (_node is SchemaNode || _node is FeatureClassNode || _node is PropertyNode)
            {
                _node.ImageIndex = _node.SelectedImageIndex = _node.GetImageIndex();
            }
            return true;
        }

        /// <summary>
        /// Discards the panel's edits by filling it again from the item, which also clears its
        /// changed state.
        /// </summary>
        private void Rollback(BaseControl control)
        {
            control.Reload();
        }

        #endregion

        #region IActionVisitor Members

        /// <summary>
        /// Schema file nodes do nothing in any mode; the same holds for provider, service and
        /// schema file home nodes.
        /// </summary>
        public bool VisitSchemaFile(SchemaFileNode node, ActionMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitRDBMSProvider(RDBMSProviderNode node, ActionMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitFileBasedProvider(FileBasedProviderNode node, ActionMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitService(ServiceNode node, ActionMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitDataStore(DataStoreNode node, ActionMode mode, params object[] args)
        {
            // A panel is built only for Edit; the other modes reach Run with a null panel and run
            // their command.
            return Run(mode == ActionMode.Edit ? new EditDataStore(_form, node.SourceItem, Rollback, Commit) : null);
        }

        public bool VisitSchema(SchemaNode node, ActionMode mode, params object[] args)
        {
            return Run(mode == ActionMode.Edit ? new EditSchema(_form, node.SourceItem, Rollback, Commit) : null);
        }

        public bool VisitFeatureClass(FeatureClassNode node, ActionMode mode, params object[] args)
        {
            FeatureClass feature = node.SourceItem;
            // The last argument is true while the feature class is not yet created in the store.
            return Run(mode == ActionMode.Edit ? new EditFeatureClass(_form, feature, Rollback, Commit, false, false, !feature.IsCreated) : null);
        }

        public bool VisitProperty(PropertyNode node, ActionMode mode, params object[] args)
        {
            return Run(mode == ActionMode.Edit ? new EditProperty(_form, node.SourceItem, Rollback, Commit) : null);
        }

        public bool VisitSchemaFileHome(SchemaFileHomeNode node, ActionMode mode, params object[] args)
        {
            return false;
        }

        #endregion
    }
}
