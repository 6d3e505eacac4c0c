/*
 * Drives the schema editor and the data-store creation dialogs against real provider connections,
 * repeating the host's steps. It creates a store, opens the editor with the described schemas,
 * mappings and capabilities, and edits through the action manager and panels. It then applies the
 * result with Host.Program.ApplySchemas and reads the mappings back. Private controls and handlers
 * are reached through the shared helpers Node, Panel, Find and Invoke. Private static singleton
 * fields are cleared by reflection so that each opening builds a new window. Every window is
 * tracked and disposed, and the test's temporary folder is deleted, when the test ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.GeoSpatialManager.GMSchemaEditor;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;
using Xunit;
using static Tests.SchemaEditorTests;
using Ov = Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using FeatureClass = Autodesk.GeoSpatialManager.GMSchemaEditor.FeatureClass;

namespace Tests
{
    /// <summary>
    /// The schema editor on data stores of the data-access stand-in, and the create-data-store
    /// dialogs, driven as the host's commands join them.
    /// </summary>
    [Collection("SchemaEditor")]
    public class SchemaEditorStoreTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder under the temp path, because xUnit constructs the
        /// class once per test; stores from different tests therefore never meet.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
        readonly List<Form> _forms = new List<Form>();

        public SchemaEditorStoreTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Forms already disposed during the test are skipped. The recursive delete then
            // removes every store and file the test created.
            foreach (Form f in _forms) if (!f.IsDisposed) f.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>Connection to a new, empty RDBMS data store in a service folder of this test.</summary>
        string NewRdbmsStore(string provider)
        {
            // The service path lies inside this test's folder, so the store created here is
            // removed by Dispose.
            string service = "Username=u;Password=p;Service=" + Path.Combine(_dir, "svc");
            using (IConnection conn = Host.Program.OpenConnection(provider, service))
            {
                // This connection names no data store and serves only to create Store1. It is
                // closed before the returned string, which adds the store name, is used to reopen
                // the store.
                var create = (ICreateDataStore)conn.CreateCommand(CommandType.CreateDataStore);
                create.DataStoreProperties.SetProperty("DataStore", "Store1");
                create.Execute();
            }
            return service + ";DataStore=Store1";
        }

        /// <summary>Opens the editor on the store as schema-editor-store does.</summary>
        SchemaEditorForm OpenEditor(IConnection conn, string element = null)
        {
            // Clears the private static _instance field before each opening, so the editor is
            // built from the schemas and mappings described just below rather than left over from
            // an earlier call.
            typeof(SchemaEditorForm).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var schemas = ((IDescribeSchema)conn.CreateCommand(CommandType.DescribeSchema)).Execute();
            var mappings = Host.Program.DescribeMappings(conn);
            // The editor takes unmanaged handles of the schemas, the mappings and the three
            // capability objects. When element is given, it names what to select on opening, as
            // Schema1.Class1 does in the second opening of StoreEditAppliesSchemasAndTableMapping.
            var form = SchemaEditorForm.EditSchemaInstance(conn.ConnectionInfo.ProviderName, schemas.UnmanagedObject, mappings.UnmanagedObject,
                ObjectFactory.GetHandle(conn.SchemaCapabilities), ObjectFactory.GetHandle(conn.GeometryCapabilities),
                ObjectFactory.GetHandle(conn.ConnectionCapabilities), new ArrayList { "Default" }, element);
            _forms.Add(form);
            form.Show();
            return form;
        }

        /// <summary>The creator dialog is a singleton; each test starts a fresh one.</summary>
        static void NewCreator()
        {
            typeof(RDBMSDataStoreCreator).GetField("_creator", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        static void New(SchemaEditorForm form, ItemTreeNode node)
        {
            // On the root node this action adds Schema1, and on Schema1 it adds Class1. Execute
            // must report success or the test stops here.
            ActionManager.GetActionManager.CreateAction("new", form, node.Item, node);
            Assert.True(ActionManager.GetActionManager.Execute());
        }

        /// <summary>Adds Schema1.Class1 with the given table name on the physical-mapping tab, and applies.</summary>
        static void AddClassWithTable(SchemaEditorForm form, IConnection conn, string table)
        {
            New(form, form.InternalRootNode);
            New(form, Node(form, "Schema1"));
            var panel = Assert.IsType<EditFeatureClass>(Panel(form));
            // Two tab pages means the physical-mapping tab is shown for these RDBMS providers. The
            // SHP test expects only one.
            Assert.Equal(2, Find<TabControl>(panel, "tabControl1").TabPages.Count);
            Find<TextBox>(panel, "textBoxTableName").Text = table;
            // The table name belongs to the physical mapping, so the text change alone must flag
            // that mapping as changed before Commit.
            Assert.True(panel.IsPhysicalMappingChanged);
            Assert.True(panel.Commit());
            // Applying writes the committed schema and mapping to the store. StoredTable then
            // reads the result back through a fresh DescribeMappings.
            Host.Program.ApplySchemas(conn, form.CurrentSchemaCollection, form.ReturnedPhysicalSchemaMappingCollection, form.ApplySchemaSequence);
        }

        static string StoredTable(IConnection conn)
        {
            // Single fails unless exactly one mapping is named Schema1. The cast to the override
            // mapping type is what reaches the per-class table.
            var mapping = (Ov.OvPhysicalSchemaMapping)Host.Program.DescribeMappings(conn).Single(m => m.Name == "Schema1");
            return mapping.Classes.get_RealTypeItem("Class1").Table.Name;
        }

        // Edit a store's schemas, with the class's table mapping; a second
        // opening shows what the first applied.
        [Theory]
        [InlineData("Autodesk.Oracle.3.0")]
        [InlineData("Autodesk.SqlServer.3.0")]
        [InlineData("OSGeo.MySQL.3.0")]
        public void StoreEditAppliesSchemasAndTableMapping(string provider)
        {
            string connection = NewRdbmsStore(provider);
            using (IConnection conn = Host.Program.OpenConnection(provider, connection))
            {
                AddClassWithTable(OpenEditor(conn), conn, "PARCELS");
                Assert.Equal("PARCELS", StoredTable(conn));

                // A second editor on the same connection, opened at Schema1.Class1, must show the
                // table applied by the first and mark the class as already created.
                var again = OpenEditor(conn, "Schema1.Class1");
                var panel = Assert.IsType<EditFeatureClass>(Panel(again));
                Assert.Equal("PARCELS", Find<TextBox>(panel, "textBoxTableName").Text);
                Assert.True(((FeatureClass)Node(again, "Schema1", "Class1").Item).IsCreated);

                // Set all to default puts the default settings back and marks the mapping changed.
                var grid = Find<PropertyGrid>(panel, "propertyGridClassPhysical");
                var before = grid.SelectedObject;
                // The click handler is private, so it is run through Invoke. The grid must then
                // hold a new object rather than the one captured before.
                Invoke(panel, "buttonSetAllToDefault_Click");
                Assert.NotSame(before, grid.SelectedObject);
                Assert.True(panel.IsPhysicalMappingChanged);
            }
        }

        // Reverse engineering opens the store's schemas; OK applies them as they are.
        [Fact]
        public void ReverseEngineerOpensStoreSchemas()
        {
            string provider = "Autodesk.Oracle.3.0";
            using (IConnection conn = Host.Program.OpenConnection(provider, NewRdbmsStore(provider)))
            {
                AddClassWithTable(OpenEditor(conn), conn, "ROADS");
                // Clears the same static field as OpenEditor, here before opening in
                // reverse-engineering mode. That mode takes no capabilities or element, and the
                // form is not shown.
                typeof(SchemaEditorForm).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                var schemas = ((IDescribeSchema)conn.CreateCommand(CommandType.DescribeSchema)).Execute();
                var form = SchemaEditorForm.ReverseEngineerInstance(provider, schemas.UnmanagedObject, Host.Program.DescribeMappings(conn).UnmanagedObject);
                _forms.Add(form);
                Assert.Equal(SchemaEditorMode.ReverseEngineering_Mode, form.EditorMode);
                Assert.Equal("Class1", Node(form, "Schema1", "Class1").Text);
                // Reverse engineering returns no mapping collection, so the apply passes null
                // mappings. ROADS still reads back afterwards, because the mapping applied earlier
                // stays in the store.
                Assert.Null(form.ReturnedPhysicalSchemaMappingCollection);
                Host.Program.ApplySchemas(conn, form.CurrentSchemaCollection, form.ReturnedPhysicalSchemaMappingCollection, form.ApplySchemaSequence);
                Assert.Equal("ROADS", StoredTable(conn));
            }
        }

        // Rule: what the provider does not support is hidden or refused (SHP: feature classes only,
        // one schema, no physical-mapping tab).
        [Fact]
        public void ShpCapabilitiesSteerTheWindow()
        {
            // An empty folder is enough for the SHP connection; no data store is created first.
            string folder = Path.Combine(_dir, "shp");
            Directory.CreateDirectory(folder);
            using (IConnection conn = Host.Program.OpenConnection("OSGeo.SHP.3.0", "DefaultFileLocation=" + folder))
            {
                var form = OpenEditor(conn);
                // ProviderCapabilities is static and is read after OpenEditor, so it holds what
                // the SHP connection reported.
                var caps = SchemaEditorForm.ProviderCapabilities;
                Assert.False(caps.SupportsMultipleSchema);
                Assert.False(caps.SupportsSchemaOverrides);
                // Each capability table keeps its enum value in a column named value. For SHP the
                // class-type table holds the feature-class type alone, and the data-type table
                // lacks Int64.
                Assert.Equal(new[] { (int)ClassType.FeatureClass }, caps.ClassTypeTable.Rows.Cast<System.Data.DataRow>().Select(r => (int)r["value"]));
                Assert.DoesNotContain(DataType.DataType_Int64, caps.DataTypetable.Rows.Cast<System.Data.DataRow>().Select(r => (DataType)(int)r["value"]));

                New(form, form.InternalRootNode);
                New(form, Node(form, "Schema1"));
                var panel = Assert.IsType<EditFeatureClass>(Panel(form));
                // With schema overrides unsupported, the class panel has a single tab and no
                // physical-mapping page.
                Assert.Single(Find<TabControl>(panel, "tabControl1").TabPages.Cast<TabPage>());
                // Schema1 already exists and multiple schemas are unsupported, so selecting the
                // root must leave the New Schema button disabled.
                form.CurrentSelectedTreeView.SelectedNode = form.InternalRootNode;
                Assert.False(((ToolStrip)form.Controls.Find("toolStrip", true)[0]).Items["toolStripButtonNewSchema"].Enabled);
            }
        }

        // The create-file dialog answers the file and the chosen system's WKT.
        [Fact]
        public void CreateFileDialogReturnsFileAndWkt()
        {
            var dialog = new CreateFileDialog();
            _forms.Add(dialog);
            dialog.SwitchToShape();
            // The coordinate-system picker is replaced by a handler that answers a code directly.
            // The dialog turns that code into WKT, which is checked below.
            dialog.SelectCoordSystemClick += () => "UTM84-32N";
            string file = Path.Combine(_dir, "new.shp");
            Find<TextBox>(dialog, "fileText").Text = file;
            // The private handler runs after the file text is set; once it has run, OK must be
            // enabled.
            Invoke(dialog, "button2_Click");
            Assert.True(Find<Button>(dialog, "okButton").Enabled);
            Invoke(dialog, "okButton_Click");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(file, dialog.File);
            Assert.StartsWith("PROJCS[\"WGS 84 / UTM zone 32N\"", dialog.CoordSys);
            // SwitchToShape also sets the window title.
            Assert.Equal("Create SHP File", dialog.Text);
        }

        // The SQL Server dialog's values create the data store in the service.
        [Fact]
        public void RdbmsCreatorCreatesDataStore()
        {
            string service = "Username=u;Password=p;Service=" + Path.Combine(_dir, "svc");
            NewCreator();
            // With DataStore1 and DataStore4 taken, the dialog proposes DataStore5, not the unused
            // DataStore2.
            var dialog = RDBMSDataStoreCreator.SQLServerInstance("", "Parcels", new ArrayList { "DataStore1", "DataStore4" }, "LL84",
                new ArrayList { -180.0, -90.0, 180.0, 90.0 }, 0.001);
            _forms.Add(dialog);
            Assert.Equal("DataStore5", Find<TextBox>(dialog, "EditName").Text);
            Invoke(dialog, "btnOK_Click");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // The code LL84 passed to the dialog comes back from CSName as WKT.
            Assert.StartsWith("GEOGCS[\"WGS 84\"", dialog.CSName);

            // The store is created here from the dialog's name and description, in the way the
            // host uses those values.
            using (IConnection conn = Host.Program.OpenConnection("Autodesk.SqlServer.3.0", service))
            {
                var create = (ICreateDataStore)conn.CreateCommand(CommandType.CreateDataStore);
                create.DataStoreProperties.SetProperty("DataStore", dialog.DataStoreName);
                create.DataStoreProperties.SetProperty("Description", dialog.Description);
                create.Execute();
            }
            // The new store is opened by its proposed name. Its spatial context takes the dialog's
            // WKT, the extents from the -180, -90, 180, 90 list and the 0.001 resolution.
            using (IConnection store = Host.Program.OpenConnection("Autodesk.SqlServer.3.0", service + ";DataStore=DataStore5"))
            {
                Host.Program.CreateSpatialContext(store, "", dialog.CSName, new[] { dialog.MinX, dialog.MinY, dialog.MaxX, dialog.MaxY }, dialog.Resolution);
                Assert.Equal(ConnectionState.Open, store.ConnectionState);
            }
        }

        // Rules: data store names and coordinate systems the dialogs refuse.
        [Fact]
        public void DataStoreNameAndCoordinateSystemRules()
        {
            var ds = new DataStore(null, "temp", "temp", null, false, false);
            // A name of only whitespace counts as empty, and a space inside a name counts as a
            // special character. Letters with digits pass.
            Assert.Equal(NameValidatingError.ErrEmpty, ds.ValidateName("  "));
            Assert.Equal(NameValidatingError.ErrSpecialCharacter, ds.ValidateName("my store"));
            Assert.Equal(NameValidatingError.ErrNone, ds.ValidateName("Store2"));

            NewCreator();
            var dialog = RDBMSDataStoreCreator.MySQLInstance("Db", "", new ArrayList(), "NOT-A-SYSTEM", new ArrayList(), 0.001);
            _forms.Add(dialog);
            // An unknown coordinate-system code leaves CSName empty instead of failing in the
            // constructor.
            Assert.Equal("", dialog.CSName);
            // Typing a code into the csName box converts it to WKT. For UTM84-33N the WKT carries
            // a central meridian of 15.
            Find<TextBox>(dialog, "csName").Text = "UTM84-33N";
            Assert.Contains("PARAMETER[\"central_meridian\",15]", dialog.CSName);
        }
    }
}
