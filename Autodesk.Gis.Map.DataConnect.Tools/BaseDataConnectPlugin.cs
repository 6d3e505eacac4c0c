namespace Autodesk.Gis.Map.DataConnect.Tools
{
    using Autodesk.Gis.Fdo.Connections;    
    using System.Collections;
    using System.Windows.Forms;

    public abstract partial class BaseDataConnectPlugin : IDataConnectPlugin, System.IDisposable
    {
        /// <summary>
        /// holds the data connect UI object
        /// </summary>
        protected IDataConnectUI _pDataConnectUI = null;

        /// <summary>
        /// holds the provider name
        /// </summary>
        protected string providerName = null;        

        /// <summary>
        /// holds the feature source name
        /// </summary>
        protected string _strFeatureSourceName = null;

        /// <summary>
        /// holds the layer source name
        /// </summary>
        protected string _strLayerSourceName = null;

        /// <summary>
        /// holds the connection name
        /// </summary>
        protected string _strConnectionName = string.Empty;        

        /// <summary>
        /// constructor
        /// </summary>
        public BaseDataConnectPlugin()
        {

        }

        /// <summary>
        /// Attach the plug-in to the data connection UI dialog.
        /// 
        /// The FeatureSourceName identifies the Provider connection identifier or connection name.
        /// The LayerSourceName identifies the layer name or table identifier or table name.
        /// These arguments can be empty strings to indicate an unspecified value.
        /// </summary>
        /// <param name="pDataConnectUI">a valid data connection UI object</param>
        /// <param name="strProviderName">a string of the provider name,
        /// it must not null or empty</param>
        /// <param name="strFeatureSourceName">a string of the feature source name,
        /// it can be null or empty string</param>
        /// <param name="layerSourceName">a string of the layer source name,
        /// it can be null or empty string</param>
        public virtual void Attach(IDataConnectUI pDataConnectUI, string strProviderName, string strFeatureSourceName, string layerSourceName)
        {
            _pDataConnectUI = pDataConnectUI;
            providerName = strProviderName;
            _strFeatureSourceName = strFeatureSourceName;
            _strLayerSourceName = layerSourceName;

            // If given feature source name, will be used as the connection name as well.
            if (false == string.IsNullOrEmpty(strFeatureSourceName))
            {
                // The given name is reused as it is, with no uniqueness check against existing
                // feature sources.
                _strConnectionName = strFeatureSourceName;
            }
            // Else, generate a unique connection name
            else
            {
                // The base prefix is an empty string, so a subclass that doesn't override
                // DefaultConnectionNamePrefix passes an empty prefix to GenerateUniqueName.
                string strPrefix = DefaultConnectionNamePrefix;
                ArrayList names = FeatureSourceHelper.Names;
                // If FeatureSourceHelper.Names returns null, the connection name becomes null
                // rather than empty. Connect() then returns Disconnected without trying to connect
                // until ConnectionName is set.
                _strConnectionName = (null == names) ? null : (DataConnectUtils.GenerateUniqueName(names, strPrefix));
            }

            // This runs after all fields are assigned, so an override sees the new provider,
            // source and connection names.
            PluginNoteStateChanged();
        }
        /// <summary>
        /// Detach the plug-in from the data connection UI dialog.
        /// </summary>
        public virtual void Detach()
        {
            // Don't disconnect, in case the UI dialog is still open.
            _pDataConnectUI = null;
            providerName = null;
            _strFeatureSourceName = null;
            _strLayerSourceName = null;
            // This resets to string.Empty, the same value as before any Attach, not null, so a
            // later Connect() sees an empty name and fails early.
            _strConnectionName = string.Empty;

            // This runs after the fields are cleared, so an override can tell that the plug-in is
            // detached.
            PluginNoteStateChanged();
        }

        /// <summary>
        /// Returns the data connection UI object
        /// </summary>
        public virtual IDataConnectUI DataConnectUI
        {
            get
            {
                return _pDataConnectUI;
            }
        }

        /// <summary>
        /// Returns the provider name
        /// </summary>
        public virtual string ProviderName
        {
            get
            {
                return providerName;
            }
        }

        /// <summary>
        /// Returns the feature source name
        /// </summary>
        public virtual string FeatureSourceName
        {
            get
            {
                return _strFeatureSourceName;
            }
        }

        /// <summary>
        /// Returns the layer source name
        /// </summary>
        public virtual string LayerSourceName
        {
            get
            {
                return _strLayerSourceName;
            }
        }

        /// <summary>
        /// Returns the plug-in control.
        /// Must be a valid Windows.Forms.UserControl object.
        /// 
        /// This control is embedded into the full Data Connection UI dialog box.
        /// </summary>
        public abstract System.Windows.Forms.Control PluginControl
        {
            get;
        }

        /// <summary>
        /// Gives the plug-in an opportunity to update it's state when something
        /// interesting has changed.
        /// 
        /// Called whenever any actions are taken, such as Attach(), Detach(), or the embedded
        /// PluginControl sends notify events.
        /// </summary>
        public virtual void PluginNoteStateChanged()
        {
        }

        /// <summary>
        /// Called before attempting to connect, usually through connection parameters that have
        /// already been entered.
        /// </summary>
        public virtual void BeforeConnect()
        {
        }

        /// <summary>
        /// Connect to the DataConnect service provider.
        /// This method is called after any LayerSource connections have been made.
        /// 
        /// Return the ConnectionState enumeration value.
        /// </summary>
        /// <returns>
        /// </returns>
        public virtual ConnectionState Connect()
        {
            // Already connected?
            if (ConnectionState.Connected == this.ConnectionState)
            {
                // Returning early keeps a second Connect() from raising FeatureSourceAdded again
                // for the same source.
                return ConnectionState.Connected;
            }

            // A null or empty name (after Detach, or when Names was null in Attach) fails right
            // away, without calling ConnectWithName.
            if (string.IsNullOrEmpty(this.ConnectionName))
            {
                return ConnectionState.Disconnected;
            }

            ConnectionState connectionState = ConnectionState.Disconnected;

            // Must be read before ConnectWithName, because a successful connect overwrites
            // _strFeatureSourceName at the next step. Reading it afterwards would always give
            // false, and FeatureSourceAdded would never be raised.
            bool IsNewFeatureSource = string.IsNullOrEmpty(this.FeatureSourceName);
            // Connect using connection name
            connectionState = this.ConnectWithName(ConnectionName);

            // Success?
            if (ConnectionState.Connected == connectionState)
            {
                // This holds because an empty name already returned Disconnected above.
                System.Diagnostics.Debug.Assert(false == string.IsNullOrEmpty(ConnectionName));

                // Note the *new* feature source name only (not set before connecting when name is empty string)
                _strFeatureSourceName = ConnectionName;

                // Invoke the UI callback with FeatureSourceAdded
                if (IsNewFeatureSource)
                {
                    // This is raised only when Attach got no feature source name, so a source that
                    // was passed in is not reported as added. DataConnectUI is null after Detach,
                    // but Detach also empties the connection name, so Connect returns before this
                    // point unless ConnectionName was set again.
                    DataConnectUI.FeatureSourceAdded(FeatureSourceName);
                }
            }

            return connectionState;
        }
       
        /// <summary>
        /// Notification that a previous Connect() succeeded or failed.
        /// </summary>
        /// <param name="bSucceeded">True for success, false for failure.
        /// </param>
        public virtual void AfterConnect(bool bSucceeded)
        {
        }

        /// <summary>
        /// expose the connection name
        /// </summary>
        public virtual string ConnectionName
        {
            get
            {
                return _strConnectionName;
            }
            set
            {
                _strConnectionName = value;
            }
        }
       
        /// <summary>
        /// Disconnect from the DataConnect service provider.
        /// 
        /// This method is called before any LayerSource connections are disconnected.
        /// </summary>
        public virtual void Disconnect()
        {
            // FeatureSourceName is set only by Attach or by a successful Connect. With no name, or
            // when already disconnected, nothing is handed to FeatureSourceHelper.
            if (!string.IsNullOrEmpty(FeatureSourceName) && ConnectionState.Disconnected != ConnectionState)
            {
                FeatureSourceHelper.Disconnect(FeatureSourceName);
            }
        }

        /// <summary>
        /// True for ArcSDE style two-stage connections.
        ///
        /// ArcSDE requires a first stage connection to create the database, providing the administrator
        /// username and password and the name of the database server.
        ///
        /// Two-stage gets the user username and password and name of database instance
        /// to support DataConnect LayerSource and FeatureSource names.
        /// </summary>
        public virtual bool TwoStageConnect
        {
            get
            {
                // The base plug-in is single-stage, and ConnectionParametersStageTwo stays empty
                // unless a subclass overrides both.
                return false;
            }
        }

        /// <summary>
        /// Dictionary of connection parameters, a map of parameter names and parameter object references.
        /// 
        /// This dictionary is used both to validate complete connection parameters and to create an
        /// appropriate UI for getting those parameters from the user.
        /// </summary>
        public virtual IDictionary ConnectionParameters
        {
            get
            {
                // A new Hashtable is built on every read, so changes made to the returned
                // dictionary are not kept between calls.
                return new Hashtable();
            }
        }

        /// <summary>
        /// Dictionary of connection parameters for the TwoStageConnect method.
        /// </summary>
        public virtual IDictionary ConnectionParametersStageTwo
        {
            get
            {
                // Like ConnectionParameters, each read returns a new, empty Hashtable.
                return new Hashtable();
            }
        }

        /// <summary>
        /// The default connection name prefix, used when no explicit feature source name is given.
        /// </summary>
        public virtual string DefaultConnectionNamePrefix
        {
            get
            {
                return string.Empty;
            }
        }
       
        /// <summary>
        /// the key of the password in the connection parameter dictionary
        /// </summary>
        public virtual string PasswordParameterKey
        {
            get
            {
                // An empty key means the base plug-in names no password parameter.
                return string.Empty;
            }
        }

        /// <summary>
        /// holds the key name for the password remembered when connecting
        /// </summary>
        public static string k_strRememberPasswordParamKey = "@RememberPassword";

        /// <summary>
        /// the key of the remember password flag in the connection parameter dictionary
        /// </summary>
        public virtual string PasswordRememberedParameterKey
        {
            get
            {
                // This returns the current value of the public static field, so assigning that
                // field changes the key for every plug-in that doesn't override this property.
                return k_strRememberPasswordParamKey;
            }
        }

        /// <summary>
        /// dispose function that is called when its resources are released
        /// </summary>
        /// <param name="bDisposing"></param>
        protected virtual void Dispose(bool bDisposing)
        {
            if (!bDisposing)
            {
                System.GC.SuppressFinalize(this);
            }
        }
        /// <summary>
        /// releases resources used by plug-in.
        /// </summary>        
        public void Dispose()
        {
            Dispose(true);
            // Calling SuppressFinalize after Dispose(true) means that, once disposed explicitly,
            // the object is not finalized again.
            System.GC.SuppressFinalize(this);
        }
    }
}
