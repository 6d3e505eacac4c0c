/*
 * Connects one data store to the current map through a data-connect plug-in and then exercises the
 * data-connect helpers against that connection. SampleDataConnectPlugin turns a "Name=Value;..."
 * string into its parameter table. It opens a provider connection with those parameters and
 * registers it in CurrentMap as a feature source. Its connection state is read back from the map
 * rather than stored. DataConnect drives the plug-in in the order Attach, BeforeConnect, Connect,
 * AfterConnect, and then Disconnect and Detach. Between connect and disconnect it prints provider,
 * property, unique-name and spatial-context details, and it shows the browse control in a form
 * that blocks until it is closed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.DataConnect;
using Autodesk.Gis.Map.DataConnect.Tools;

namespace Host
{
    /// <summary>The host's data-connect window: it hears its plug-in's callbacks.</summary>
    public class DataConnectWindow : IDataConnectUI
    {
        /// <summary>
        /// Callback from the plug-in when a feature source is added; it only echoes the name to the
        /// console.
        /// </summary>
        public void FeatureSourceAdded(string featureSourceName)
        {
            Console.WriteLine("feature source added: " + featureSourceName);
        }
    }

    /// <summary>
    /// A minimal provider plug-in, as a plug-in author writes it on the library's base class: it
    /// connects with the properties it was given ("Name=Value;...") and shows the generic browse
    /// control.
    /// </summary>
    public class SampleDataConnectPlugin : BaseDataConnectPlugin
    {
        /// <summary>
        /// Keyed by the trimmed property name, so a repeated name keeps only its last value.
        /// </summary>
        private readonly Hashtable _parameters = new Hashtable();
        private GenericBrowseSchemaControl _control;

        public SampleDataConnectPlugin(string connectionProperties)
        {
            // Example: "File=a.sdf; ReadOnly = TRUE" stores File→"a.sdf" and ReadOnly→"TRUE". A
            // part without '=' or one starting with '=' (eq of -1 or 0) is skipped. The value is
            // everything after the first '=', so "A=b=c" stores A→"b=c".
            foreach (string part in connectionProperties.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                    _parameters[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
            }
        }

        public override Control PluginControl
        {
            // Created on first access and reused afterwards, so AfterConnect and the form in
            // DataConnect work with the same control instance.
            get { return _control ?? (_control = new GenericBrowseSchemaControl()); }
        }

        public override IDictionary ConnectionParameters
        {
            get { return _parameters; }
        }

        public override string DefaultConnectionNamePrefix
        {
            // The provider's short display name serves as the prefix that DataConnect hands to
            // FeatureSourceHelper.GenerateUniqueName.
            get { return FdoProviderHelper.Info(FdoProviderHelper.Providers(ProviderName)).DisplayShortName; }
        }

        public override ConnectionState ConnectionState
        {
            get
            {
                // Connected only when the map holds a feature source under ConnectionName and that
                // source's connection is Open; any other case, including no source at all, reports
                // Disconnected.
                FeatureSource fs = CurrentMap.FindFeatureSource(ConnectionName);
                return (fs != null && fs.Connection.ConnectionState == ConnectionState.Open) ? ConnectionState.Connected : ConnectionState.Disconnected;
            }
        }

        /// <summary>
        /// Creates a connection for ProviderName, copies ConnectionParameters onto it and opens it.
        /// If the open returns any state but Open, or throws, it reports Disconnected and adds
        /// nothing to the map.
        /// </summary>
        protected override ConnectionState ConnectWithName(string strConnectionName)
        {
            IConnection connection = FeatureAccessManager.GetConnectionManager().CreateConnection(ProviderName);
            DataConnectHelper.SetFdoConnectionProperties(connection, ConnectionParameters);
            try
            {
                if (connection.Open() != ConnectionState.Open)
                    return ConnectionState.Disconnected;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Cannot open the connection: " + e.Message);
                return ConnectionState.Disconnected;
            }
            // Reached only after a successful open, so this method registers only open connections
            // under the requested name.
            CurrentMap.AddFeatureSource(strConnectionName, connection);
            return ConnectionState.Connected;
        }

        public override void AfterConnect(bool bSucceeded)
        {
            // The browse control is bound to this plug-in only on success; after a failed connect
            // it stays unbound.
            if (bSucceeded)
                ((GenericBrowseSchemaControl)PluginControl).SetPlugin(this);
        }
    }

    public static partial class Program
    {
        /// <summary>
        /// data-connect PROVIDER CONNECTION [MAPCS]: the data-connect window with a plug-in on the
        /// Data-connect tools library: provider helpers, attach/connect, connection properties, unique names, the
        /// raster coordinate-system lookup, the browse control (until its window is closed), the
        /// config writer, then disconnect and detach.
        /// </summary>
        static int DataConnect(string[] args)
        {
            // Takes two or three arguments; any other count prints the usage line and returns 2.
            if (args.Length != 2 && args.Length != 3)
                return Usage("data-connect");
            string providerName = args[0];
            // An optional third argument sets the map's coordinate system before the plug-in
            // attaches.
            if (args.Length == 3)
                CurrentMap.CoordinateSystem = args[2];

            // Provider registry
            Console.WriteLine("providers: " + string.Join(", ", (string[])FdoProviderHelper.Names.ToArray(typeof(string))));
            Provider provider = FdoProviderHelper.Providers(providerName);
            // An unknown provider ends the command with 1 before any plug-in or window is created.
            if (provider == null)
            {
                Console.Error.WriteLine("No provider named " + providerName);
                return 1;
            }
            FdoProviderHelperInfo info = FdoProviderHelper.Info(provider);
            Console.WriteLine("provider: " + info.Name + ", short name " + info.DisplayShortName + ", type " + info.ProviderType
                + ", \"" + info.DisplayName + "\" " + info.Version);

            // Attach and connect
            var window = new DataConnectWindow();
            var plugin = new SampleDataConnectPlugin(args[1]);
            // Attach has to come before the connect calls, because it supplies the provider name
            // that ConnectWithName and DefaultConnectionNamePrefix read.
            plugin.Attach(window, providerName, "", "");
            Console.WriteLine("attached: connection name " + plugin.ConnectionName);
            plugin.BeforeConnect();
            ConnectionState state = plugin.Connect();
            // AfterConnect receives the connect outcome as a bool, so the control is bound only
            // when state is Connected.
            plugin.AfterConnect(state == ConnectionState.Connected);
            Console.WriteLine("connect: " + state + ", feature source " + plugin.FeatureSourceName);
            // After a failed connect the command returns 1 once the state has been printed.
            if (state != ConnectionState.Connected)
                return 1;
            // The open connection is fetched back from the map under the plug-in's feature source
            // name, not under its connection name.
            IConnection connection = CurrentMap.FindFeatureSource(plugin.FeatureSourceName).Connection;

            // Connection properties, as set from the plug-in's parameters
            IDictionary properties = DataConnectHelper.GetFdoConnectionProperties(connection);
            foreach (string name in properties.Keys)
            {
                // Each value is an MgFdoProperty. A null ValueEnums prints "-", and otherwise its
                // entries are listed in brackets.
                var p = (MgFdoProperty)properties[name];
                Console.WriteLine("property " + p.Name + " (" + p.NameLocalized + "): value \"" + p.Value + "\", default \"" + p.ValueDefault
                    + "\", required " + p.Required + ", protected " + p.Protected
                    + ", choices " + (p.ValueEnums == null ? "-" : "[" + string.Join(", ", (string[])new ArrayList(p.ValueEnums).ToArray(typeof(string))) + "]")
                    + ", current \"" + p.CurrentValue + "\"");
            }

            // Unique names against the map's feature and layer sources
            Console.WriteLine("next feature source name: " + FeatureSourceHelper.GenerateUniqueName(plugin.DefaultConnectionNamePrefix));

            // Raster coordinate system of each spatial context of the store
            using (var cmd = (IGetSpatialContexts)connection.CreateCommand(CommandType.GetSpatialContexts))
            using (ISpatialContextReader reader = cmd.Execute())
            {
                // Each spatial context of the store is wrapped in a SpatialContextInfo and a
                // RasterFileItem named "<context>.tif", and the coordinate system lookup is run on
                // it. A null answer prints "(none)".
                while (reader.ReadNext())
                {
                    var sci = new SpatialContextInfo(reader.GetName(), reader.GetDescription());
                    sci.CoordinateSystem = reader.GetCoordinateSystem();
                    sci.CoordinateSystemWkt = reader.GetCoordinateSystemWkt();
                    var rfi = new RasterFileItem(sci.Name + ".tif", ".tif", sci);
                    Console.WriteLine("raster in spatial context " + sci.Name + ": coordinate system " + (DataConnectUtils.GetMentorCSFromRFI(rfi) ?? "(none)"));
                }
            }

            // The browse control in the data-connect window, until the user closes it
            CurrentMap.LayerAdded += (fs, layer) => Console.WriteLine("layer added: " + layer.Name + " from " + fs.Name
                + ", class " + layer.ClassName + ", coordinate system \"" + layer.CoordinateSystem + "\"");
            // The form takes the control's current size before docking fills it. Application.Run
            // blocks until the user closes the form, and the layer listing below runs only after
            // that.
            Control control = plugin.PluginControl;
            using (var form = new Form())
            {
                form.Text = "Data Connect - " + info.DisplayShortName + " - " + plugin.FeatureSourceName;
                form.ClientSize = control.Size;
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                Application.Run(form);
            }
            // Lists the layers known after the browse session, each with its feature source.
            foreach (string layerName in LayerSourceHelper.Names)
                Console.WriteLine("layer " + layerName + " is in feature source " + LayerSourceHelper.FeatureSourceName(layerName));
            Console.WriteLine("next layer name for Parcels: " + LayerSourceHelper.GenerateUniqueName("Parcels"));

            // The config writer takes the default connection and gives it back on dispose
            unsafe
            {
                // Wraps the managed connection as a native pointer. Its reference count is printed
                // while the writer holds it and again after the writer is disposed, and the
                // pointer is released only once both counts have been printed.
                FdoIConnection* native = GisObjectHelper.Create<FdoIConnection>(connection);
                using (var writer = new ConfigWriter())
                {
                    writer.SetDefaultConnection(native);
                    Console.WriteLine("config writer holds the connection: references " + native->m_base.m_refCount);
                }
                Console.WriteLine("config writer disposed: references " + native->m_base.m_refCount);
                GisObjectHelper.Release((GisIDisposable*)native);
            }

            // Disconnect comes before Detach. The last two lines print the connection state, the
            // remaining feature source count and the connection name after detaching.
            plugin.Disconnect();
            Console.WriteLine("disconnected: connection " + connection.ConnectionState + ", feature sources " + FeatureSourceHelper.Names.Count);
            plugin.Detach();
            Console.WriteLine("detached: connection name \"" + plugin.ConnectionName + "\"");
            return 0;
        }
    }
}
