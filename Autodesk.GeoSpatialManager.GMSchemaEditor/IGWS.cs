/*
 * Thin wrappers over FDO connections for the schema editor. IGWSConnectionParameters gathers
 * name/value pairs that IGWSFeatureSource.Connect copies into a new FDO connection held by an
 * IGWSFeatureSourceSession. That connection is opened only later, by StartSession, and only when
 * it is not already open. Feature sources and descriptors live in Hashtable-backed collections
 * keyed by name. FeatureSourceCollectionManager and JalnoRelFeatureSourceManager each hand out one
 * lazily created collection that every later call shares.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.Collections;
    using Autodesk.Gis.Fdo;
    using Autodesk.Gis.Fdo.Connections;
    using Autodesk.Gis.Fdo.Connections.Providers;
    using Autodesk.Gis.Fdo.SchemaBase.Schema;

    // is a collection of FeatureSourceCollection
    public class IGWS
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every caller of
        /// FeatureSourceCollection works on the same object.
        /// </summary>
        private IGWSFeatureSourceCollection collection;

        public IGWS()
        {
            this.collection = new IGWSFeatureSourceCollection();
        }

        public IGWSFeatureSourceCollection FeatureSourceCollection
        {
            get
            {
                return this.collection;
            }
        }
    }

    public class IGWSConnectionParameters
    {
        private Hashtable m_name2value;

        public IGWSConnectionParameters()
        {
            this.m_name2value = new Hashtable();
        }

        public void Insert(string name, string value)
        {
            // Hashtable.Add throws ArgumentException for a name already inserted and
            // ArgumentNullException for a null name.
            this.m_name2value.Add(name, value);
        }

        public Hashtable Name2ValueMap
        {
            get
            {
                // Returns the live table, not a copy, so changes made through it are seen by a
                // later Connect.
                return m_name2value;
            }
        }
    }

    public class IGWSFeatureSourceSession
    {
        private string provider;
        private Autodesk.Gis.Fdo.Connections.IConnection connection;
        private Autodesk.Gis.Fdo.Connections.IConnectionPropertyDictionary propertyDict;

        /// <summary>
        /// Creates the connection and sets its properties but does not open it; StartTransaction
        /// does that.
        /// </summary>
        public IGWSFeatureSourceSession(string provider, Hashtable param)
        {
            this.provider = provider;
            
            Autodesk.Gis.Fdo.IConnectionManager conman = Autodesk.Gis.Fdo.ClientServices.FeatureAccessManager.GetConnectionManager();
            this.connection = conman.CreateConnection(provider);

            this.propertyDict = this.connection.ConnectionInfo.ConnectionProperties;

            string propName;
            foreach (string key in param.Keys)
            {
                propName = key;
                // Every value must be a string or null; any other type makes the cast throw
                // InvalidCastException. Properties are set in Hashtable enumeration order, which
                // is unspecified.
                this.propertyDict.SetProperty(propName, (string)(param[key]));
            }
        }

        /// <summary>
        /// A session over a connection made elsewhere, open or not.
        /// </summary>
        public IGWSFeatureSourceSession(Autodesk.Gis.Fdo.Connections.IConnection connection)
        {
            // The provider name is taken from the connection itself, so both constructors leave
            // the same three fields set.
            this.provider = connection.ConnectionInfo.ProviderName;
            this.connection = connection;
            this.propertyDict = connection.ConnectionInfo.ConnectionProperties;
        }

        public Autodesk.Gis.Fdo.Connections.IConnection Connection
        {
            get
            {
                return connection;
            }
        }

        public void StartTransaction()
        {
            // Only opens the connection. IGWSFeatureSource.StartSession calls it just when the
            // state is not Open.
            connection.Open();
        }
    }

    // wrap FdoProvider
    public class IGWSFeatureSource
    {
        /// <summary>
        /// Null for a source made by Create(string) until Connect(parameters) builds one;
        /// Create(IConnection) sets it immediately.
        /// </summary>
        private IGWSFeatureSourceSession session;
        /// <summary>
        /// Set by Connect and cleared by Disconnect. It does not follow the connection's real
        /// state, which can still be closed while this is true.
        /// </summary>
        private bool isConnected;

        string provider;
        private string[] m_names;

        /// <summary>
        /// The source made here has no session, so Connect(parameters) must run before StartSession
        /// or Connect().
        /// </summary>
        public static IGWSFeatureSource Create(string provider)
        {
            IGWSFeatureSource fs = new IGWSFeatureSource(provider);

            Random random = new Random();
            int count = random.Next(5);
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                string name = provider + "FeatureLayer" + i + "_" + count;
                names[i] = name;
            }
            fs.LayerNames = names;

            return fs;
        }

        /// <summary>
        /// Wraps a connection made elsewhere; Connect or StartSession opens it when it is not open.
        /// </summary>
        public static IGWSFeatureSource Create(Autodesk.Gis.Fdo.Connections.IConnection connection)
        {
            IGWSFeatureSource fs = new IGWSFeatureSource(connection.ConnectionInfo.ProviderName);
            fs.session = new IGWSFeatureSourceSession(connection);
            return fs;
        }

        /// <summary>
        /// Connects a source made by Create(IConnection): opens its connection when it is not open.
        /// </summary>
        public void Connect()
        {
            // Needs an existing session. On a source without one, StartSession throws
            // NullReferenceException before IsConnected is set.
            StartSession();
            isConnected = true;
        }

        public void Connect(IGWSConnectionParameters param)
        {
            // Closes any earlier connection first. The new session's connection stays closed until
            // StartSession opens it.
            Disconnect();
            session = new IGWSFeatureSourceSession(provider, param.Name2ValueMap);
            isConnected = true;
        }

        /// <summary>
        /// Opens the connection when it is not open and returns the same session object.
        /// </summary>
        public IGWSFeatureSourceSession StartSession()
        {
            // Repeated calls reuse the open connection. After Disconnect the same session object
            // is kept, and its connection is reopened here.
            if (session.Connection.ConnectionState != Autodesk.Gis.Fdo.Connections.ConnectionState.Open)
            {
                session.StartTransaction();
            }
            return session;
        }

        public void Disconnect()
        {
            if (session != null)
            {
                // With no session, only the flag is cleared.
                session.Connection.Close();
            }
            isConnected = false;
        }

        public string[] LayerNames
        {
            get
            {
                return m_names;
            }
            set
            {
                // Stores the array itself, so callers that change its elements change the source's
                // names.
                m_names = value;
            }
        }

        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
        }

        /// <summary>
        /// Private, so instances come only from the two Create overloads.
        /// </summary>
        private IGWSFeatureSource(string provider)
        {
            this.provider = provider;
        }
    }

    // wrap FdoFeatureSourceCollection
    public class IGWSFeatureSourceCollection
    {
        private Hashtable featureSourceCollection;

        public IGWSFeatureSourceCollection()
        {
            featureSourceCollection = new Hashtable();
        }

        public string[] Names
        {
            get
            {
                string[] names = new string[featureSourceCollection.Count];
                featureSourceCollection.Keys.CopyTo(names, 0);
                // A snapshot copy in Hashtable order, which is unspecified; later calls to Add do
                // not change an array already returned.
                return names;
            }
        }

        public IGWSFeatureSource Find(string name)
        {
            // Returns null for a name not present; a null name throws ArgumentNullException.
            return (IGWSFeatureSource) featureSourceCollection[name];
        }

        public void Add(string name, IGWSFeatureSource featureSource)
        {
            // Throws ArgumentException when the name is already present; nothing is replaced here.
            featureSourceCollection.Add(name, featureSource);
        }
    }
}

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.Collections;
    using Autodesk.Gis.Fdo;
    using Autodesk.Gis.Fdo.Connections;
    using Autodesk.Gis.Fdo.Connections.Providers;
    using Autodesk.Gis.Fdo.SchemaBase.Schema;

    /// <summary>
    /// Has no members; GetFSDCollection takes one but does not read it.
    /// </summary>
    public class AcDbDatabase
    {
        public AcDbDatabase()
        {
        }
    }

    public class FeatureSourceDescriptor
    {
        private string featureClass;
        private string provider;
        private string dataStore;

        /// <summary>
        /// Fields are set only here, so a descriptor never changes; the collection's Update swaps
        /// in a new one instead.
        /// </summary>
        public FeatureSourceDescriptor(string featureClass, string provider, string dataStore)
        {
            this.featureClass = featureClass;
            this.provider = provider;
            this.dataStore = dataStore;
        }

        public string FeatureClass
        {
            get
            {
                return this.featureClass;
            }
        }

        public string Provider
        {
            get
            {
                return this.provider;
            }
        }

        public string DataStore
        {
            get
            {
                return this.dataStore;
            }
        }
    }

    public class JalnoRelFSDCollection
    {
        private Hashtable featureSourceDescriptorCollection;

        public JalnoRelFSDCollection()
        {
            featureSourceDescriptorCollection = new Hashtable();
        }

        public string[] Names
        {
            get
            {
                string[] names = new string[featureSourceDescriptorCollection.Count];
                featureSourceDescriptorCollection.Keys.CopyTo(names, 0);
                return names;
            }
        }

        public FeatureSourceDescriptor Get(string name)
        {
            // Null when the name is absent.
            return (FeatureSourceDescriptor) featureSourceDescriptorCollection[name];
        }

        public void Add(string name, FeatureSourceDescriptor fsd)
        {
            // Throws on a duplicate name, whereas Update inserts or replaces.
            featureSourceDescriptorCollection.Add(name, fsd);
        }

        public void Remove(string name)
        {
            // Removing an absent name does nothing.
            featureSourceDescriptorCollection.Remove(name);
        }

        public void Update(string name, FeatureSourceDescriptor fsd)
        {
            featureSourceDescriptorCollection[name] = fsd;
        }
    }

    public class JalnoRelFeatureSourceManager
    {
        private JalnoRelFSDCollection collection;

        /// <summary>
        /// The database argument is ignored. Each manager instance makes one collection on its
        /// first call and returns it for every database.
        /// </summary>
        public JalnoRelFSDCollection GetFSDCollection(AcDbDatabase db)
        {
            if (collection == null)
            {
                collection = new JalnoRelFSDCollection();
            }

            return collection;
        }
    }
}

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.Collections;
    using Autodesk.Gis.Fdo;
    using Autodesk.Gis.Fdo.Connections;
    using Autodesk.Gis.Fdo.Connections.Providers;
    using Autodesk.Gis.Fdo.SchemaBase.Schema;

    internal class FeatureSourceCollectionManager
    {
        private static IGWSFeatureSourceCollection fsCollection;

        /// <summary>
        /// The collection is static, so all callers in the process share the one made on the first
        /// call.
        /// </summary>
        public static IGWSFeatureSourceCollection GetFeatureSourceCollection()
        {
            if (fsCollection == null)
            {
                fsCollection = new IGWSFeatureSourceCollection();
            }

            return fsCollection;
        }
    }
}
