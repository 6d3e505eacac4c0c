using System.Windows.Forms;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Detail panel of a property: name, description, the property kind (while the property is
    /// new) and a property grid over the kind's attribute collection.
    /// </summary>
    public class EditProperty : EditSchema
    {
        private ComboBox ComboType;
        private PropertyGrid propertyGridAttributes;
        private PropertyAttributesCollection _attributes;
        private bool _loading;
        private PropertyType _currentType;

        public EditProperty(SchemaEditorForm mainForm, Property property, Action.RollbackHandler rollback, Action.CommitHandler commit)
            : base(mainForm, (Item)property, rollback, commit)
        {
        }

        private Property SourceProperty
        {
            get { return (Property)SourceItem; }
        }

        protected override void InitializeDataValue()
        {
            if (ComboType == null)
            {
                ComboType = new ComboBox();
                ComboType.Name = "ComboType";
                ComboType.DropDownStyle = ComboBoxStyle.DropDownList;
                ComboType.DisplayMember = "name";
                ComboType.ValueMember = "value";
                // Bound at once, so the property's own kind can be selected below.
                ComboType.BindingContext = new BindingContext();
                ComboType.DataSource = SchemaEditorForm.ProviderCapabilities.PropertyTypeTable;
                ComboType.SelectedIndexChanged += ComboType_SelectedIndexChanged;
                propertyGridAttributes = new PropertyGrid();
                propertyGridAttributes.Name = "propertyGridAttributes";
                propertyGridAttributes.ToolbarVisible = false;
                propertyGridAttributes.PropertyValueChanged += delegate { SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged); };
                AddRow(LocalizedStrings.GetString("EditProperty.Type"), ComboType);
                layout.Controls.Add(propertyGridAttributes, 0, layout.RowCount);
                layout.SetColumnSpan(propertyGridAttributes, 2);
                propertyGridAttributes.Dock = DockStyle.Fill;
                layout.RowCount++;
                // The grid takes the room that is left below the other rows.
                layout.RowStyles.Clear();
                for (int i = 0; i < layout.RowCount; i++)
                {
                    layout.RowStyles.Add(i == layout.RowCount - 1 ? new RowStyle(SizeType.Percent, 100F) : new RowStyle(SizeType.AutoSize));
                }
            }
            base.InitializeDataValue();

            _loading = true;
            ComboType.SelectedValue = (int)SourceProperty.PropertyType;
            _loading = false;
            // The kind can only change while the property is not yet in the store.
            ComboType.Enabled = !SourceItem.IsCreated && SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification;
            _currentType = SourceProperty.PropertyType;
            _attributes = (PropertyAttributesCollection)SourceProperty.Properties.Clone();
            propertyGridAttributes.SelectedObject = _attributes;
        }

        private void ComboType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_loading || ComboType.SelectedValue == null || !(ComboType.SelectedValue is int))
            {
                return;
            }
            PropertyType type = (PropertyType)(int)ComboType.SelectedValue;
            // Binding the list raises this event again; only a change of kind makes a new collection.
            if (type == _currentType)
            {
                return;
            }
            _currentType = type;
            PropertyAttributesCollection attributes = PropertyAttributesCollectionFactory.CreateAttributesCollection(type, SourceProperty);
            if (attributes != null)
            {
                _attributes = attributes;
                propertyGridAttributes.SelectedObject = _attributes;
                SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
            }
        }

        /// <summary>
        /// Property.Update takes name, description, kind and system flag; then the read-only flag
        /// and the collection for data properties, the collection for the others; and the physical
        /// settings last.
        /// </summary>
        protected override bool DoCommit()
        {
            PropertyType type = (PropertyType)(int)ComboType.SelectedValue;
            if (type == PropertyType.PropertyType_DataProperty)
            {
                return CommitHandle(EditName.Text.Trim(), EditDescription.Text, type, SourceProperty.SystemGenerated,
                    ((DataPropertyAttributesCollection)_attributes).ReadOnly, _attributes, SourceProperty.PropertyPhysicalSettings);
            }
            return CommitHandle(EditName.Text.Trim(), EditDescription.Text, type, SourceProperty.SystemGenerated,
                _attributes, SourceProperty.PropertyPhysicalSettings);
        }
    }
}
