/*
 * A modal dialog that edits one connection property in the property dictionary held by the shared
 * configure-dialog implementation. The constructor uses FdoNative to read the property's required
 * flag, its allowed values and its current value. If the property has a list of values, a combo
 * box in the same spot replaces the text box. OK writes the shown value back, Reset reloads the
 * default into the box, and Cancel closes without writing.
 */
using System;
using System.Windows.Forms;
using Autodesk.Gis.FDO.Atoms;
using Microsoft.VisualC;

// This edit dialog is to edit a value in a ValueList pair
// with a visible NAME that is shown in 
// and with  indexed VALUE that is actually used.

namespace Autodesk.Gis.FDO.UI
{
	internal class EditDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// A null-terminated native name that is turned into a string again in each handler, so the
        /// pointer must stay readable until the dialog closes.
        /// </summary>
        private unsafe char *  m_pPropName;

		private System.Windows.Forms.Label m_pDescriptionLabel;
		private System.Windows.Forms.Label m_pValueLabel;
		private System.Windows.Forms.TextBox m_pDescriptionTextBox;
		private System.Windows.Forms.Panel m_pSpacerPanel;
		private System.Windows.Forms.TextBox m_pValueTextBox;
		private System.Windows.Forms.ComboBox m_pValueComboBox;
		private System.Windows.Forms.Panel m_pButtonPanel;
		private System.Windows.Forms.Button m_pAcceptButton;
		private System.Windows.Forms.Button m_pCancelButton;
		private System.Windows.Forms.Button m_pResetButton;
		private System.Windows.Forms.Panel m_pEditPanel;

        public unsafe EditDialog(char* pPropName)
        {
            m_pPropName = pPropName;
            InitializeComponent();

            // An enumerable property is picked from its value list, any other one is typed.
            FdoIConnectionPropertyDictionary* pDic = FDOConfigureDataSourceDialogImp.Instance.PropertyDictionary;
            string name = new string(m_pPropName);
            // The "(required)" suffix is added only to the displayed text; lookups use the plain
            // name.
            m_pDescriptionTextBox.Text = FdoNative.IsPropertyRequired(pDic, name) ? name + " (required)" : name;
            if (FdoNative.IsPropertyEnumerable(pDic, name))
            {
                m_pValueComboBox.Items.AddRange(FdoNative.EnumeratePropertyValues(pDic, name));
                m_pValueComboBox.Visible = true;
                m_pValueTextBox.Visible = false;
            }
            // The setter fills both boxes, so whichever box is visible shows the current value.
            Value = FdoNative.GetProperty(pDic, name);
        }

        // The value being edited, in whichever box shows.
        private string Value
        {
            get
            {
                // Only the visible box counts, so text left in the hidden text box is ignored for
                // enumerable properties.
                return m_pValueComboBox.Visible ? m_pValueComboBox.Text : m_pValueTextBox.Text;
            }
            set
            {
                m_pValueComboBox.Text = value;
                m_pValueTextBox.Text = value;
            }
        }

        private void InitializeComponent()
        {
            m_pEditPanel = new Panel();
            m_pDescriptionLabel = new Label();
            m_pDescriptionTextBox = new TextBox();
            m_pSpacerPanel = new Panel();
            m_pValueLabel = new Label();
            m_pValueTextBox = new TextBox();
            m_pValueComboBox = new ComboBox();
            m_pButtonPanel = new Panel();
            m_pAcceptButton = new Button();
            m_pCancelButton = new Button();
            m_pResetButton = new Button();

            m_pDescriptionLabel.Text = "Property:";
            m_pDescriptionLabel.SetBounds(8, 8, 300, 16);
            m_pDescriptionTextBox.ReadOnly = true;
            m_pDescriptionTextBox.SetBounds(8, 26, 300, 20);
            m_pSpacerPanel.SetBounds(8, 48, 300, 8);
            m_pValueLabel.Text = "Value:";
            m_pValueLabel.SetBounds(8, 58, 300, 16);
            m_pValueTextBox.SetBounds(8, 76, 300, 20);
            m_pValueComboBox.SetBounds(8, 76, 300, 20);
            m_pValueComboBox.Visible = false;
            m_pEditPanel.Dock = DockStyle.Fill;
            m_pEditPanel.Controls.AddRange(new Control[] { m_pDescriptionLabel, m_pDescriptionTextBox, m_pSpacerPanel, m_pValueLabel, m_pValueTextBox, m_pValueComboBox });

            m_pResetButton.Text = "Reset";
            m_pResetButton.SetBounds(8, 8, 80, 24);
            m_pResetButton.Click += new EventHandler(resetButtonClick);
            m_pAcceptButton.Text = "OK";
            m_pAcceptButton.SetBounds(140, 8, 80, 24);
            m_pAcceptButton.Click += new EventHandler(acceptButtonClick);
            m_pCancelButton.Text = "Cancel";
            m_pCancelButton.SetBounds(228, 8, 80, 24);
            m_pCancelButton.Click += new EventHandler(cancelButtonClick);
            m_pButtonPanel.Dock = DockStyle.Bottom;
            m_pButtonPanel.Height = 40;
            m_pButtonPanel.Controls.AddRange(new Control[] { m_pResetButton, m_pAcceptButton, m_pCancelButton });

            ClientSize = new System.Drawing.Size(316, 150);
            Controls.Add(m_pEditPanel);
            Controls.Add(m_pButtonPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Value";
            AcceptButton = m_pAcceptButton;
            CancelButton = m_pCancelButton;
        }

        // OK press sets the property to the value and closes
        protected unsafe void acceptButtonClick(object sender, EventArgs e)
        {
            FDOConfigureDataSourceDialogImp.Instance.SetProperty(new string(m_pPropName), Value);
            // The property is written before the dialog closes, so only OK changes the dictionary.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        // Reset press puts the property's default value back in the box
        protected unsafe void resetButtonClick(object sender, EventArgs e)
        {
            // This only changes the box; the dictionary keeps its old value until OK is pressed.
            Value = FdoNative.GetPropertyDefault(FDOConfigureDataSourceDialogImp.Instance.PropertyDictionary, new string(m_pPropName));
        }

        // Cancel press sets DialogResult to Cancel
		protected void cancelButtonClick(object sender, EventArgs e)
		{
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
	}
}
