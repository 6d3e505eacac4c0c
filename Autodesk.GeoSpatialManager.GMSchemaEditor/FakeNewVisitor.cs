/*
 * Creates new child nodes in the schema tree, with undo and redo. On EXECUTE_FOREGROUND a visit
 * builds a child of the visited node through VisitorHelper or the SchemaFile constructor, keeps it
 * in a field and makes it the target: an RDBMS provider gets a service, a file-based provider or
 * service a data store, a data store or schema file a schema, a schema a feature class, a feature
 * class a property, the schema file home a schema file. UNDO_FOREGROUND detaches the kept child
 * and REDO_FOREGROUND reattaches it to the visited node, so both need an earlier execute on this
 * instance or a clone. Visiting a property only logs and returns false.
 */
using System;
using System.Text;
using System.IO;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class FakeNewVisitor : BaseVisitor, IVisitor
    {
        #region Variables

        /// <summary>
        /// Last created child of each kind. newSchema is written by both the data store and schema
        /// file visits, and newDataStore by both the file-based provider and service visits, so
        /// undo acts on whichever was created most recently.
        /// </summary>
        private Schema newSchema;
        private DataStore newDataStore;
        private FeatureClass newClass;
        private Property newProperty;
        private Service newService;
        private SchemaFile newFile;

        #endregion

        #region IVisitor Members

        public IVisitor Clone()
        {
            // The clone shares the created nodes by reference, so undo through the clone detaches
            // the same objects this visitor made.
            FakeNewVisitor visitor = new FakeNewVisitor();
            visitor.target = target;
            visitor.newSchema = newSchema;
            visitor.newDataStore = newDataStore;
            visitor.newClass = newClass;
            visitor.newProperty = newProperty;
            visitor.newService = newService;
            visitor.newFile = newFile;
            return visitor;
        }

        #endregion
        #region IVisitor Members

        public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
        {
            Boolean createUI = false;
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // The created schema is kept so later undo and redo move this same object
                    // instead of building a new one.
                    newSchema = VisitorHelper.CreateSchema(store, args);
                    createUI = args == null || args.Length == 0;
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
                    // Redo attaches to the store passed in this visit, which need not be the one
                    // the schema was first created under.
                    newSchema.Attach(store);
                    GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent schema");
                    break;
                default:
                    break;
            }
            // The target is set in every mode; on background execution before any foreground
            // execute it is null.
            target = newSchema;
            return true;
        }

        public bool VisitFeatureClass(FeatureClass feature, OperatorMode mode, params object[] args)
        {
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // Visiting a feature class creates a property, with the class as the parent
                    // the new property goes under.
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
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // A file-based provider gets a data store directly, with no service level
                    // between them.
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
            // Properties get no children here, so this visit creates nothing, clears the target
            // and returns false.
            target = null;
            return false;
        }

        public bool VisitRDBMSProvider(RDBMSProvider provider, OperatorMode mode, params object[] args)
        {
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // The service is built by the same helper ConnectVisitor uses, but no
                    // connection is opened here.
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
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // This reuses newSchema, so a later undo here or in VisitDataStore detaches
                    // whichever schema was created last.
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
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    // Shares newDataStore with VisitFileBasedProvider; the store is created under
                    // the service without connecting.
                    newDataStore = VisitorHelper.CreateDataStore(service, args);
                    GMErrorHandler.Instance().ConsoleWriteLine("Creating a new data store under a service");
                    break;
                case OperatorMode.EXECUTE_BACKGROUND:
                    GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    newDataStore.Detach();
                    GMErrorHandler.Instance().ConsoleWriteLine("Detaching an existent data store under a service");
                    break;
                case OperatorMode.REDO_FOREGROUND:
                    newDataStore.Attach(service);
                    GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent data store under a service");
                    break;
                default:
                    break;
            }
            target = newDataStore;
            return true;
        }
        #endregion

        #region IVisitor Members


        public bool VisitSchemaFileHome(SchemaFileHome home, OperatorMode mode, params object[] args)
        {
            // This switch has no EXECUTE_BACKGROUND case, so background execution falls to default
            // and only sets the target.
            switch (mode)
            {
                case OperatorMode.EXECUTE_FOREGROUND:
                    string localName;
                    string fullPath;
                    // With no arguments the name is the home's next default name plus ".xml" and
                    // there is no path; otherwise args[0] is a full path whose last segment names
                    // the file, so a path ending in roads.xml gives "roads.xml". args must not be
                    // null here.
                    if (args.Length == 0)
                    {
                        localName = home.NewDefaultName + ".xml";
                        fullPath = null;
                    }
                    else
                    {
                        fullPath = (string)args[0];
                        localName = Path.GetFileName(fullPath);
                    }
                    // localName fills both of the first two name values of the node; fullPath
                    // stays null for a default-named file.
                    newFile = new SchemaFile(home, localName, localName, fullPath, false);
                    GMErrorHandler.Instance().ConsoleWriteLine("Creating a new schema file");
                    break;
                case OperatorMode.UNDO_FOREGROUND:
                    // Undo detaches the file node only; nothing on disk is written or removed
                    // here.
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
            target = newFile;
            return true;
        }

        #endregion
    }
}
