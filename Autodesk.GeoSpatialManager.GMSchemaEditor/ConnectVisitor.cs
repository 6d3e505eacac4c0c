/*
 * Opens Oracle connections through the GWS feature-source API and builds the editor's tree from
 * what each connection reports. VisitRDBMSProvider creates a service node, lists the server's data
 * stores, and connects and fills the one the caller named. VisitDataStore reconnects an existing
 * data store node using the credentials saved on its parent service. Both go through
 * ConnectOracle, which registers an open feature source with the IGWS given to the constructor,
 * and then through ListDataStoreElements, which adds one schema node per schema the connection
 * describes. Every other Visit method returns false and changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Gis.Map;
using Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using Autodesk.Gis.Map.Project;
using Autodesk.Gis.Map.Utilities;
using Autodesk.Gis.Fdo.Providers;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Schema;
using MAP_DATA_MODEL = Autodesk.Gis.Map.DataModel;
using EXCEPTION = Autodesk.Gis.Common.Exception;
using Autodesk.Gis.Fdo.Schema.Data;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Common.Collections;


using FDO = Autodesk.Gis.Fdo.Providers;
using Autodesk.Gis.Fdo.Utilities.Expression;
using Autodesk.Gis.Fdo.Connections;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class ConnectVisitor : BaseVisitor, IVisitor
    {
        /// <summary>
        /// GWS root shared with every clone; ConnectOracle adds each open feature source to its
        /// FeatureSourceCollection.
        /// </summary>
        private IGWS gws;

        public ConnectVisitor(IGWS gws)
        {
            this.gws = gws;
        }

        #region IVisitor Members

        /// <summary>
        /// The copy keeps the same GWS root and the node last chosen as target, so the clone
        /// continues from the same tree state.
        /// </summary>
        public IVisitor Clone()
        {
            ConnectVisitor visitor = new ConnectVisitor(gws);
            visitor.target = target;
            visitor.gws = gws;
            return visitor;
        }

        #endregion
        #region IVisitor Members

        public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
        {
            // Note that this should not work, this point has been
            // reached because the user wanted to reconnect an existent connection.
            Item parentItem = store.Parent;
            // Only a data store whose parent is a Service can be reconnected; any other parent
            // returns false with nothing changed.
            if (parentItem is Service)
            {

                Service service = (Service)parentItem;
                // The service's parent is cast without a check, so a service that is not under an
                // RDBMSProvider throws InvalidCastException here.
                RDBMSProvider provider = (RDBMSProvider)parentItem.Parent;
                if (provider.Vendor.Equals("Oracle"))
                {

                    // args[10] holds the connection name and args[0] the data store name; the
                    // server name and credentials come from the parent service node, not from
                    // args.
                    string connectionName = (string)args[10];

                    Autodesk.Gis.Fdo.Connections.IConnection conn = ConnectOracle(gws, connectionName, service.ServiceName, service.Username, service.Password, (string)args[0]);
                    // The node is marked connected and given the connection before its schemas are
                    // listed, so a failure while listing leaves it connected but without new
                    // schema nodes.
                    target = store;
                    store.IsConnected = true;
                    store.FDOConnection = conn;

                    ListDataStoreElements(store, conn);
                    return true;
                }

            }

            return false;
        }

        public bool VisitFeatureClass(FeatureClass feature, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitFileBasedProvider(FileBasedProvider provider, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitProperty(Property property, OperatorMode mode, params object[] args)
        {
            return false;
        }

        /// <summary>
        /// Precondition: provider represents an Oracle RDBMS
        /// </summary>
        public bool VisitRDBMSProvider(RDBMSProvider provider, OperatorMode mode, params object[] args)
        {
            // Non-Oracle vendors return false at once, before any node or connection is made.
            if (provider.Vendor.Equals("Oracle"))
            {
                // Argument layout: args[0] service, args[1] data store, args[2] connection name,
                // args[3] user name, args[4] password; the whole array is also passed on to
                // VisitorHelper.CreateService.
                string dataStoreName = (string)args[1];
                string connectionName = (string)args[2];
                Autodesk.Gis.Fdo.Connections.IConnection conn = ConnectOracle(gws, connectionName, (string)args[0], (string)args[3], (string)args[4], (string)args[1]);
                // The service node is created only after ConnectOracle returns, so a failed
                // connection leaves the provider without a new child.
                Service service = VisitorHelper.CreateService(provider, args);
                service.IsConnected = true;


                // Collecting datastores
                List<string> dataStores = ListDataStores(conn, false);
                // The listing above passes false, so only FDO-enabled stores become child nodes.
                // The service stays the target unless a listed store matches the requested name.
                target = service;
                bool found = false;
                foreach (string dataStore in dataStores)
                {
                    // Names match without regard to case, so a request for "parcels" selects a
                    // listed "PARCELS". The match gets the connection and its schema nodes; every
                    // other store becomes a node with a null connection.
                    if (dataStore.ToLower() == dataStoreName.ToLower())
                    {
                        found = true;
                        DataStore store = new DataStore((Item)service, dataStore, dataStore, conn, true, true);
                        target = store;
                        ListDataStoreElements(store, conn);
                    }
                    else
                    {
                        new DataStore((Item)service, dataStore, dataStore, (Autodesk.Gis.Fdo.Connections.IConnection)null, false, true);
                    }
                }
                // With no match the connection is closed, yet the service node stays marked
                // connected, the unconnected store nodes remain, and true is returned with the
                // service as target.
                if (!found)
                {
                    conn.Close();
                }

                return true;
            }
            return false;
        }

        public bool VisitSchema(Schema schema, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitSchemaFile(SchemaFile file, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitService(Service service, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitSchemaFileHome(SchemaFileHome home, OperatorMode mode, params object[] args)
        {
            return false;
        }

        #endregion

        /// <summary>
        /// a plug-in should provide a function like this. the function should
        /// provide all the schemas under a datastore (assume connected already)
        /// </summary>
        private static void ListDataStoreElements(DataStore store, Autodesk.Gis.Fdo.Connections.IConnection conn)
        {
            // The Schema built for each FDO schema is not kept in a variable that is read, so it
            // joins the tree through the store passed as its parent; no physical mapping is
            // attached.
            List<FeatureSchema> schemas = ListSchemas(conn);
            foreach (FeatureSchema schema in schemas)
            {
                Schema rtSchema = new Schema((Item)store, schema, (OvPhysicalSchemaMapping)null, true);
            }
        }

        #region SRV_DADDY_METHODS
        /// <summary>
        /// Connects to an Oracle service and, when the connection is open, registers
        /// the feature source under the given connection name.
        /// </summary>
        /// <param name="connectionName">The name of the connection that will result from the method</param>
        /// <param name="service">The Oracle service to connect to</param>
        /// <param name="username">The user name for the service</param>
        /// <param name="password">The password for the service</param>
        /// <param name="datastore">The data store to open, or an empty string for none</param>
        /// <returns>The FDO connection.</returns>
        /// <exception cref="WarningException">Connection busy.</exception>
        /// <exception cref="ErrorException">Communication problem.</exception>

        public static Autodesk.Gis.Fdo.Connections.IConnection ConnectOracle(IGWS gws, string connectionName, string service,
                                                                            string username, string password, string datastore)
        {

            // The provider name is fixed, so this method only opens Oracle connections.
            string providerName = "Autodesk.Oracle.3.0";

            IGWSFeatureSource gwsFeatureSource = IGWSFeatureSource.Create(providerName);

            IGWSConnectionParameters gwsConnectionParams = new IGWSConnectionParameters();
            gwsConnectionParams.Insert("Username", username);
            gwsConnectionParams.Insert("Password", password);
            gwsConnectionParams.Insert("Service", service);
            // An empty string leaves out the DataStore parameter and connects to the service
            // alone; a null datastore is not equal to "" and is inserted as the value.
            if (datastore != "")
            {
                gwsConnectionParams.Insert("DataStore", datastore);
            }

            // Connect runs outside the try, so its exceptions reach the caller unwrapped.
            gwsFeatureSource.Connect(gwsConnectionParams);

            try
            {
                IGWSFeatureSourceSession gwsSession = gwsFeatureSource.StartSession();
                Autodesk.Gis.Fdo.Connections.IConnection conn = gwsSession.Connection;
                Autodesk.Gis.Fdo.Connections.ConnectionState state = conn.ConnectionState;
                // Only an Open connection is registered under connectionName in the GWS
                // feature-source collection; a Pending one is returned without registration, and
                // Busy or Closed throw.
                switch (state)
                {
                    case Autodesk.Gis.Fdo.Connections.ConnectionState.Busy:
                        throw new WarningException("Connection busy");
                    case Autodesk.Gis.Fdo.Connections.ConnectionState.Closed:
                        throw new ErrorException("Connection closed");
                    case Autodesk.Gis.Fdo.Connections.ConnectionState.Open:
                        IGWSFeatureSourceCollection gwsFeatureSources = gws.FeatureSourceCollection;
                        gwsFeatureSources.Add(connectionName, gwsFeatureSource);
                        return conn;
                    case Autodesk.Gis.Fdo.Connections.ConnectionState.Pending:
                        return conn;
                    default:
                        throw new ErrorException("Unexpected exception");
                }
            }
            catch (Autodesk.Gis.Common.Exception e)
            {
                // Library exceptions from starting the session or registering the source are
                // rethrown as ErrorException with the same message.
                throw new ErrorException(e.Message);
            }
        }


        /// <summary>
        /// Provided a Conection reference to an open connection, returns the mount datastores..
        /// </summary>
        /// <param name="connection">
        /// Autodesk.Gis.Fdo.Connections.IConnection reference to an open connection.</param>
        /// <returns>The list of data store names.</returns>
        public static List<string> ListDataStores(Autodesk.Gis.Fdo.Connections.IConnection connection, bool IncludeNonFdoEnabledDatastores)
        {


            // The flag passes straight to the command; names come back in the order the reader
            // yields them, and an empty list means the server reported no stores.
            Autodesk.Gis.Fdo.Commands.DataStore.IListDataStores Command = (Autodesk.Gis.Fdo.Commands.DataStore.IListDataStores)connection.CreateCommand(Autodesk.Gis.Fdo.Commands.CommandType.ListDataStores);
            Command.IncludeNonFdoEnabledDatastores = IncludeNonFdoEnabledDatastores;
            Autodesk.Gis.Fdo.Commands.DataStore.IDataStoreReader Reader = Command.Execute();

            List<string> datastores = new List<string>();
            while (Reader.ReadNext())
            {
                datastores.Add(Reader.GetName());
            }


            return datastores;

        }

        /// <summary>
        /// Returns the feature schemas described by the connection.
        /// </summary>
        public static List<Autodesk.Gis.Fdo.Schema.FeatureSchema> ListSchemas(Autodesk.Gis.Fdo.Connections.IConnection connection)
        {
            try
            {
                List<Autodesk.Gis.Fdo.Schema.FeatureSchema> schemasLst = new List<Autodesk.Gis.Fdo.Schema.FeatureSchema>();

                // The described schemas are copied into a plain List in collection order; a
                // library failure is rethrown as ErrorException with its message.
                Autodesk.Gis.Fdo.Commands.Schema.IDescribeSchema dsc = (IDescribeSchema)connection.CreateCommand(CommandType.DescribeSchema);
                Autodesk.Gis.Fdo.Schema.FeatureSchemaCollection featureSchemaCollection = dsc.Execute();
                foreach (Autodesk.Gis.Fdo.Schema.FeatureSchema schema in featureSchemaCollection)
                {
                    schemasLst.Add(schema);
                }
                return schemasLst;
            }
            catch (EXCEPTION e)
            {

                throw new ErrorException(e.Message);
            }
        }

        #endregion

    }


}
