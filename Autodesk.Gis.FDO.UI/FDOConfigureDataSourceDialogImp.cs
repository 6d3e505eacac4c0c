using System.Collections;
using System.Windows.Forms;
using Autodesk.Gis.FDO.Atoms;
using Microsoft.VisualC;

namespace Autodesk.Gis.FDO.UI
{
    //Wrapped by Autodesk.Gis.FDO.UI.FDOConfigureDataSourceDialog
	class FDOConfigureDataSourceDialogImp
    {
        // private members
        unsafe FdoIConnection* m_pConnection;
        unsafe FdoIConnectionPropertyDictionary* m_pPropertyDic;
        string m_pProvName;
        ConfigurationDialogForm m_pForm;
		Hashtable m_pProviderRegistry;
        string m_pFileName;
        unsafe JalnoRelFdoFeatureSourceConfiguration* m_pFdoFeatSourConf;
		static FDOConfigureDataSourceDialogImp m_pTheOneAndOnly;

        private FDOConfigureDataSourceDialogImp()
        {
            m_pProviderRegistry = new Hashtable();
        }

        // Opens the dialog on the configuration held in the file (a new one when the file does
        // not exist yet); OK writes the active provider and its connection properties back to it.
        public unsafe DialogResult ShowDialog(string fdlFileName, IWin32Window parent)
        {
            m_pFileName = fdlFileName;
            m_pFdoFeatSourConf = FdoNative.LoadConfiguration(fdlFileName);
            DialogResult result;
            try
            {
                m_pForm = new ConfigurationDialogForm();
                result = m_pForm.ShowDialog(parent);
                if (result == DialogResult.OK && m_pPropertyDic != null)
                {
                    FdoNative.SetConfiguration(m_pFdoFeatSourConf, m_pProvName, m_pPropertyDic);
                    FdoNative.SaveConfiguration(m_pFdoFeatSourConf, fdlFileName);
                }
            }
            finally
            {
                if (m_pForm != null)
                {
                    m_pForm.Dispose();
                    m_pForm = null;
                }
                ReleaseFdoMembers();
                m_pProvName = null;
                Module1.Release((GisIDisposable*)m_pFdoFeatSourConf);
                m_pFdoFeatSourConf = null;
                m_pFileName = null;
            }
            return result;
        }

        // Names of the active provider's connection properties (none without a connection).
        public unsafe string[] PropertyNames
        {
            get
            {
                return m_pPropertyDic == null ? new string[0] : FdoNative.GetPropertyNames(m_pPropertyDic);
            }
        }

        public unsafe string GetProperty(string name)
        {
            return FdoNative.GetProperty(m_pPropertyDic, name);
        }

        public unsafe void SetProperty(string name, string value)
        {
            FdoNative.SetProperty(m_pPropertyDic, name, value);
        }

        // Providers of the registry, in its order.
        internal string[] ProviderNames
        {
            get
            {
                return FdoNative.GetProviderNames();
            }
        }

        // Provider named by the file being configured, or null.
        internal unsafe string ConfiguredProviderName
        {
            get
            {
                return m_pFdoFeatSourConf == null ? null : FdoNative.GetProviderName(m_pFdoFeatSourConf);
            }
        }

        // Replaces the connection by a new one of the provider. The file's properties are set on it
        // when the file names this provider.
        internal unsafe void CreateConnection(string provName)
        {
            ReleaseFdoMembers();
            m_pConnection = FdoNative.CreateConnection(provName);
            m_pPropertyDic = FdoNative.GetConnectionProperties(m_pConnection);
            m_pProvName = provName;
            if (provName == ConfiguredProviderName)
            {
                foreach (string name in FdoNative.GetPropertyNames(m_pFdoFeatSourConf))
                {
                    FdoNative.SetProperty(m_pPropertyDic, name, FdoNative.GetProperty(m_pFdoFeatSourConf, name));
                }
            }
        }

        // Establishes the connection anew with the properties set, to check them; null when it
        // opens (it stays open, so its data stores can be listed), else the reason it failed.
        internal unsafe string TestConnection()
        {
            if (m_pConnection == null)
            {
                return null;
            }
            try
            {
                FdoNative.Close(m_pConnection);
                FdoNative.Open(m_pConnection);
                return null;
            }
            catch (System.Exception e)
            {
                return e.Message;
            }
        }

        // A provider tab's Test button: the connection takes the tab's values and is established;
        // its data stores fill the list, or the reason it failed shows.
        internal unsafe void TestConnection(IProviderPanel tab, string caption, ComboBox dataStores)
        {
            tab.Deactivated();
            string message = TestConnection();
            if (message != null)
            {
                MessageBox.Show(dataStores.FindForm(), message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            dataStores.Items.Clear();
            dataStores.Items.AddRange(FdoNative.EnumeratePropertyValues(m_pPropertyDic, "DataStore"));
        }

		public void RegisterProviderPanel(string providerName, Control panel)
		{
			// Hashtable.Add throws ArgumentException when the provider name is already registered,
			// and also on a null name; unregister first to replace a panel.
			m_pProviderRegistry.Add(providerName, panel);
		}

		// Return a Panel or UserControl for the provider specific configuration panel
		public Control GetProviderPanel(string providerName)
		{
			// A name with no registered panel yields null, not an exception; a null name throws
			// ArgumentNullException from the Hashtable indexer.
			return m_pProviderRegistry[  providerName] as Control;
		}

		// remove the provider panel from registry
		public void UnRegisterProviderControl(string providerName)
		{
			// Removing a name that is not registered does nothing.
			m_pProviderRegistry.Remove(providerName);
		}

        public bool IsConfigureDialogActive
        {
            get
            {
                // Active means a file name is held; it goes by the file field alone, not by
                // whether the form is showing.
                return m_pFileName != null;
            }
        }

        // Name of the file currently used from last FDODialog open
        // Or null, if no file is used.
        public string FDLFileName
        {
            get
            {
                return m_pFileName;
            }
        }

        public static FDOConfigureDataSourceDialogImp Instance
        {
            get
            {
                // Lazy creation with no locking, so this relies on being reached from a single UI
                // thread.
                if( m_pTheOneAndOnly == null)
                {
                    m_pTheOneAndOnly = new FDOConfigureDataSourceDialogImp();
                }
                return m_pTheOneAndOnly;
            }
        }

        public string ActiveProviderName
        {
            get
            {
                return m_pProvName;
            }
        }

        //-------------------------------------------------------
        internal unsafe FdoIConnection* Connection
        {
            get
            {
                // Raw native pointer; callers must not release it, since ReleaseFdoMembers owns
                // that.
                return m_pConnection;
            }
        }

        internal unsafe FdoIConnectionPropertyDictionary* PropertyDictionary
        {
            get
            {
                return m_pPropertyDic;
            }
        }

        private unsafe void ReleaseFdoMembers()
        {
            // The dictionary is released before the connection it was obtained from, and each
            // pointer is nulled so a second call releases nothing twice.
            if( m_pPropertyDic != null)
            {
                Module1.Release( (GisIDisposable*) m_pPropertyDic);
                m_pPropertyDic = null;
            }

            if( m_pConnection != null)
            {
                Module1.Release( (GisIDisposable*) m_pConnection );
                m_pConnection = null;
            }
        }
    }
}
