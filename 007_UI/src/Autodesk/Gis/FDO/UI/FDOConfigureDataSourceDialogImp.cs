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
                NativeModule.Release( (GisIDisposable*) m_pPropertyDic);
                m_pPropertyDic = null;
            }

            if( m_pConnection != null)
            {
                NativeModule.Release( (GisIDisposable*) m_pConnection );
                m_pConnection = null;
            }
        }
    }
}
