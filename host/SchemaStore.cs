/*
 * Opens data-store connections from a provider name and connection string. It shows the schema
 * editor in edit or reverse-engineering mode, fed with the store's schemas, physical mappings,
 * capabilities and spatial context names. On OK it applies the returned schemas one ApplySchema
 * command at a time, in the editor's apply order. The create-file and create-datastore commands
 * run the creation dialogs, create the store and give it a spatial context named "Default" through
 * CreateSpatialContext. CreateSpatialContext takes its extent as a WKB polygon built by Rectangle.
 * Cancel in any dialog returns 1 and changes nothing.
 */
using System;
using System.Collections;
using System.IO;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.GeoSpatialManager.GMSchemaEditor;
using System.Windows.Forms;

namespace Host
{
    public static partial class Program
    {
        /// <summary>
        /// schema-editor-store PROVIDER CONNECTION [ELEMENT]: opens the schema editor on the schemas,
        /// mappings and capabilities of a data store; OK applies the returned schemas to the store.
        /// </summary>
        static int SchemaEditorStore(string[] args)
        {
            // Accepts two or three arguments; the optional third is handed to the editor as the
            // element, and null is passed otherwise.
            if (args.Length < 2 || args.Length > 3)
                return Usage("schema-editor-store");
            return EditStore(args[0], args[1], args.Length == 3 ? args[2] : null, false);
        }

        /// <summary>schema-reverse-engineer PROVIDER CONNECTION: the editor in reverse-engineering mode.</summary>
        static int SchemaReverseEngineer(string[] args)
        {
            if (args.Length != 2)
                return Usage("schema-reverse-engineer");
            return EditStore(args[0], args[1], null, true);
        }

        /// <summary>
        /// Returns the connection after Open. The caller owns it, and the callers here dispose it
        /// with using.
        /// </summary>
        public static IConnection OpenConnection(string provider, string connection)
        {
            IConnection conn = FeatureAccessManager.GetConnectionManager().CreateConnection(provider);
            conn.ConnectionString = connection;
            conn.Open();
            return conn;
        }

        static int EditStore(string provider, string connection, string element, bool reverse)
        {
            // The using block closes the connection on every path, including Cancel and exceptions
            // from the editor or from apply.
            using (IConnection conn = OpenConnection(provider, connection))
            {
                FeatureSchemaCollection schemas = ((IDescribeSchema)conn.CreateCommand(CommandType.DescribeSchema)).Execute();
                // Always a collection, possibly empty, so both editor modes receive a mappings
                // object.
                PhysicalSchemaMappingCollection mappings = DescribeMappings(conn);
                SchemaEditorForm form;
                if (reverse)
                {
                    form = SchemaEditorForm.ReverseEngineerInstance(provider, schemas.UnmanagedObject, mappings.UnmanagedObject);
                }
                else
                {
                    // Spatial context names are gathered only for edit mode; the
                    // reverse-engineering instance takes no context list.
                    ArrayList contexts = new ArrayList();
                    using (ISpatialContextReader reader = ((IGetSpatialContexts)conn.CreateCommand(CommandType.GetSpatialContexts)).Execute())
                        while (reader.ReadNext())
                            contexts.Add(reader.GetName());
                    form = SchemaEditorForm.EditSchemaInstance(provider, schemas.UnmanagedObject, mappings.UnmanagedObject,
                        ObjectFactory.GetHandle(conn.SchemaCapabilities), ObjectFactory.GetHandle(conn.GeometryCapabilities),
                        ObjectFactory.GetHandle(conn.ConnectionCapabilities), contexts, element);
                }
                form.GetHelpPath += () => "acad.chm";
                // On Cancel nothing is applied, so the store keeps its original schemas.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    Console.WriteLine("Cancelled; the data store is unchanged.");
                    return 1;
                }
                ApplySchemas(conn, form.CurrentSchemaCollection, form.ReturnedPhysicalSchemaMappingCollection, form.ApplySchemaSequence);
                return 0;
            }
        }

        /// <summary>The store's physical mappings, where the provider describes them.</summary>
        public static PhysicalSchemaMappingCollection DescribeMappings(IConnection conn)
        {
            // Checks the provider's command capability list; a provider without
            // DescribeSchemaMapping gets an empty collection instead of an error.
            if (Array.IndexOf(conn.CommandCapabilities.Commands, (int)CommandType.DescribeSchemaMapping) < 0)
                return new PhysicalSchemaMappingCollection();
            var describe = (IDescribeSchemaMapping)conn.CreateCommand(CommandType.DescribeSchemaMapping);
            // Asks the provider to include its default mappings, not only the ones it has stored
            // explicitly.
            describe.IncludeDefaults = true;
            return describe.Execute();
        }

        /// <summary>Applies the schemas in the given order, each with its returned physical mapping.</summary>
        public static void ApplySchemas(IConnection conn, FeatureSchemaCollection schemas, PhysicalSchemaMappingCollection mappings, System.Collections.Generic.List<int> order)
        {
            // The provider name is compared case-insensitively, so a mapping for "osgeo.sdf.3.0"
            // still matches "OSGeo.SDF.3.0".
            string provider = conn.ConnectionInfo.ProviderName;
            // order holds indices into schemas. For example, [2,0] applies item 2 before item 0,
            // and an index left out is never applied.
            foreach (int i in order)
            {
                FeatureSchema schema = schemas.get_RealTypeItem(i);
                var apply = (IApplySchema)conn.CreateCommand(CommandType.ApplySchema);
                apply.FeatureSchema = schema;
                // Every mapping whose name and provider match is assigned in turn, so when several
                // match, the last one in the collection is the one used.
                if (mappings != null)
                    foreach (PhysicalSchemaMapping m in mappings)
                        if (m.Name == schema.Name && string.Equals(m.Provider, provider, StringComparison.OrdinalIgnoreCase))
                            apply.PhysicalMapping = m;
                apply.Execute();
                Console.WriteLine("Applied schema " + schema.Name + (apply.PhysicalMapping != null ? " with its physical mapping" : ""));
            }
        }

        /// <summary>The host's coordinate system picker: answers the code name it was given.</summary>
        static string PickCoordSys(string[] args, int index)
        {
            // Index 1 for create-file and 2 for create-datastore; when that argument is absent the
            // picker answers "LL84".
            string code = args.Length > index ? args[index] : "LL84";
            Console.WriteLine("Coordinate system picked: " + code);
            return code;
        }

        /// <summary>
        /// create-file sdf|shp [CSCODE]: the create-file dialog; OK creates the file data store
        /// with the chosen coordinate system.
        /// </summary>
        static int CreateFile(string[] args)
        {
            // The first argument must be exactly "sdf" or "shp"; anything else, or no argument,
            // prints the usage line.
            if (args.Length < 1 || (args[0] != "sdf" && args[0] != "shp"))
                return Usage("create-file");
            var dialog = new CreateFileDialog();
            if (args[0] == "shp")
                dialog.SwitchToShape();
            dialog.SelectCoordSystemClick += () => PickCoordSys(args, 1);
            dialog.GetHelpPath += () => "acad.chm";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                Console.WriteLine("Cancelled; nothing created.");
                return 1;
            }
            // A relative name from the dialog is resolved against the current directory.
            string file = Path.GetFullPath(dialog.File);
            if (args[0] == "sdf")
            {
                // For SDF, the file is created first and then opened with "File=<path>". A spatial
                // context is added with the dialog's coordinate system as WKT, an empty name, no
                // extent and a tolerance of 0.001.
                IConnection conn = FeatureAccessManager.GetConnectionManager().CreateConnection("OSGeo.SDF.3.0");
                var create = (ICreateDataStore)conn.CreateCommand(CommandType.CreateDataStore);
                create.DataStoreProperties.SetProperty("File", file);
                create.Execute();
                conn.ConnectionString = "File=" + file;
                conn.Open();
                CreateSpatialContext(conn, "", dialog.CoordSys, null, 0.001);
                conn.Close();
            }
            else
            {
                // A shape file data store is a folder; its coordinate system is the .prj beside the shapes.
                string folder = Path.ChangeExtension(file, null);
                // Example: "data/roads.shp" becomes the folder "data/roads", which holds
                // "roads.prj" containing the dialog's coordinate system text.
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + ".prj"), dialog.CoordSys);
                file = folder;
            }
            Console.WriteLine("Created " + file + " with coordinate system " + dialog.CoordSys);
            return 0;
        }

        /// <summary>
        /// The context name is always "Default". A null extent leaves the command's extent unset,
        /// and otherwise it expects four values: minX, minY, maxX, maxY.
        /// </summary>
        public static void CreateSpatialContext(IConnection conn, string csName, string wkt, double[] extent, double tolerance)
        {
            var sc = (ICreateSpatialContext)conn.CreateCommand(CommandType.CreateSpatialContext);
            sc.Name = "Default";
            sc.CoordinateSystem = csName;
            sc.CoordinateSystemWkt = wkt;
            if (extent != null)
                sc.Extent = Rectangle(extent[0], extent[1], extent[2], extent[3]);
            sc.XYTolerance = tolerance;
            sc.Execute();
        }

        /// <summary>A WKB polygon of the extent rectangle.</summary>
        static byte[] Rectangle(double minX, double minY, double maxX, double maxY)
        {
            // BinaryWriter writes little-endian, which matches the byte-order flag 1 written
            // first.
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // The header holds the byte order, geometry type 3 (polygon), one ring and five
            // points.
            w.Write((byte)1); w.Write(3u); w.Write(1u); w.Write(5u);
            // The corners run from (minX,minY) through (maxX,minY), (maxX,maxY) and (minX,maxY)
            // back to the start, closing the ring. With 80 bytes of coordinates after the 13-byte
            // header, the result is 93 bytes.
            foreach (var p in new[] { minX, minY, maxX, minY, maxX, maxY, minX, maxY, minX, minY })
                w.Write(p);
            return ms.ToArray();
        }

        /// <summary>
        /// create-datastore oracle|mysql|sqlserver SERVICE-CONNECTION [CSCODE]: the data store
        /// creation dialog for the vendor; OK creates the data store in the service.
        /// </summary>
        static int CreateDataStore(string[] args)
        {
            // Maps the vendor word to its provider name. Fewer than two arguments or an
            // unrecognised vendor leaves null and prints the usage line.
            string provider = args.Length < 2 ? null : args[0] == "oracle" ? "Autodesk.Oracle.3.0" : args[0] == "mysql" ? "OSGeo.MySQL.3.0" : args[0] == "sqlserver" ? "Autodesk.SqlServer.3.0" : null;
            if (provider == null)
                return Usage("create-datastore");
            using (IConnection service = OpenConnection(provider, args[1]))
            {
                ArrayList stores = new ArrayList();
                using (IDataStoreReader reader = ((IListDataStores)service.CreateCommand(CommandType.ListDataStores)).Execute())
                    while (reader.ReadNext())
                        stores.Add(reader.GetName());
                // The dialog starts with an extent from (-180,-90) to (180,90) and a resolution of
                // 0.001.
                ArrayList extents = new ArrayList { -180.0, -90.0, 180.0, 90.0 };
                ArrayList srids = new ArrayList(), names = new ArrayList(), wkts = new ArrayList();
                // srids, names and wkts are parallel lists that share an index. The numbers count
                // up from 8307 in dictionary order, so the third entry gets 8309.
                int srid = 8307;
                foreach (var e in CSAPILib.CsDictionary.Entries)
                {
                    srids.Add(srid++);
                    names.Add(e.Name);
                    wkts.Add(CSAPILib.CsDictionary.ToWkt(e));
                }
                RDBMSDataStoreCreator dialog;
                // Only Oracle receives the coordinate system lists and the tablespaces, with the
                // first dictionary name preselected; MySQL and SQL Server start from the code
                // "LL84".
                if (args[0] == "oracle")
                    dialog = RDBMSDataStoreCreator.OracleInstance("", "", "", "USERS", stores, new ArrayList { "SYSTEM", "USERS" },
                        srids, names, wkts, (string)names[0], extents, 0.001);
                else if (args[0] == "mysql")
                    dialog = RDBMSDataStoreCreator.MySQLInstance("", "", stores, "LL84", extents, 0.001);
                else
                    dialog = RDBMSDataStoreCreator.SQLServerInstance("", "", stores, "LL84", extents, 0.001);
                dialog.SelectCoordSystemClick += () => PickCoordSys(args, 2);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    Console.WriteLine("Cancelled; nothing created.");
                    return 1;
                }

                var create = (ICreateDataStore)service.CreateCommand(CommandType.CreateDataStore);
                // DataStore and Description are set for every vendor; Password and TableSpace are
                // added only for Oracle.
                create.DataStoreProperties.SetProperty("DataStore", dialog.DataStoreName);
                create.DataStoreProperties.SetProperty("Description", dialog.Description);
                if (args[0] == "oracle")
                {
                    create.DataStoreProperties.SetProperty("Password", dialog.Passwd);
                    create.DataStoreProperties.SetProperty("TableSpace", dialog.TableSpace);
                }
                create.Execute();

                string csName = dialog.CSName;
                // For Oracle, the chosen name is looked up in names and its WKT is taken from the
                // parallel wkts list. For the other vendors the chosen code is passed as the WKT
                // and the context name stays empty.
                string wkt = args[0] == "oracle" ? (string)wkts[names.IndexOf(csName)] : csName;
                // A second connection to the new store is opened by appending ";DataStore=<name>"
                // to the service connection. It uses the dialog's extent and its resolution as the
                // tolerance, and it is disposed once the context is created.
                using (IConnection store = OpenConnection(provider, args[1] + ";DataStore=" + dialog.DataStoreName))
                    CreateSpatialContext(store, args[0] == "oracle" ? csName : "", wkt,
                        new[] { dialog.MinX, dialog.MinY, dialog.MaxX, dialog.MaxY }, dialog.Resolution);
                Console.WriteLine("Created data store " + dialog.DataStoreName + " (" + provider + ") with coordinate system " + csName);
                return 0;
            }
        }
    }
}
