/*
 * Builds a two-column panel with a name and a description row above a row holding Apply and
 * Cancel. It serves schemas directly and is the base of the data store and property panels, which
 * override the fill, check and commit steps. Typing in either box marks the panel changed, which
 * enables Apply. Apply validates the name and the description, then hands the trimmed name and the
 * description to the commit handler; Cancel goes to the rollback handler.
 */
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Detail panel of a schema: its name and description.
    /// </summary>
    public class EditSchema : BaseControl
    {
        protected TextBox EditName = new TextBox();
        protected TextBox EditDescription = new TextBox();
        /// <summary>
        /// RowCount is always the next free row; AddRow and the buttons row each advance it by one.
        /// </summary>
        protected TableLayoutPanel layout = new TableLayoutPanel();
        private Button btnCommit = new Button();
        private Button btnRollback = new Button();

        public EditSchema(SchemaEditorForm mainForm, Schema schema, Action.RollbackHandler rollback, Action.CommitHandler commit)
            : this(mainForm, (Item)schema, rollback, commit)
        {
        }

        /// <summary>
        /// Filling the boxes raises TextChanged, which marks the panel changed, so the state is
        /// cleared at the end. The virtual InitializeDataValue runs here, before a derived
        /// constructor's body runs.
        /// </summary>
        protected EditSchema(SchemaEditorForm mainForm, Item item, Action.RollbackHandler rollback, Action.CommitHandler commit)
            : base(mainForm, item, null, rollback, commit)
        {
            InitializeComponent();
            InitializeDataValue();
            SetLogicalOrPhysicalChanged(false, false);
        }

        /// <summary>
        /// The buttons row is added after the name and description rows, so rows that subclasses
        /// add later appear below the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow(LocalizedStrings.GetString("EditSchema.Name"), EditName);
            AddRow(LocalizedStrings.GetString("EditSchema.Description"), EditDescription);
            EditName.Name = "EditName";
            EditDescription.Name = "EditDescription";
            EditName.TextChanged += delegate { SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged); };
            EditDescription.TextChanged += delegate { SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged); };

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            btnCommit.Name = "btnCommit";
            btnCommit.Text = LocalizedStrings.GetString("EditSchema.Apply");
            btnRollback.Name = "btnRollback";
            btnRollback.Text = LocalizedStrings.GetString("EditSchema.Cancel");
            btnCommit.Click += delegate { Commit(); };
            btnRollback.Click += delegate { Cancel(); };
            buttons.Controls.Add(btnCommit);
            buttons.Controls.Add(btnRollback);
            layout.Controls.Add(buttons, 1, layout.RowCount++);
            Controls.Add(layout);
        }

        /// <summary>
        /// The label goes in column 0 and the control, filling its cell, in column 1 of the same
        /// row.
        /// </summary>
        protected void AddRow(string label, Control control)
        {
            Label text = new Label();
            text.Text = label;
            text.AutoSize = true;
            text.Anchor = AnchorStyles.Left;
            control.Dock = DockStyle.Fill;
            layout.Controls.Add(text, 0, layout.RowCount);
            layout.Controls.Add(control, 1, layout.RowCount);
            layout.RowCount++;
        }

        /// <summary>
        /// SetLogicalOrPhysicalChanged enables this button only while the panel is changed.
        /// </summary>
        public override Button AcceptButton
        {
            get { return btnCommit; }
        }

        protected override void InitializeDataValue()
        {
            EditName.Text = SourceItem.Name;
            EditDescription.Text = SourceItem.Description;
            // Names of items that already exist in the store are not changed here.
            EditName.Enabled = !SourceItem.IsCreated && SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification;
            // The description stays editable for existing items, as long as the provider supports
            // schema modification.
            EditDescription.Enabled = SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification;
        }

        /// <summary>
        /// The name must pass the item's own rules and be unique among its siblings; the
        /// description must not be too long.
        /// </summary>
        protected override bool CheckValidated()
        {
            // The rules see the untrimmed text, while the sibling check and the length in the
            // message use the trimmed text.
            NameValidatingError error = SourceItem.ValidateName(EditName.Text);
            if (error == NameValidatingError.ErrEmpty)
            {
                GMErrorHandler.Instance().HandleWarning(this, LocalizedStrings.GetString("EditFeatureClass.EmptyName"));
                return false;
            }
            if (error == NameValidatingError.ErrSpecialCharacter)
            {
                GMErrorHandler.Instance().HandleError(this, LocalizedStrings.GetString("SchemaEditor.InvalidCharacters"));
                return false;
            }
            if (error == NameValidatingError.ErrTooLong)
            {
                // The limit shown is Property.LOGICAL_MAX_NAME for properties and Schema.MAX_NAME
                // for every other item; the current value is the trimmed length.
                GMErrorHandler.Instance().HandleWarning(this, LocalizedStrings.GetString("SchemaElement.NameTooLong")
                    .Replace("$(MAXVALUE)", "" + (SourceItem is Property ? Property.LOGICAL_MAX_NAME : Schema.MAX_NAME)).Replace("$(CURRENTVALUE)", "" + EditName.Text.Trim().Length));
                return false;
            }
            if (SourceItem.Parent != null)
            {
                foreach (Item sibling in SourceItem.Parent.Children)
                {
                    // The comparison is case-sensitive, so "Roads" beside a sibling "roads"
                    // passes.
                    if (!sibling.Equals(SourceItem) && sibling.Name.Equals(EditName.Text.Trim()))
                    {
                        GMErrorHandler.Instance().HandleWarning(this, LocalizedStrings.GetString("EditFeatureClass.ConflictName"));
                        return false;
                    }
                }
            }
            return CheckDescription();
        }

        /// <summary>
        /// The description must not be too long.
        /// </summary>
        protected bool CheckDescription()
        {
            // The length is checked on the text as typed, but the message reports the trimmed
            // length.
            if (SourceItem.ValidateDesc(EditDescription.Text) == DescValidatingError.ErrTooLong)
            {
                GMErrorHandler.Instance().HandleWarning(this, LocalizedStrings.GetString("SchemaElement.DescTooLong")
                    .Replace("$(MAXVALUE)", "" + Item.MAX_DESC_LEN).Replace("$(CURRENTVALUE)", "" + EditDescription.Text.Trim().Length));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Schema.Update takes the name and the description.
        /// </summary>
        protected override bool DoCommit()
        {
            // The name is trimmed and the description is passed as typed.
            return CommitHandle(EditName.Text.Trim(), EditDescription.Text);
        }
    }
}
