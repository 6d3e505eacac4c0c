using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Autodesk.Gis.FDO.Atoms;
using Autodesk.Gis.FDO.UI;
using Microsoft.VisualC;

internal partial class SdeProviderTab : Panel, IProviderPanel
{
	// Connection State:
	//  Maintained by this dialog.
	private string m_pProviderName;

	private System.Windows.Forms.Label m_pLabelHeader;
	private System.Windows.Forms.Label m_pLabelLogin;
	private System.Windows.Forms.TextBox m_pUserBox;
	private System.Windows.Forms.TextBox m_pPasswdBox;
	private System.Windows.Forms.ComboBox m_pSourceCombo;
	private System.Windows.Forms.Button m_pTestButton;
	private System.Windows.Forms.Label m_pUserLabel;
	private System.Windows.Forms.Label m_pPasswdLabel;
	private System.Windows.Forms.Label m_pSourceLabel;
	private System.Windows.Forms.Label m_pInstanceLabel;
	private System.Windows.Forms.TextBox m_pInstanceBox;
	private System.Windows.Forms.TextBox m_pServerBox;
	private System.Windows.Forms.Label m_pServerLabel;

	public SdeProviderTab( String pName)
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
            // Reads the native help path as Unicode text, the same as the Oracle tab.
            return Marshal.PtrToStringUni( pStr);
        }
    }

    // The Configure Dialog for Feature Sources need to know this to 
	// include help topics that pertain to this panel.
    public virtual string HelpKeyword
    {
        get
        {
            // SDE's help keyword resource, different from the SDF and Oracle tabs.
            return Module1.LoadResourceString(154);
        }
    }

	public void DisposeTab()
	{
        GC.SuppressFinalize(this);
        // The false argument skips disposing managed child controls; suppressing finalization
        // first keeps this from running a second time.
        Dispose(false);
    }
}
