using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Autodesk.Gis.FDO.Atoms;
using Autodesk.Gis.FDO.UI;
using Microsoft.VisualC;

internal partial class OracleProviderTab : Panel, IProviderPanel
{

	// Connection State:
	//  Maintained by this dialog.
	private string m_pProviderName;

	private System.Windows.Forms.Label m_pUserLabel;
	private System.Windows.Forms.Label m_pPasswdLabel;
	private System.Windows.Forms.Label m_pLabelHeader;
	private System.Windows.Forms.Label m_pLabelLogin;
	private System.Windows.Forms.Label m_pLabelSpecify;
	private System.Windows.Forms.Label m_pLabelService;
	private System.Windows.Forms.TextBox m_pUserBox;
	private System.Windows.Forms.TextBox m_pPasswdBox;
	private System.Windows.Forms.ComboBox m_pSourceCombo;
	private System.Windows.Forms.TextBox m_pSvcBox;
	private System.Windows.Forms.Button m_pTestButton;

	public OracleProviderTab( String pName)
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
            // Reads the native help path as Unicode text.
            return Marshal.PtrToStringUni( pStr);
        }
    }

    // The Configure Dialog for Feature Sources need to know this to 
	// include help topics that pertain to this panel.
    public virtual string HelpKeyword
    {
        get
        {
            // Oracle's help keyword resource; each provider tab uses its own resource id.
            return Module1.LoadResourceString(152);
        }
    }

    public void DisposeTab()
	{
        // Finalization is suppressed first; disposing with false then skips releasing the child
        // controls.
        GC.SuppressFinalize(this);
        Dispose(false);
    }
}
