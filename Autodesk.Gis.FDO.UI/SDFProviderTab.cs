using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Autodesk.Gis.FDO.Atoms;
using Autodesk.Gis.FDO.UI;
using Microsoft.VisualC;

internal partial class SDFProviderTab : Panel, IProviderPanel
{
	private System.Windows.Forms.OpenFileDialog m_pOpenFileDialog;
	private Label m_pHeaderLabel;
	private System.Windows.Forms.Panel m_pEditPanel;
	private System.Windows.Forms.TextBox m_pFileTextBox;
	private System.Windows.Forms.Button m_pBrowseButton;
	private System.Windows.Forms.Button m_pCreateButton;
	private System.Windows.Forms.Panel m_pSpacerBoxH;
	private System.Windows.Forms.CheckBox m_pReadOnlyCheck;
	private System.Windows.Forms.Panel m_SurroundingPanel;
	private System.Windows.Forms.Label m_pSelectFileNameLabel;
	private System.Windows.Forms.Panel m_pEditPanel2;
	private System.Windows.Forms.Label m_pReadOnlyLabel;
	private System.Windows.Forms.Panel m_pReadOnlyPanel;
    /// <summary>
    /// The provider name is supplied by the caller, so one tab class can serve any file-based
    /// provider.
    /// </summary>
    private string m_pProviderName; // SDF is no longer hardcoded

	public SDFProviderTab( String pName)
	{
		m_pProviderName = pName;
		InitializeComponent();
	}

	// The Configure Dialog for Feature Sources need to know this to 
	// include help topics that pertain to this panel.
    public virtual unsafe string HelpFile
    {
        get
        {
            IntPtr pStr = new IntPtr((void*) Module1.pStrHelpFile);
            // Reads the native help path as Unicode text, the same as the Oracle and SDE tabs.
            return Marshal.PtrToStringUni( pStr);
        }
    }

    // The Configure Dialog for Feature Sources need to know this to 
	// include help topics that pertain to this panel.
    public virtual string HelpKeyword
    {
        get
        {
            // Keyword text comes from the native string resources, so it follows the localized
            // build.
            return Module1.LoadResourceString(150);
        }
    }

	private void BrowseButtonClick(object sender, System.EventArgs args)
	{
		// The file dialog is made once and reused, so the filter and restored directory persist
		// between browses.
		if (null == m_pOpenFileDialog)
		{
			m_pOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			m_pOpenFileDialog.Filter = Module1.LoadResourceString( 128);
			m_pOpenFileDialog.RestoreDirectory = true;
		}
		// Owned by the enclosing form so it stays modal over the configure dialog; the box is left
		// unchanged unless OK is pressed.
		DialogResult rslt = m_pOpenFileDialog.ShowDialog(this.FindForm());
		if (DialogResult.OK == rslt)
		{
			m_pFileTextBox.Text = m_pOpenFileDialog.FileName;
		}
	}

    public void DisposeTab()
	{
        // Finalization is suppressed before disposing with false, so only the unmanaged path runs
        // and no finalizer repeats it.
        GC.SuppressFinalize(this);
        Dispose(false);
    }
}
