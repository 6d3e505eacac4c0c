// Stand-in for the data-access library's command implementations: each command loads the connection's data store, does its work and saves it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Commands.Feature;
using Autodesk.Gis.Fdo.Commands.LongTransaction;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Fdo
{
    internal static class CommandFactory
    {
        public static ICommand Create(Connection c, CommandType type)
        {
            switch (type)
            {
                case CommandType.DescribeSchema: return new DescribeSchemaCommand(c);
                case CommandType.DescribeSchemaMapping: return new DescribeSchemaMappingCommand(c);
                case CommandType.ApplySchema: return new ApplySchemaCommand(c);
                case CommandType.CreateDataStore: return new DataStoreCommand(c);
                case CommandType.ListDataStores: return new ListDataStoresCommand(c);
                case CommandType.CreateLongTransaction: return new CreateLongTransactionCommand(c);
                case CommandType.GetLongTransactions: return new GetLongTransactionsCommand(c);
                case CommandType.ActivateLongTransaction: return new ActivateLongTransactionCommand(c);
                case CommandType.CreateSpatialContext: return new CreateSpatialContextCommand(c);
                case CommandType.GetSpatialContexts: return new GetSpatialContextsCommand(c);
                case CommandType.Select: return new SelectCommand(c);
                case CommandType.Insert: return new InsertCommand(c);
                case CommandType.Update: return new UpdateCommand(c);
                default: throw new Autodesk.Gis.Common.Exception("Command " + type + " is not implemented.");
            }
        }
    }

    internal abstract class CommandBase : ICommand
    {
        protected readonly Connection Conn;
        protected CommandBase(Connection c) { Conn = c; }
        public void Dispose() { }
        protected static Autodesk.Gis.Common.Exception Error(string message) { return new Autodesk.Gis.Common.Exception(message); }
    }

    internal sealed class DescribeSchemaCommand : CommandBase, IDescribeSchema
    {
        public DescribeSchemaCommand(Connection c) : base(c) { }

        public FeatureSchemaCollection Execute() { return Conn.LoadStore().Schemas; }
    }

    internal sealed class DescribeSchemaMappingCommand : CommandBase, IDescribeSchemaMapping
    {
        public DescribeSchemaMappingCommand(Connection c) : base(c) { }
        public bool IncludeDefaults { get; set; }

        public PhysicalSchemaMappingCollection Execute()
        {
            var store = Conn.LoadStore();
            var result = new PhysicalSchemaMappingCollection();
            foreach (PhysicalSchemaMapping m in store.Mappings)
                if (m.Provider == Conn.Entry.Name) result.Add(m);
            return result;
        }
    }

    internal sealed class ApplySchemaCommand : CommandBase, IApplySchema
    {
        public ApplySchemaCommand(Connection c) : base(c) { }
        public FeatureSchema FeatureSchema { get; set; }
        public PhysicalSchemaMapping PhysicalMapping { get; set; }

        public void Execute()
        {
            Conn.RequireWritable();
            if (FeatureSchema == null) throw Error("No feature schema to apply.");
            if (!Conn.Entry.SchemaModification) throw Error("Provider '" + Conn.Entry.Name + "' does not support schema modification.");
            if (Conn.Entry.Kind == StoreKind.Shp)
            {
                Shapefile.ApplySchema(Conn.StorePath, FeatureSchema);
                FeatureSchema.AcceptChanges();
                return;
            }
            var store = Conn.LoadStore();
            var name = FeatureSchema.Name;
            var old = store.Schemas.FindItem(name);
            if (FeatureSchema.ElementState == SchemaElementState.Deleted)
            {
                if (old == null) throw Error("Schema '" + name + "' does not exist.");
                Destroy(store, old);
            }
            else
            {
                if (string.IsNullOrEmpty(name)) throw Error("A feature schema needs a name.");
                if (old == null && !Conn.Entry.MultipleSchemas && store.Schemas.Count > 0)
                    throw Error("Provider '" + Conn.Entry.Name + "' holds one schema per data store; '" + store.Schemas[0].Name + "' exists.");
                CheckClasses(FeatureSchema);
                // Rebuild the store's schemas from XML: the others as they are, this one as given (deleted elements left out).
                var all = new List<FeatureSchema>();
                foreach (FeatureSchema s in store.Schemas) all.Add(s == old ? FeatureSchema : s);
                if (old == null) all.Add(FeatureSchema);
                var doc = new XmlDocument();
                var rebuilt = SchemaXml.Read(SchemaXml.Write(doc, all), SchemaElementState.Unchanged);
                if (old != null)
                    foreach (ClassDefinition c in old.Classes)
                        if (!rebuilt.Exists(s => s.Name == name && s.Classes.Contains(c.Name))) store.Rows.Remove(StoreData.Key(c));
                store.Schemas = new FeatureSchemaCollection(null);
                foreach (var s in rebuilt) store.Schemas.Add(s);
                if (PhysicalMapping != null)
                {
                    for (int i = store.Mappings.Count - 1; i >= 0; i--)
                        if (store.Mappings[i].Name == name && store.Mappings[i].Provider == PhysicalMapping.Provider) store.Mappings.Remove(store.Mappings[i]);
                    store.Mappings.Add(PhysicalMapping);
                }
            }
            store.Save();
            FeatureSchema.AcceptChanges();
        }

        private void CheckClasses(FeatureSchema schema)
        {
            foreach (ClassDefinition c in schema.Classes)
            {
                if (c.ElementState == SchemaElementState.Deleted) continue;
                if (Array.IndexOf(Conn.Entry.ClassTypes, c.ClassType) < 0)
                    throw Error("Provider '" + Conn.Entry.Name + "' does not support class type " + c.ClassType + " (class '" + c.Name + "').");
                foreach (PropertyDefinition p in c.Properties)
                {
                    var d = p as DataPropertyDefinition;
                    if (d != null && p.ElementState != SchemaElementState.Deleted && Array.IndexOf(Conn.Entry.DataTypes, d.DataType) < 0)
                        throw Error("Provider '" + Conn.Entry.Name + "' does not support data type " + d.DataType + " (property '" + c.Name + "." + p.Name + "').");
                }
            }
        }

        private static void Destroy(StoreData store, FeatureSchema schema)
        {
            foreach (ClassDefinition c in schema.Classes) store.Rows.Remove(StoreData.Key(c));
            store.Schemas.Remove(schema);
            for (int i = store.Mappings.Count - 1; i >= 0; i--)
                if (store.Mappings[i].Name == schema.Name) store.Mappings.Remove(store.Mappings[i]);
        }
    }

    internal sealed class DataStoreCommand : CommandBase, ICreateDataStore
    {
        private readonly PropertyDictionary _props;

        public DataStoreCommand(Connection c) : base(c)
        {
            _props = new PropertyDictionary(c.Entry.DataStoreProperties, null);
        }

        public IDataStorePropertyDictionary DataStoreProperties { get { return _props; } }

        public void Execute()
        {
            string path;
            if (Conn.Entry.Kind == StoreKind.Rdbms)
            {
                if (Conn.ConnectionState != ConnectionState.Pending && Conn.ConnectionState != ConnectionState.Open)
                    throw Error("Connect to the service before creating a data store.");
                string name = _props["DataStore"];
                if (string.IsNullOrEmpty(name)) throw Error("Data store property 'DataStore' is required.");
                if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) throw Error("'" + name + "' is not a valid data store name.");
                path = Conn.StorePathFor(name);
            }
            else if (Conn.Entry.Kind == StoreKind.File && Array.Exists(Conn.Entry.DataStoreProperties, d => d.Name == "File"))
            {
                path = _props["File"];
                if (string.IsNullOrEmpty(path)) throw Error("Data store property 'File' is required.");
            }
            else throw Error("Provider '" + Conn.Entry.Name + "' does not create data stores.");

            StoreData.CreateNew(path);
        }
    }

    internal abstract class ListReader<T> : IReader
    {
        protected readonly List<T> Items;
        protected int Index = -1;
        protected ListReader(List<T> items) { Items = items; }
        protected T Current
        {
            get
            {
                if (Index < 0 || Index >= Items.Count) throw new Autodesk.Gis.Common.Exception("The reader is not on a row; call ReadNext first.");
                return Items[Index];
            }
        }
        public bool ReadNext() { return ++Index < Items.Count; }
        public void Close() { Index = Items.Count; }
        public void Dispose() { Close(); }
    }

    internal sealed class ListDataStoresCommand : CommandBase, IListDataStores
    {
        public ListDataStoresCommand(Connection c) : base(c) { }
        public bool IncludeNonFdoEnabledDatastores { get; set; }

        public IDataStoreReader Execute()
        {
            if (Conn.ConnectionState == ConnectionState.Closed) throw Error("Connect to the service before listing its data stores.");
            return new Reader(Conn.ListDataStoreNames());
        }

        private sealed class Reader : ListReader<string>, IDataStoreReader
        {
            public Reader(List<string> items) : base(items) { }
            public string GetName() { return Current; }
        }
    }

    internal sealed class CreateLongTransactionCommand : CommandBase, ICreateLongTransaction
    {
        public CreateLongTransactionCommand(Connection c) : base(c) { }
        public string Name { get; set; }

        public void Execute()
        {
            Conn.RequireWritable();
            var store = Conn.LoadStore();
            if (string.IsNullOrEmpty(Name) || store.LongTransactions.Exists(l => l.Name == Name))
                throw Error("Long transaction '" + Name + "' is empty or exists.");
            store.LongTransactions.Add(new LongTransactionData { Name = Name, Parent = Conn.ActiveLongTransaction });
            store.Save();
        }
    }

    internal sealed class GetLongTransactionsCommand : CommandBase, IGetLongTransactions
    {
        public GetLongTransactionsCommand(Connection c) : base(c) { }

        public ILongTransactionReader Execute() { return new Reader(Conn.LoadStore().LongTransactions, Conn.ActiveLongTransaction); }

        private sealed class Reader : ListReader<LongTransactionData>, ILongTransactionReader
        {
            private readonly string _active;
            public Reader(List<LongTransactionData> items, string active) : base(items) { _active = active; }
            public string GetName() { return Current.Name; }
            public bool IsActive() { return Current.Name == _active; }
        }
    }

    internal sealed class ActivateLongTransactionCommand : CommandBase, IActivateLongTransaction
    {
        public ActivateLongTransactionCommand(Connection c) : base(c) { }
        public string Name { get; set; }

        public void Execute()
        {
            var store = Conn.LoadStore();
            if (!store.LongTransactions.Exists(l => l.Name == Name)) throw Error("Long transaction '" + Name + "' does not exist.");
            Conn.ActiveLongTransaction = Name;
        }
    }

    internal sealed class CreateSpatialContextCommand : CommandBase, ICreateSpatialContext
    {
        public CreateSpatialContextCommand(Connection c) : base(c) { XYTolerance = 0.001; ZTolerance = 0.001; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CoordinateSystem { get; set; }
        public string CoordinateSystemWkt { get; set; }
        public byte[] Extent { get; set; }
        public double XYTolerance { get; set; }
        public double ZTolerance { get; set; }

        public void Execute()
        {
            Conn.RequireWritable();
            if (string.IsNullOrEmpty(Name)) throw Error("A spatial context needs a name.");
            var store = Conn.LoadStore();
            store.SpatialContexts.RemoveAll(s => s.Name == Name);
            store.SpatialContexts.Add(new SpatialContextData
            {
                Name = Name, Description = Description ?? "", CoordinateSystem = CoordinateSystem ?? "",
                CoordinateSystemWkt = CoordinateSystemWkt ?? "", Extent = Extent, XYTolerance = XYTolerance, ZTolerance = ZTolerance,
            });
            store.Save();
        }
    }

    internal sealed class GetSpatialContextsCommand : CommandBase, IGetSpatialContexts
    {
        public GetSpatialContextsCommand(Connection c) : base(c) { }

        public ISpatialContextReader Execute() { return new Reader(Conn.LoadStore().SpatialContexts); }

        private sealed class Reader : ListReader<SpatialContextData>, ISpatialContextReader
        {
            public Reader(List<SpatialContextData> items) : base(items) { }
            public string GetName() { return Current.Name; }
            public string GetDescription() { return Current.Description; }
            public string GetCoordinateSystem() { return Current.CoordinateSystem; }
            public string GetCoordinateSystemWkt() { return Current.CoordinateSystemWkt; }
            public byte[] GetExtent() { return Current.Extent; }
            public double GetXYTolerance() { return Current.XYTolerance; }
            public double GetZTolerance() { return Current.ZTolerance; }
        }
    }

    internal abstract class FeatureCommandBase : CommandBase, IFeatureCommand
    {
        protected FeatureCommandBase(Connection c) : base(c) { }
        public string FeatureClassName { get; set; }
        public string Filter { get; set; }

        protected ClassDefinition ClassOf(StoreData store) { return ClassOf(store, FeatureClassName); }

        internal static ClassDefinition ClassOf(StoreData store, string name)
        {
            var c = store.FindClass(name ?? "");
            if (c == null) throw Error("Feature class '" + name + "' does not exist.");
            return c;
        }

        /// <summary>Rows of the class visible in the active long transaction that pass the filter.</summary>
        protected List<FeatureRow> Matching(StoreData store, ClassDefinition c)
        {
            var visible = store.VisibleLongTransactions(Conn.ActiveLongTransaction);
            var terms = ParseFilter(Filter);
            return store.RowsOf(c).FindAll(r => visible.Contains(r.LongTransaction ?? "") && terms.TrueForAll(t => Matches(r, t)));
        }

        /// <summary>
        /// This stub understands only filters made of 'Property = value' terms joined by AND, and
        /// it compares each stored value as an invariant-culture string with the text after '='.
        /// Real FDO filters follow the FDO expression grammar, which also has OR, NOT, the other
        /// comparison operators, LIKE, IN, NULL tests and spatial conditions, and compares values
        /// by their data types.
        /// </summary>
        private static List<KeyValuePair<string, string>> ParseFilter(string filter)
        {
            var terms = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(filter)) return terms;
            foreach (var part in System.Text.RegularExpressions.Regex.Split(filter, @"\s+AND\s+", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0) throw new Autodesk.Gis.Common.Exception("Filter '" + filter + "' is not of the form 'Property = value'.");
                var v = part.Substring(eq + 1).Trim();
                if (v.Length >= 2 && v[0] == '\'' && v[v.Length - 1] == '\'') v = v.Substring(1, v.Length - 2).Replace("''", "'");
                terms.Add(new KeyValuePair<string, string>(part.Substring(0, eq).Trim().Trim('"'), v));
            }
            return terms;
        }

        private static bool Matches(FeatureRow r, KeyValuePair<string, string> t)
        {
            object v;
            if (!r.Values.TryGetValue(t.Key, out v) || v == null) return false;
            return string.Equals(Convert.ToString(v, CultureInfo.InvariantCulture), t.Value, StringComparison.Ordinal);
        }

        /// <summary>Checks names against the class and converts values to the property types.</summary>
        internal static object ToStored(ClassDefinition c, string name, object value)
        {
            PropertyDefinition p = null;
            foreach (var q in c.AllProperties) if (string.Equals(q.Name, name, StringComparison.OrdinalIgnoreCase)) p = q;
            if (p == null) throw new Autodesk.Gis.Common.Exception("Class '" + c.Name + "' has no property '" + name + "'.");
            if (value == null || value == DBNull.Value) return null;
            if (value is Expression.DataValue) value = ((Expression.DataValue)value).Value;
            if (p is GeometricPropertyDefinition)
            {
                if (value is Geometries.Geometry) return ((Geometries.Geometry)value).Wkb;
                if (value is byte[]) return value;
                throw new Autodesk.Gis.Common.Exception("Geometry property '" + name + "' takes WKB bytes.");
            }
            var d = p as DataPropertyDefinition;
            return d == null ? value : Expression.DataValue.Create(d.DataType, value).Value;
        }
    }

    internal sealed class SelectCommand : FeatureCommandBase, ISelect
    {
        public SelectCommand(Connection c) : base(c) { }

        public IFeatureReader Execute()
        {
            var store = Conn.LoadStore();
            var c = ClassOf(store);
            return new FeatureReader(Matching(store, c));
        }
    }

    internal sealed class InsertCommand : CommandBase, IInsert
    {
        public InsertCommand(Connection c) : base(c) { PropertyValues = new PropertyValueCollection(); }
        public string FeatureClassName { get; set; }
        public PropertyValueCollection PropertyValues { get; private set; }

        public IFeatureReader Execute()
        {
            Conn.RequireWritable();
            var store = Conn.LoadStore();
            var c = FeatureCommandBase.ClassOf(store, FeatureClassName);
            if (c.IsAbstract) throw Error("Class '" + c.Name + "' is abstract.");
            var rows = store.RowsOf(c);
            var row = MakeRow(c, rows, PropertyValues, Conn.ActiveLongTransaction);
            rows.Add(row);
            store.Save();
            return new FeatureReader(new List<FeatureRow> { row });
        }

        /// <summary>A new row of a class: values checked and converted, auto-generated ids and defaults filled in.</summary>
        internal static FeatureRow MakeRow(ClassDefinition c, List<FeatureRow> rows, IDictionary<string, object> values, string longTransaction)
        {
            var row = new FeatureRow { LongTransaction = longTransaction };
            foreach (var pv in values) row.Values[pv.Key] = FeatureCommandBase.ToStored(c, pv.Key, pv.Value);
            foreach (var p in c.AllProperties)
            {
                var d = p as DataPropertyDefinition;
                if (d == null || row.Values.ContainsKey(d.Name) && row.Values[d.Name] != null) continue;
                if (d.IsAutoGenerated)
                {
                    long max = 0;
                    foreach (var r in rows) { object v; if (r.Values.TryGetValue(d.Name, out v) && v != null) max = Math.Max(max, Convert.ToInt64(v)); }
                    row.Values[d.Name] = Expression.DataValue.Create(d.DataType, max + 1).Value;
                }
                else if (!string.IsNullOrEmpty(d.DefaultValue))
                    row.Values[d.Name] = Expression.DataValue.Create(d.DataType, d.DefaultValue).Value;
                else if (!d.Nullable)
                    throw Error("Property '" + c.Name + "." + d.Name + "' needs a value.");
            }
            return row;
        }
    }

    internal sealed class UpdateCommand : FeatureCommandBase, IUpdate
    {
        public UpdateCommand(Connection c) : base(c) { PropertyValues = new PropertyValueCollection(); }
        public PropertyValueCollection PropertyValues { get; private set; }

        public int Execute()
        {
            Conn.RequireWritable();
            var store = Conn.LoadStore();
            var c = ClassOf(store);
            var rows = Matching(store, c);
            foreach (var r in rows)
                foreach (var pv in PropertyValues) r.Values[pv.Key] = ToStored(c, pv.Key, pv.Value);
            store.Save();
            return rows.Count;
        }
    }

    internal sealed class FeatureReader : ListReader<FeatureRow>, IFeatureReader
    {
        public FeatureReader(List<FeatureRow> rows) : base(rows) { }

        public object GetValue(string name)
        {
            object v;
            Current.Values.TryGetValue(name, out v);
            return v;
        }

        public bool IsNull(string name) { return GetValue(name) == null; }

        private object NotNull(string name)
        {
            var v = GetValue(name);
            if (v == null) throw new Autodesk.Gis.Common.Exception("Property '" + name + "' is null.");
            return v;
        }

        public string GetString(string name) { return Convert.ToString(NotNull(name), CultureInfo.InvariantCulture); }
        public byte[] GetGeometry(string name) { return (byte[])NotNull(name); }
    }
}
