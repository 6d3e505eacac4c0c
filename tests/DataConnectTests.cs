/*
 * Tests run the data-connect plugin and helper classes against the shared current map and a real
 * SDF store. The constructor clears the map's feature sources and coordinate system. It then
 * builds town.sdf with a WGS 84 spatial context named Default and a schema Cadastre holding the
 * feature class Parcels, which has a geometry, and the plain class Owners. Dispose clears the map
 * again and deletes the folder, so each test starts from an empty map. Connected runs the attach
 * and connect sequence the browse test needs; the remaining tests cover provider lookups, property
 * dictionaries, unique naming, raster coordinate systems and reference counting.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.DataConnect;
using Autodesk.Gis.Map.DataConnect.Tools;
using Host;
using Xunit;

namespace Tests
{
    /// <summary>The data-connect tools, joined as host/DataConnect.cs joins them.</summary>
    public class DataConnectTests : IDisposable
    {
        /// <summary>
        /// WKT for WGS 84, used for the store's spatial context and in the raster test; the tests
        /// expect it to map to the code LL84.
        /// </summary>
        private const string Wgs84 = "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dataconnect-" + Guid.NewGuid().ToString("N"));
        private readonly string _store;

        /// <summary>
        /// Records each name passed to FeatureSourceAdded, so tests can see which feature sources
        /// were reported to the window.
        /// </summary>
        private class Window : IDataConnectUI
        {
            public readonly ArrayList Added = new ArrayList();
            public void FeatureSourceAdded(string name) { Added.Add(name); }
        }

        public DataConnectTests()
        {
            // CurrentMap is static, so leftovers from another test would change the generated
            // numbering such as SDF_1 and SDF_2.
            CurrentMap.FeatureSources.Clear();
            CurrentMap.CoordinateSystem = string.Empty;
            _store = Path.Combine(_dir, "town.sdf");
            IConnection c = FeatureAccessManager.GetConnectionManager().CreateConnection("OSGeo.SDF.3.0");
            using (var cmd = (ICreateDataStore)c.CreateCommand(CommandType.CreateDataStore))
            {
                cmd.DataStoreProperties.SetProperty("File", _store);
                cmd.Execute();
            }
            // The create command only wrote the file; opening needs its own connection string.
            c.ConnectionString = "File=" + _store;
            c.Open();
            using (var cmd = (ICreateSpatialContext)c.CreateCommand(CommandType.CreateSpatialContext))
            {
                cmd.Name = "Default";
                cmd.CoordinateSystem = "WGS 84";
                cmd.CoordinateSystemWkt = Wgs84;
                cmd.Execute();
            }
            var schema = new FeatureSchema("Cadastre", "");
            var parcels = new FeatureClass("Parcels", "");
            // Linking the geometry to the Default context gives Parcels the WGS 84 coordinate
            // system the browse test reads as LL84.
            var geometry = new GeometricPropertyDefinition("Geometry", "") { SpatialContextAssociation = "Default" };
            parcels.Properties.Add(geometry);
            parcels.GeometryProperty = geometry;
            schema.Classes.Add(parcels);
            // Owners has no geometry; the browse list is expected to show only Parcels.
            schema.Classes.Add(new Class("Owners", ""));
            using (var cmd = (IApplySchema)c.CreateCommand(CommandType.ApplySchema))
            {
                cmd.FeatureSchema = schema;
                cmd.Execute();
            }
            c.Close();
        }

        public void Dispose()
        {
            CurrentMap.FeatureSources.Clear();
            CurrentMap.CoordinateSystem = string.Empty;
            Directory.Delete(_dir, true);
        }

        private SampleDataConnectPlugin Connected(Window window)
        {
            // The lifecycle order is Attach, BeforeConnect, Connect, then AfterConnect with
            // success true.
            var plugin = new SampleDataConnectPlugin("File=" + _store);
            plugin.Attach(window, "OSGeo.SDF.3.0", "", "");
            plugin.BeforeConnect();
            Assert.Equal(ConnectionState.Connected, plugin.Connect());
            plugin.AfterConnect(true);
            return plugin;
        }

        // Job 1: attach, connect, disconnect, detach
        [Fact]
        public void PluginLifecycle()
        {
            // SDF_1 is taken first, so the plugin's generated name must skip to SDF_2.
            CurrentMap.AddFeatureSource("SDF_1", null);
            var window = new Window();
            var plugin = new SampleDataConnectPlugin("File=" + _store);
            plugin.Attach(window, "OSGeo.SDF.3.0", "", "");
            Assert.Equal("SDF_2", plugin.ConnectionName);
            Assert.Equal(ConnectionState.Connected, plugin.Connect());
            // Connecting twice still reports the feature source to the window only once.
            Assert.Equal(ConnectionState.Connected, plugin.Connect());
            Assert.Equal(new[] { "SDF_2" }, window.Added.ToArray());
            IConnection connection = CurrentMap.FindFeatureSource("SDF_2").Connection;
            plugin.Disconnect();
            // Disconnect closes the connection and removes the feature source; after Detach the
            // name is empty and Connect gives Disconnected.
            Assert.Equal(ConnectionState.Closed, connection.ConnectionState);
            Assert.Null(CurrentMap.FindFeatureSource("SDF_2"));
            plugin.Detach();
            Assert.Equal("", plugin.ConnectionName);
            Assert.Equal(ConnectionState.Disconnected, plugin.Connect());
        }

        [Fact]
        public void AttachWithFeatureSourceNameConnectsWithoutReportingIt()
        {
            var window = new Window();
            var plugin = new SampleDataConnectPlugin("File=" + _store);
            // A given feature source name is used as-is and is not reported through
            // FeatureSourceAdded.
            plugin.Attach(window, "OSGeo.SDF.3.0", "Town", "");
            Assert.Equal(ConnectionState.Connected, plugin.Connect());
            Assert.Empty(window.Added);
            Assert.NotNull(CurrentMap.FindFeatureSource("Town"));
        }

        // Job 2: the browse control lists, edits and adds classes
        [Fact]
        public void BrowseControlListsAndAddsClasses()
        {
            // The map's system is set so the coordinate system combo offers it beside the class's
            // own LL84.
            CurrentMap.CoordinateSystem = "UTM84-32N";
            var plugin = Connected(new Window());
            var control = (GenericBrowseSchemaControl)plugin.PluginControl;
            using (var form = new Form())
            {
                form.Controls.Add(control);
                form.Show();
                ListView list = control.Controls.OfType<ListViewEx>().Single();
                Assert.Equal(new[] { "Cadastre:Parcels" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                Assert.Equal("LL84", list.Items[0].SubItems[1].Text);
                // Image index 0 marks a class with no layers yet; after one layer is added it
                // becomes 1.
                Assert.Equal(0, list.Items[0].ImageIndex);

                var combo = new ComboBox();
                // Private method filling a combo for column 1 of row 0: the class's system, the
                // map's, then "Other...".
                typeof(GenericBrowseSchemaControl).GetMethod("LoadColumnComboBox", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(control, new object[] { combo, 1, 0 });
                Assert.Equal(new[] { "LL84", "UTM84-32N", "Other..." }, combo.Items.Cast<string>().ToArray());

                // Editing the cell and checking the row is what enables the add button.
                list.Items[0].SubItems[1].Text = "UTM84-32N";
                list.Items[0].Checked = true;
                Button add = control.Controls.OfType<Button>().Single(b => b.Name == "buttonAddToMap");
                Assert.True(add.Enabled);
                add.PerformClick();
                // One layer is created, numbered Parcels_1, carrying the edited coordinate system.
                LayerSource layer = CurrentMap.FindFeatureSource(plugin.FeatureSourceName).LayerSources.Single();
                Assert.Equal("Parcels_1", layer.Name);
                Assert.Equal("Cadastre:Parcels", layer.ClassName);
                Assert.Equal("UTM84-32N", layer.CoordinateSystem);
                // Re-read: the class now shows one layer and its own coordinate system again
                Assert.Equal(1, list.Items[0].ImageIndex);
                // After re-reading, the cell shows the class's own LL84 again and the unchecked
                // row disables adding.
                Assert.Equal("LL84", list.Items[0].SubItems[1].Text);
                Assert.False(add.Enabled);
                form.Close();
            }
        }

        // Job 3: provider helpers over the registry
        [Fact]
        public void ProviderHelpers()
        {
            Assert.Contains("OSGeo.SDF.3.0", FdoProviderHelper.Names.Cast<string>());
            Assert.Null(FdoProviderHelper.Providers("No.Such.1"));
            // Providers gives null for an unknown name; Info reads the display names and type from
            // what it returns.
            FdoProviderHelperInfo info = FdoProviderHelper.Info(FdoProviderHelper.Providers("OSGeo.SDF.3.0"));
            Assert.Equal("SDF", info.DisplayShortName);
            Assert.Equal(FdoProviderType.File, info.ProviderType);
            // Expects the SDF entry to be the registry's first provider.
            Assert.Equal(FeatureAccessManager.GetProviderRegistry().GetProviders()[0].DisplayName, info.DisplayName);
        }

        /// <summary>
        /// The provider type follows the short name: SHP is a file provider, SQL Server and MySQL
        /// are RDBMS, WFS is a server.
        /// </summary>
        [Theory]
        [InlineData("OSGeo.SHP.3.0", "SHP", FdoProviderType.File)]
        [InlineData("Autodesk.SqlServer.3.0", "SQL Server", FdoProviderType.Rdbms)]
        [InlineData("OSGeo.MySQL.3.0", "MySQL", FdoProviderType.Rdbms)]
        [InlineData("OSGeo.WFS.3.0", "WFS", FdoProviderType.Server)]
        public void ProviderTypeFromShortName(string name, string shortName, FdoProviderType type)
        {
            FdoProviderHelperInfo info = FdoProviderHelper.Info(FdoProviderHelper.Providers(name));
            Assert.Equal(shortName, info.DisplayShortName);
            Assert.Equal(type, info.ProviderType);
        }

        // Job 4: connection property dictionary round trip
        [Fact]
        public void ConnectionPropertiesRoundTrip()
        {
            IConnection c = FeatureAccessManager.GetConnectionManager().CreateConnection("OSGeo.SDF.3.0");
            Assert.True(DataConnectHelper.SetFdoConnectionProperties(c, new Hashtable { { "File", _store }, { "ReadOnly", "TRUE" } }));
            IDictionary closed = DataConnectHelper.GetFdoConnectionProperties(c);
            // The lowercase key finds "File", so the returned dictionary matches keys without
            // regard to case.
            var file = (MgFdoProperty)closed["file"];
            Assert.Equal(_store, file.CurrentValue);
            Assert.True(file.Required);
            var readOnly = (MgFdoProperty)closed["ReadOnly"];
            Assert.Equal("FALSE", readOnly.ValueDefault);
            // Before Open the read-only property offers no value list; after Open it lists FALSE
            // and TRUE and keeps TRUE.
            Assert.Null(readOnly.ValueEnums);
            c.Open();
            readOnly = (MgFdoProperty)DataConnectHelper.GetFdoConnectionProperties(c)["ReadOnly"];
            Assert.Equal(new[] { "FALSE", "TRUE" }, readOnly.ValueEnums.Cast<string>().ToArray());
            Assert.Equal("TRUE", readOnly.CurrentValue);
            c.Close();
        }

        [Fact]
        public void PropertyCurrentValueRules()
        {
            // CurrentValue: default B is among the values, so B; default X is not, so the first
            // value A; an empty list gives null; no list gives the default X.
            var p = new MgFdoProperty("P") { ValueDefault = "B", ValueEnums = new ArrayList { "A", "B" } };
            Assert.Equal("B", p.CurrentValue);
            p.ValueDefault = "X";
            Assert.Equal("A", p.CurrentValue);
            p.ValueEnums = new ArrayList();
            Assert.Null(p.CurrentValue);
            p.ValueEnums = null;
            Assert.Equal("X", p.CurrentValue);
            // A null connection makes Set return false and Get return null.
            Assert.False(DataConnectHelper.SetFdoConnectionProperties(null, new Hashtable()));
            Assert.Null(DataConnectHelper.GetFdoConnectionProperties(null));
        }

        // Job 5: unique names against the map's feature and layer sources
        [Fact]
        public void UniqueNamesAgainstTheMap()
        {
            FeatureSource fs = CurrentMap.AddFeatureSource("SDF_1", null);
            CurrentMap.AddLayer("SDF_1", "Parcels_1", "Cadastre:Parcels", "");
            // Names take the next free number against the map: SDF_1 and Parcels_1 exist, so _2
            // follows.
            Assert.Equal("SDF_2", FeatureSourceHelper.GenerateUniqueName("SDF"));
            Assert.Equal("Parcels_2", LayerSourceHelper.GenerateUniqueName("Parcels"));
            Assert.Equal("SDF_1", LayerSourceHelper.FeatureSourceName("Parcels_1"));
            // Owner lookup finds the feature source of a known layer and gives null for an unknown
            // one.
            Assert.Null(LayerSourceHelper.FeatureSourceName("Roads_1"));
            Assert.True(FeatureSourceHelper.IsURIName("http://host/wfs"));
            Assert.False(FeatureSourceHelper.IsURIName("SDF_1"));
        }

        [Fact]
        public void UniqueNameNumbering()
        {
            // Numbering starts at 1 and skips used names; an empty base gives "_1" and a null list
            // gives null.
            Assert.Equal("Layer_1", DataConnectUtils.GenerateUniqueName(new ArrayList(), "Layer"));
            Assert.Equal("Layer_3", DataConnectUtils.GenerateUniqueName(new ArrayList { "Layer_1", "Layer_2" }, "Layer"));
            Assert.Equal("_1", DataConnectUtils.GenerateUniqueName(new ArrayList(), ""));
            Assert.Null(DataConnectUtils.GenerateUniqueName(null, "Layer"));
        }

        // Job 6: raster coordinate system lookup
        [Fact]
        public void RasterCoordinateSystem()
        {
            var sci = new SpatialContextInfo("Default", "") { CoordinateSystemWkt = Wgs84 };
            // The spatial context's WKT maps to LL84, an override wins over it, no spatial context
            // gives null, and WKT with no mapping gives null.
            Assert.Equal("LL84", DataConnectUtils.GetMentorCSFromRFI(new RasterFileItem("a.tif", ".tif", sci)));
            var rfi = new RasterFileItem("a.tif", ".tif", sci) { CoordinateSystemOverride = "UTM83-10" };
            Assert.Equal("UTM83-10", DataConnectUtils.GetMentorCSFromRFI(rfi));
            Assert.Null(DataConnectUtils.GetMentorCSFromRFI(new RasterFileItem("a.tif", ".tif")));
            Assert.Null(DataConnectUtils.FdoWKTStringMapsToMentorCS("GEOGCS[\"Mars 2000\"]"));
        }

        // Job 7: the config writer holds the default connection until disposed
        [Fact]
        public unsafe void ConfigWriterReleasesConnection()
        {
            // The native connection starts with one reference; SetDefaultConnection adds one, the
            // first Dispose drops it, a second Dispose changes nothing, and the final Release
            // frees the test's own.
            FdoIConnection* native = GisObjectHelper.Create<FdoIConnection>(null);
            var writer = new ConfigWriter();
            writer.SetDefaultConnection(native);
            Assert.Equal(2, native->m_base.m_refCount);
            writer.Dispose();
            Assert.Equal(1, native->m_base.m_refCount);
            writer.Dispose();
            Assert.Equal(1, native->m_base.m_refCount);
            GisObjectHelper.Release((GisIDisposable*)native);
        }
    }
}
