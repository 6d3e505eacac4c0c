using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// A detail panel of the editor window for one item. It tracks whether the user changed the
    /// logical or the physical settings; Commit validates and hands the values to the commit
    /// handler, Cancel hands back to the rollback handler.
    /// </summary>
    public class BaseControl : UserControl
    {
        private Item _sourceItem;
        private ItemTreeNode _node;
        private Action.RollbackHandler _rollback;
        private Action.CommitHandler _commit;
        private bool _isChanged;
        private bool _isPhysicalMappingChanged;

        public BaseControl()
        {
        }

        public BaseControl(SchemaEditorForm mainForm, Item sourceItem, ItemTreeNode node,
            Action.RollbackHandler rollback, Action.CommitHandler commit)
        {
            _sourceItem = sourceItem;
            _node = node;
            _rollback = rollback;
            _commit = commit;
        }

        public Item SourceItem
        {
            get { return _sourceItem; }
        }

        /// <summary>
        /// True when the logical or the physical settings changed since the panel was filled.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged || _isPhysicalMappingChanged; }
        }

        public bool IsPhysicalMappingChanged
        {
            get { return _isPhysicalMappingChanged; }
            set { _isPhysicalMappingChanged = value; }
        }

        public virtual Button AcceptButton
        {
            get { return null; }
        }

        public virtual Button CancelButton
        {
            get { return null; }
        }

        /// <summary>
        /// Records the changed state; the accept button is enabled while anything is changed.
        /// </summary>
        public void SetLogicalOrPhysicalChanged(bool isLogicalChanged, bool isPhysicalChanged)
        {
            _isChanged = isLogicalChanged;
            _isPhysicalMappingChanged = isPhysicalChanged;
            if (AcceptButton != null)
            {
                AcceptButton.Enabled = IsChanged;
            }
        }

        public bool Commit()
        {
            if (!CheckValidated())
            {
                return false;
            }
            return DoCommit();
        }

        public void Cancel()
        {
            if (_rollback != null)
            {
                _rollback(this);
            }
            else
            {
                Reload();
            }
        }

        /// <summary>
        /// Fills the controls from the item again and clears the changed state.
        /// </summary>
        public void Reload()
        {
            if (_sourceItem != null)
            {
                InitializeDataValue();
            }
            SetLogicalOrPhysicalChanged(false, false);
        }

        /// <summary>
        /// Hands the panel's values to the commit handler. The panel counts as unchanged while the
        /// handler runs and afterwards, unless the handler refuses.
        /// </summary>
        protected bool CommitHandle(params object[] args)
        {
            bool logical = _isChanged;
            bool physical = _isPhysicalMappingChanged;
            SetLogicalOrPhysicalChanged(false, false);
            bool ok = _commit != null && _commit(this, args);
            if (!ok)
            {
                SetLogicalOrPhysicalChanged(logical, physical);
            }
            return ok;
        }

        protected virtual bool DoCommit()
        {
            return true;
        }

        protected virtual bool CheckValidated()
        {
            return true;
        }

        protected virtual void InitializeDataValue()
        {
        }

        /// <summary>
        /// Takes over the item and handlers of another panel of the same type and shows its item.
        /// </summary>
        public virtual void Clone(BaseControl control)
        {
            _sourceItem = control._sourceItem;
            _node = control._node;
            _rollback = control._rollback;
            _commit = control._commit;
            Reload();
        }
    }
}
