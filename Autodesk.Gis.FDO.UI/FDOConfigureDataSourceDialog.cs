using System.Windows.Forms;
using Autodesk.Gis.FDO.Atoms;
using Microsoft.VisualC;

namespace Autodesk.Gis.FDO.UI
{
	/// <summary>
	/// Panels registered for a provider may implement this to be told when they are shown or hidden
	/// and to supply their help topic.
	/// </summary>
	public interface IProviderPanel
	{
		void Activated();

		void Deactivated();

        // Help file used for this provider
        string HelpFile
        {
            get;
        }

        // Help keyword indexed in the help file for this provider.
        //  when the panel is active.
        string HelpKeyword
        {
            get;
        } 
 
	}

	public class FDOConfigureDataSourceDialog
	{
		private FDOConfigureDataSourceDialogImp m_pImp;

        // Singleton Pattern
        private FDOConfigureDataSourceDialog( FDOConfigureDataSourceDialogImp pImp)
        {
            m_pImp = pImp;
        }

        private static FDOConfigureDataSourceDialog m_pTheOneAndOnly;

        public static FDOConfigureDataSourceDialog Instance
        {
            get
            {
                if( m_pTheOneAndOnly == null)
                {
                    // Wraps the single implementation instance, so both singletons always share
                    // one registry and one set of connection state.
                    m_pTheOneAndOnly = new FDOConfigureDataSourceDialog( FDOConfigureDataSourceDialogImp.Instance);
                }
                return m_pTheOneAndOnly;
            }
        }

        ////////////////////////////
        //  API-1 
        public DialogResult ShowDialog( string fdlFileName, IWin32Window parent)
		{
            // Blocks until the dialog closes and returns how it was dismissed.
            return m_pImp.ShowDialog(  fdlFileName, parent);
		}

		#region "Provider Panel Registry"

		// Add a panel for the provider to the registry.
		public void RegisterProviderPanel(string providerName, Control panel)
		{
			// Throws if the provider name already has a panel, because the registry uses
			// Hashtable.Add.
			m_pImp.RegisterProviderPanel(providerName, panel);
		}

		// Return a Panel or UserControl for the provider specific configuration panel
		public Control GetProviderPanel(string providerName)
		{
			// Null when no panel is registered for this name.
			return m_pImp.GetProviderPanel(providerName);
		}

		// remove the registered panel for the provider.
		public void UnRegisterProviderControl(string providerName)
		{
			m_pImp.UnRegisterProviderControl(providerName);
		}

        public bool IsConfigureDialogActive
        {
            get
            {
                // True whenever an FDL file name is set, with no check on whether the form itself
                // is visible.
                return m_pImp.IsConfigureDialogActive;
            }
        }

        public string FDLFileName
        {
            get
            {
                return m_pImp.FDLFileName;
            }
        }

		#endregion

		#region "API - 2  called from Active Panel"

        // Return the names of the active provider's connection properties
        public string[] get_PropertyNames()
        {
            // Names come from the active provider's connection, so this is meant to be called from
            // the active panel.
            return m_pImp.PropertyNames;
        }

        // Return the current value of the active provider's connection property.
        public string GetProperty( string name)
        {
            return m_pImp.GetProperty( name);
        }

        // Set the value of a connection property.
        public void SetProperty( string name, string value)
        {
            // The value is passed as a string; any conversion is up to the implementation.
            m_pImp.SetProperty( name, value);
        }

        // Name of the current provider
        public string get_ActiveProviderName()
        {
            return m_pImp.ActiveProviderName;
        }

		#endregion
    }
}
