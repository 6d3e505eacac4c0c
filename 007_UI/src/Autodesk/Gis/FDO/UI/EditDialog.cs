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
        /// Native character pointer to the property name; it is not managed by this form.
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

        // Cancel press sets DialogResult to Cancel
		protected void cancelButtonClick(object sender, EventArgs e)
		{
            // Setting DialogResult on a modal form closes it, so no explicit Close call is needed.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
	}
}
