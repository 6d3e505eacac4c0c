using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Modal editor of a list of strings (the values of a value-list constraint), one per line.
    /// </summary>
    public class StringListEditorForm : Form
    {
        private TextBox textBoxValues = new TextBox();

        public StringListEditorForm()
        {
            Text = LocalizedStrings.GetString("StringListEditorForm.Title");
            textBoxValues.Multiline = true;
            textBoxValues.ScrollBars = ScrollBars.Vertical;
            textBoxValues.Dock = DockStyle.Fill;
            AddOkCancel(this, textBoxValues);
        }

        /// <summary>
        /// Lays out a modal dialog: the body above a row of OK and Cancel buttons, which close it.
        /// </summary>
        internal static void AddOkCancel(Form dialog, Control body)
        {
            Button ok = new Button();
            ok.Text = LocalizedStrings.GetString("StringListEditorForm.OK");
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = LocalizedStrings.GetString("StringListEditorForm.Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            dialog.Controls.Add(body);
            dialog.Controls.Add(buttons);
            dialog.AcceptButton = ok;
            dialog.CancelButton = cancel;
            dialog.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The non-empty lines of the text box.
        /// </summary>
        public List<string> ValueList
        {
            get
            {
                List<string> values = new List<string>();
                foreach (string line in textBoxValues.Lines)
                {
                    if (line.Trim().Length > 0)
                    {
                        values.Add(line.Trim());
                    }
                }
                return values;
            }
            set
            {
                textBoxValues.Lines = value == null ? new string[0] : value.ToArray();
            }
        }
    }
}
