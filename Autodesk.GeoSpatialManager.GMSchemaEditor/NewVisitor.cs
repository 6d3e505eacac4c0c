/*
 * Creates new child items under the node it visits and undoes or redoes that creation. Each Visit
 * method switches on OperatorMode: foreground execute builds the child through VisitorHelper and
 * keeps it in a per-kind field, undo detaches that kept item, redo attaches it back to the node
 * passed in, and background execute only logs. The kept item is then stored in target for the
 * caller. Service nodes differ by creating an Oracle data store over an FDO connection in either
 * execute mode, and property nodes create nothing and return false.
 */
using System;
using System.Text;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Common;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class NewVisitor : BaseVisitor, IVisitor
    {
        /// <summary>
        /// Last item created for each kind. Undo and redo work on these fields, so a foreground
        /// execute on this instance, or on the one it was cloned from, must have set them;
        /// otherwise Detach or Attach is called on null.
        /// </summary>
        private Schema newSchema;
        private DataStore newDataStore;
        private FeatureClass newClass;
        private Property newProperty;
        private Service newService;
        private SchemaFile newFile;

        #region IVisitor Members

        /// <summary>
        /// Copies references rather than items, so a clone kept for later undo detaches and
        /// reattaches the very items the original created.
        /// </summary>
        public IVisitor Clone()
        {
            NewVisitor visitor = new NewVisitor();

            visitor.target = this.target;
            visitor.newSchema = newSchema;
            visitor.newDataStore = newDataStore;
            visitor.newClass = newClass;
            visitor.newProperty = newProperty;
            visitor.newService = newService;
            visitor.newFile = newFile;

            return visitor;
        }

        public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
        {
            // A data store node gets a new schema as its child.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // Name from args[0], description from args[1], and the whole array passed on
                    // to Schema.Update; with empty args the store's NewDefaultName is used.
                    newSchema = VisitorHelper.CreateSchema(store, args);
                    GMErrorHandler.Instance().ConsoleWriteLine("Creating a new schema");
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newSchema.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine("Detaching an existent schema");
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    // Redo reattaches to the store passed in this call, which is expected to be
                    // the one the schema was created under.
                    newSchema.Attach(store);
                    GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent schema");
                    break;
                default:
                    break;
            }
            // Set in every mode, so a background run reports the schema kept from an earlier
            // foreground run, or null if there was none.
            target = newSchema;
            return true;
        }

        public bool VisitFeatureClass(FeatureClass feature, OperatorMode mode, params object[] args)
        {
            // A feature class node gets a new property as its child.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // CreateProperty takes the last entry of args as the property's physical
                    // settings.
                    newProperty = VisitorHelper.CreateProperty(feature, args);
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitClass.Foreground"));
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newProperty.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("Visitor.DetachProperty"));
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    newProperty.Attach(feature);
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("Visitor.AttachProperty"));
                    break;
                default:
                    break;
            }
            target = newProperty;
            return true;
        }

        public bool VisitFileBasedProvider(FileBasedProvider provider, OperatorMode mode, params object[] args)
        {
            // A file based provider node gets a new data store, built without a connection.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // Uses the 11-entry data store layout read by EditDataStore, with args[2] as
                    // description.
                    newDataStore = VisitorHelper.CreateDataStore(provider, args);
                    GMErrorHandler.Instance().ConsoleWriteLine("Creating a new file based data store");
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newDataStore.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine("Detaching an existent file based data store");
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    newDataStore.Attach(provider);
                    GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent file based data store");
                    break;
                default:
                    break;
            }
            target = newDataStore;
            return true;
        }

        /// <summary>
        /// Properties take no children, so every mode only logs, clears target and returns false.
        /// </summary>
        public bool VisitProperty(Property property, OperatorMode mode, params object[] args)
        {
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitProperty.Foreground"));
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitProperty.BackGround"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitProperty.Undo"));
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitProperty.Redo"));
                    break;
                default:
                    break;
            }
            target = null;
            return false;
        }

        public bool VisitRDBMSProvider(RDBMSProvider provider, OperatorMode mode, params object[] args)
        {
            // An RDBMS provider node gets a new service as its child.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // args: 0 name, 1 data store name, 2 connection name, 3 user name, 4 password,
                    // 5 autoSave as a boxed bool.
                    newService = VisitorHelper.CreateService(provider, args);
                    GMErrorHandler.Instance().ConsoleWriteLine("Creating a new service");
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newService.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine("Detaching an existent service");
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    newService.Attach(provider);
                    GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent service");
                    break;
                default:
                    break;
            }
            target = newService;

            return true;
        }

        public bool VisitSchema(Schema schema, OperatorMode mode, params object[] args)
        {
            // A schema node gets a new feature class.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    newClass = VisitorHelper.CreateFeatureClass(schema, args);
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitSchema.ExecForeground"));
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newClass.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitSchema.Undo"));
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    newClass.Attach(schema);
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitSchema.Redo"));
                    break;
                default:
                    break;
            }
            target = newClass;

            return true;
        }

        public bool VisitSchemaFile(SchemaFile file, OperatorMode mode, params object[] args)
        {
            // A schema file node gets a new schema, read from args the same way as under a data
            // store.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    newSchema = VisitorHelper.CreateSchema(file, args);
                    GMErrorHandler.Instance().ConsoleWriteLine("Creating a new shcema under a schema file");
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newSchema.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine("Detaching an existent schema under a schema file");
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    newSchema.Attach(file);
                    GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent shcema under a schema file");
                    break;
                default:
                    break;
            }
            target = newSchema;
            return true;
        }

        public bool VisitService(Service service, OperatorMode mode, params object[] args)
        {
            // Both execute modes do the same work here; undo and redo are refused with false, and
            // target changes only on a successful create.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                case OperatorMode.EXECUTE_BACKGROUND:
                    // Create new data store for Oracle providers.
                    RDBMSProvider rdbms = service.Parent as RDBMSProvider;
                    // Requires the parent to be an RDBMSProvider whose Vendor equals "Oracle"
                    // exactly, as the string comparison is case-sensitive. Any other service
                    // returns false without creating anything.
                    if (rdbms != null && rdbms.Vendor == "Oracle")
                    {
                        // Arguments follow the data store layout: args[0] name, args[2]
                        // description, args[1] password and args[9] table space, with ltMode
                        // passed as an empty string.
                        IConnection connection = CreateOracleDataStore(service, (string)args[0], (string)args[2],
                            (string)args[1], "", (string)args[9]);
                        // The item is built over the connection returned by CreateOracleDataStore.
                        DataStore store = new DataStore(service, (string)args[0], (string)args[2], connection, true, true);
                        // internalCall true keeps the name and description given to the
                        // constructor and fills the remaining fields from the same 11-entry args.
                        VisitorHelper.EditDataStore(store, args, true);

                        target = store;

                        return true;
                    }
                    return false;
                case OperatorMode.UNDO_FOREGROUND:
                case OperatorMode.REDO_FOREGROUND:
                    return false;
                // Modes other than the four handled succeed with no effect.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Connects to the Oracle provider with the service's user name, password and service name,
        /// creates a data store through ICreateDataStore, then sets the connection's DataStore
        /// property to that store, opens it again and returns it.
        /// </summary>
        private static IConnection CreateOracleDataStore(Service service, string name, string desc,
            string passwd, string ltMode, string tablespace)
        {
            IConnectionManager mgr = FeatureAccessManager.GetConnectionManager();
            IConnection connection = mgr.CreateConnection("Autodesk.Oracle.3.0");
            IConnectionPropertyDictionary props = connection.ConnectionInfo.ConnectionProperties;
            props.SetProperty("Username", service.Username);
            props.SetProperty("Password", service.Password);
            props.SetProperty("Service", service.ServiceName);
            try
            {
                ConnectionState state = connection.Open();
                // Only Pending leads on; Busy and Closed throw their own exceptions, and any other
                // state, Open included, reaches default and throws.
                switch (state)
                {
                    case ConnectionState.Busy:
                        throw new WarningException("Connection busy");
                    case ConnectionState.Closed:
                        throw new ErrorException("Connection closed");
                    case ConnectionState.Pending:
                    {
                        // PRE condition: the connection has been opened to provider.
                        ICreateDataStore cmd = (ICreateDataStore)connection.CreateCommand(
                            Autodesk.Gis.Fdo.Commands.CommandType.CreateDataStore);
                        // datastore properties    
                        IDataStorePropertyDictionary mDatastoreParamDic = cmd.DataStoreProperties;
                        mDatastoreParamDic.SetProperty("DataStore", name);
                        mDatastoreParamDic.SetProperty("Password", passwd);
                        mDatastoreParamDic.SetProperty("Description", desc);
                        mDatastoreParamDic.SetProperty("LtMode", ltMode);
                        mDatastoreParamDic.SetProperty("TableSpace", tablespace);
                        cmd.Execute();
                        // The DataStore property is set only after the create command has run, so
                        // the second Open uses the new store's name.
                        props.SetProperty("DataStore", name);
                        connection.Open();

                        return connection;
                    }
                    default:
                        throw new ErrorException("Unexpected exception");
                }
            }
            catch (Gis.Common.Exception ex)
            {
                // FDO errors from opening or from the create command are rethrown as
                // ErrorException carrying only the message.
                throw new ErrorException(ex.Message);
            }
        }

        public bool VisitSchemaFileHome(SchemaFileHome home, OperatorMode mode, params object[] args)
        {
            // A schema file home gets a new schema file item; only foreground execute, undo and
            // redo act.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    string path;
                    string filename;
                    if (args.Length == 0)
                    {
                        // With no args the file is named from the home's NewDefaultName plus
                        // ".xml" and has no path.
                        filename = home.NewDefaultName + ".xml";
                        path = null;
                    }
                    else
                    {
                        path = (string)args[0];

                        // args[1] must be a boxed bool; it is read and discarded, so a missing or
                        // wrongly typed entry throws.
                        _ = (bool)args[1];

                        // The name is the last part of the path, e.g. "data/roads.xml" gives
                        // "roads.xml".
                        filename = System.IO.Path.GetFileName(path);
                    }

                    // The file name fills both string slots before the path.
                    newFile = new SchemaFile(home, filename, filename, path, false);
                    GMErrorHandler.Instance().ConsoleWriteLine("Creating a new schema file");
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newFile.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine("Detaching an existent schema file");
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    newFile.Attach(home);
                    GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent schema file");
                    break;
                default:
                    break;
            }
            // Background runs fall to default, so target repeats the file kept from an earlier
            // foreground run.
            target = newFile;
            return true;
        }

        #endregion
    }

}
