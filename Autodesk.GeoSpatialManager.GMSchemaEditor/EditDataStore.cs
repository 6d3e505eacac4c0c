namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Detail panel of a data store: its name and description; the other data store settings are
    /// handed back unchanged.
    /// </summary>
    public class EditDataStore : EditSchema
    {
        public EditDataStore(SchemaEditorForm mainForm, DataStore store, Action.RollbackHandler rollback, Action.CommitHandler commit)
            : base(mainForm, (Item)store, rollback, commit)
        {
        }

        /// <summary>
        /// The data store's name is the one it was opened with; only the description is edited.
        /// </summary>
        protected override void InitializeDataValue()
        {
            base.InitializeDataValue();
            EditName.Enabled = false;
        }

        /// <summary>
        /// The name is not edited here, so only the description is checked.
        /// </summary>
        protected override bool CheckValidated()
        {
            return CheckDescription();
        }

        /// <summary>
        /// VisitorHelper.EditDataStore takes name, password, description, coordinate system,
        /// extent, resolution, table space and one unused value.
        /// </summary>
        protected override bool DoCommit()
        {
            DataStore store = (DataStore)SourceItem;
            return CommitHandle(EditName.Text.Trim(), store.Password, EditDescription.Text, store.CoordinateSystem,
                store.MinX, store.MinY, store.MaxX, store.MaxY, store.Resolution, store.TableSpace, "");
        }
    }
}
