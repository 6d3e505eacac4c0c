/*
 * Builds and updates the Service, DataStore, Schema, FeatureClass and Property items that the
 * visitors create. Each Create method reads the name and description from args, or falls back to
 * the parent's NewDefaultName when args is null or empty, constructs the item and then calls the
 * matching Edit method with internalCall true. EditService and EditDataStore leave name-like
 * fields as construction set them when internalCall is true, and overwrite them from args when it
 * is false.
 */
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Geometry;
using Autodesk.Gis.Common;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    class VisitorHelper
    {

        /// <summary>
        /// args[0] is the name when any args are given; null or an empty array gives
        /// parent.NewDefaultName.
        /// </summary>
        private static string getName(Item parent, object[] args)
        {
            if (args != null && args.Length > 0)
            {
                return (string)args[0];
            }
            return parent.NewDefaultName;
        }

        /// <summary>
        /// Reads args[1] whenever args is non-empty, so a one-element array throws; with no args
        /// the description is empty.
        /// </summary>
        private static string getDescription(Item parent, object[] args)
        {
            if (args != null && args.Length > 0)
            {
                return (string)args[1];
            }
            return "";
        }

        /// <summary>
        /// Layout: args[0] service name, also used as ServiceName, args[1] data store name, args[2]
        /// connection name; EditService then reads args[3] to args[5].
        /// </summary>
        public static Service CreateService(Item parent, object[] args)
        {
            string name;
            string datastoreName = null;
            string connectionName = null;
            if (args != null && args.Length > 0)
            {

                name = (string)args[0];
                datastoreName = (string)args[1];
                connectionName = (string)args[2];
            }
            else
            {
                // Defaults: the parent's NewDefaultName serves as both service and connection
                // name, with an empty data store name.
                name = parent.NewDefaultName;
                datastoreName = "";
                connectionName = parent.NewDefaultName;
            }

            Service service = new Service(parent, name, name, "");
            service.DataStoreName = datastoreName;
            service.ConnectionName = connectionName;
            service.ServiceName = name;
            service = EditService(service, args, true);

            return service;
        }

        // service only saves the meta data of the server, oracle instance, sql port etc.
        // do not create a connection associated to this service
        // tool creates a connection associated to a data store
        // db administrator should have given permission to end user to create new data store
        public static Service EditService(Service service, object[] args, bool internalCall)
        {
            string name;
            string dsName;
            string connName;
            string userName;
            string password;
            bool autoSave;
            // Layout: 0 name, 1 data store name, 2 connection name, 3 user name, 4 password, 5
            // autoSave as a boxed bool; with no args the user name and password become empty and
            // autoSave false.
            if (args != null && args.Length > 0)
            {
                name = (string)args[0];
                dsName = (string)args[1];
                connName = (string)args[2];
                userName = (string)args[3];
                password = (string)args[4];
                autoSave = (bool)args[5];
            }
            else
            {
                name = service.Parent.NewDefaultName;
                dsName = "";
                connName = service.Parent.NewDefaultName;
                userName = "";
                password = "";
                autoSave = false;
            }
            // Only a non-internal call renames; CreateService has already set these four fields.
            if (!internalCall)
            {
                service.Name = name;
                service.ServiceName = name;
                service.DataStoreName = dsName;
                service.ConnectionName = connName;
            }

            service.Username = userName;
            service.Password = password;
            service.AutoSave = autoSave;

            return service;
        }

        public static DataStore CreateDataStore(Item parent, object[] args)
        {            
            string name = getName(parent, args);
            // The description comes from args[2], the data store layout's description slot, not
            // from getDescription, which would read the password slot args[1].
            string des = (args != null && args.Length > 0) ? (string)args[2] : "";
            DataStore dStore = new DataStore(parent, name, des, null, false, false);
            dStore = EditDataStore(dStore, args, true);
            return dStore;
        }

        public static DataStore EditDataStore(DataStore dataStore, object[] args, bool internalCall)
        {
            string name;
            string des;
            string pwd;
            string cType;
            int minX;
            int minY;
            int maxX;
            int maxY;
            double res;
            string tblSpace;
            // The layout needs 11 entries: 0 name, 1 password, 2 description, 3 coordinate system,
            // 4 to 7 minX, minY, maxX, maxY as boxed ints, 8 resolution as a boxed double, 9 table
            // space, 10 a string that is cast and discarded. A boxed long or float in the numeric
            // slots makes the unboxing throw.
            if (args != null && args.Length > 0)
            {
                name = (string)args[0];
                des = (string)args[2];
                pwd = (string)args[1];
                cType = (string)args[3];
                minX = (int)args[4];
                minY = (int)args[5];
                maxX = (int)args[6];
                maxY = (int)args[7];
                res = (double)args[8];
                tblSpace = (string)args[9];
                _ = (string)args[10];
            }
            else
            {
                // The default extent is a square from -100000 to 100000 on each axis with
                // resolution 1e-6, and the description repeats the default name.
                name = dataStore.Parent.NewDefaultName;
                des = name;
                pwd = "";
                cType = "";
                minX = -100000;
                minY = -100000;
                maxX = 100000;
                maxY = 100000;
                res = 1e-6;
                tblSpace = "";
            }
            if (!internalCall)
            {
                dataStore.Name = name;
                dataStore.Description = des;
            }

            dataStore.Password = pwd;
            dataStore.CoordinateSystem = cType;
            dataStore.MinX = minX;
            dataStore.MinY = minY;
            dataStore.MaxX = maxX;
            dataStore.MaxY = maxY;
            dataStore.Resolution = res;
            dataStore.TableSpace = tblSpace;

            return dataStore;
        }

        public static Schema CreateSchema(Item parent, object[] args)
        {
            string name = getName(parent, args);
            string des = getDescription(parent, args);
            Schema schema = new Schema(parent, name, des, false);
            schema = EditSchema(schema, args, true);
            return schema;
        }

        public static Schema EditSchema(Schema schema, object[] args, bool internalCall)
        {
            // With no args the schema is returned as constructed; otherwise the whole array is
            // handed to Schema.Update.
            if (args != null && args.Length > 0)
            {
                schema.Update(args);
            }
            return schema;
        }

        public static FeatureClass CreateFeatureClass(Item parent, object[] args)
        {
            string name = getName(parent, args);
            string des = getDescription(parent, args);
            FeatureClass featureClass = new FeatureClass(parent, name, des, false);
            featureClass = EditFeatureClass(featureClass, args, true);
            return featureClass;
        }

        public static FeatureClass EditFeatureClass(FeatureClass featureClass, object[] args, bool internalCall)
        {
            if (args != null && args.Length > 0)
            {
                featureClass.Update(args);
            }
            return featureClass;
        }

        public static Property CreateProperty(Item parent, object[] args)
        {
            string name = getName(parent, args);
            string des = getDescription(parent, args);
            PropertyPhysicalSettings physical = null;
            // The last entry is taken as physical settings whatever the length, so for {name,
            // description, settings} it is args[2]; args must not be null here since Length is
            // read directly.
            if (args.Length > 0)
            {
                physical = (PropertyPhysicalSettings)args[args.Length - 1];
            }
            Property property = new Property(parent, name, des, physical, false);
            property = EditProperty(property, args, true);
            return property;
        }

        public static Property EditProperty(Property property, object[] args, bool internalCall)
        {
            if (args != null && args.Length > 0)
            {
                property.Update(args);
            }
            return property;
        }

    }
}
