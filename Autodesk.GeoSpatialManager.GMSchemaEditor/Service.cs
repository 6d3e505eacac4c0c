/*
 * Represents a server connection in the item tree, holding the service, data store and connection
 * names plus credentials, with DataStore items as children. Its command list switches between a
 * connected and a disconnected set based on IsConnected. GetFeatureSourceCollection builds a
 * feature source from the parent Provider's driver string, connects it with the service name and
 * credentials, starts a session, and adds it to the caller's collection under this item's name.
 */
using System;
using System.Text;
using Autodesk.GeoSpatialManager.GMSchemaInterface;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// 服务器
    /// </summary>
    public class Service : Item
    {
        /// <summary>
        /// Changed only through IsConnected and used here only to choose the command set;
        /// GetFeatureSourceCollection does not update it.
        /// </summary>
        private bool m_isConnected;

        private String serviceName;
        private String dataStoreName;
        private String connectionName;
        private String username;
        private String password;

        /// <summary>
        /// Backs AutoSave and starts false.
        /// </summary>
        private bool m_isAutomaticPasswd;

        public override ItemTreeNode CreateTreeNode()
        {
            return new ServiceNode(this);
        }

        /// <summary>
        /// Passes internalName and name separately to the base and always marks the item as
        /// created. It starts disconnected with AutoSave off.
        /// </summary>
        public Service(Item parent, string internalName, string name, string desc)
            : base(parent, internalName, name, desc, true)
        {
            m_isConnected = false;
            m_isAutomaticPasswd = false;
        }

        #region IVisitable Methods
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return visitor.VisitService(this, mode, args);
        }
        #endregion

        public override string[] EnumerateCommands()
        {
            // While connected the node offers disconnect, new data store and show; otherwise it
            // offers only connect.
            return m_isConnected == true ?
                new string[] { "DataResource.Disconnect", "DataStore.New", "DataResource.Show" } :
                new string[] { "DataResource.Connect" };
        }

        public override string ChildTypeName
        {
            get
            {
                return LocalizedStrings.GetString("Default.DataStoreName");
            }
        }

        /// <summary>
        /// 是否已经连接到服务器
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return m_isConnected;
            }
            set
            {
                m_isConnected = value;
            }
        }

        public String ServiceName
        {
            get
            {
                return serviceName;
            }
            set
            {
                serviceName = value;
            }
        }

        public String DataStoreName
        {
            get
            {
                return dataStoreName;
            }
            set
            {
                dataStoreName = value;
            }
        }

        public String ConnectionName
        {
            get
            {
                return connectionName;
            }
            set
            {
                connectionName = value;
            }
        }

        public String Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        public String Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public bool AutoSave
        {
            get
            {
                return m_isAutomaticPasswd;
            }
            set
            {
                this.m_isAutomaticPasswd = value;
            }
        }

        /// <summary>
        /// Returns the first child whose name equals dataStoreName, using an ordinal,
        /// case-sensitive comparison. A null, empty or unknown name gives null, and the cast
        /// expects every matching child to be a DataStore.
        /// </summary>
        public DataStore FindDataStore(String dataStoreName)
        {
            if (dataStoreName == null || dataStoreName == "") return null;
            foreach (Item item in Children)
                if (item.Name == dataStoreName)
                    return (DataStore)(item);
            return null;
        }

        public IGWSFeatureSourceCollection GetFeatureSourceCollection(IGWSFeatureSourceCollection collection)
        {
            // Parent must be a Provider, or the cast throws InvalidCastException.
            IGWSFeatureSource source = IGWSFeatureSource.Create(((Provider)(Parent)).DriverString);
            
            IGWSConnectionParameters connectParameter
			= new IGWSConnectionParameters();
            connectParameter.Insert("service", ServiceName);
			connectParameter.Insert("user", Username);
			connectParameter.Insert("password", Password);
			// Connect and StartSession run before the source is added, so if either throws, the
			// collection is left unchanged.
			source.Connect(connectParameter);
            source.StartSession();
            // The item's Name is the key, and the collection passed in is returned rather than a
            // copy.
            collection.Add(Name, source);
            return collection;
        }
    }
}
