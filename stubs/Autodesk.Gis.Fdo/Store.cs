// Stand-in for a provider's data store: one XML file holding schemas, schema mappings, spatial contexts, long transactions and feature rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Fdo
{
    internal sealed class SpatialContextData
    {
        public string Name = "Default", Description = "", CoordinateSystem = "", CoordinateSystemWkt = "";
        public double XYTolerance = 0.001, ZTolerance = 0.001;
        public byte[] Extent;
    }

    internal sealed class LongTransactionData
    {
        public string Name, Parent = "";
    }

    /// <summary>A feature row: property name to value (string, numbers, bool, DateTime, byte[] for geometry and blobs), plus the long transaction it was written in.</summary>
    internal sealed class FeatureRow
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public string LongTransaction = "";
    }

    internal sealed class StoreData
    {
        public const string RootLongTransaction = "Root";
        private static readonly CultureInfo C = CultureInfo.InvariantCulture;

        public string Path;
        public FeatureSchemaCollection Schemas = new FeatureSchemaCollection(null);
        public PhysicalSchemaMappingCollection Mappings = new PhysicalSchemaMappingCollection();
        public List<SpatialContextData> SpatialContexts = new List<SpatialContextData>();
        public List<LongTransactionData> LongTransactions = new List<LongTransactionData>();
        /// <summary>Rows per qualified class name "Schema:Class".</summary>
        public Dictionary<string, List<FeatureRow>> Rows = new Dictionary<string, List<FeatureRow>>();

        public static StoreData CreateNew(string path)
        {
            if (File.Exists(path))
                throw new Autodesk.Gis.Common.Exception("Data store '" + path + "' already exists.");
            var dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            var s = new StoreData { Path = path };
            s.LongTransactions.Add(new LongTransactionData { Name = RootLongTransaction });
            s.Save();
            return s;
        }

        public static StoreData Load(string path)
        {
            if (!File.Exists(path))
                throw new Autodesk.Gis.Common.Exception("Data store '" + path + "' does not exist.");
            var doc = new XmlDocument();
            try { doc.Load(path); }
            catch (XmlException e) { throw new Autodesk.Gis.Common.Exception("'" + path + "' is not a data store: " + e.Message, e); }
            var root = doc.DocumentElement;
            if (root == null || root.Name != "FdoDataStore")
                throw new Autodesk.Gis.Common.Exception("'" + path + "' is not a data store.");
            var s = new StoreData { Path = path };
            var schemas = root.SelectSingleNode("FeatureSchemas") as XmlElement;
            if (schemas != null)
                foreach (var fs in SchemaXml.Read(schemas, SchemaElementState.Unchanged)) s.Schemas.Add(fs);
            var maps = root.SelectSingleNode("SchemaMappings") as XmlElement;
            if (maps != null) s.Mappings = MappingXml.Read(maps);
            foreach (XmlElement e in root.SelectNodes("SpatialContexts/SpatialContext"))
                s.SpatialContexts.Add(new SpatialContextData
                {
                    Name = e.GetAttribute("name"), Description = e.GetAttribute("desc"),
                    CoordinateSystem = e.GetAttribute("cs"), CoordinateSystemWkt = e.GetAttribute("wkt"),
                    XYTolerance = double.Parse(e.GetAttribute("xyTolerance"), C), ZTolerance = double.Parse(e.GetAttribute("zTolerance"), C),
                    Extent = e.HasAttribute("extent") ? Convert.FromBase64String(e.GetAttribute("extent")) : null,
                });
            foreach (XmlElement e in root.SelectNodes("LongTransactions/LongTransaction"))
                s.LongTransactions.Add(new LongTransactionData { Name = e.GetAttribute("name"), Parent = e.GetAttribute("parent") });
            foreach (XmlElement e in root.SelectNodes("Rows"))
            {
                var list = new List<FeatureRow>();
                s.Rows[e.GetAttribute("class")] = list;
                foreach (XmlElement re in e.SelectNodes("Row"))
                {
                    var row = new FeatureRow { LongTransaction = re.GetAttribute("lt") };
                    foreach (XmlElement ve in re.SelectNodes("V"))
                        row.Values[ve.GetAttribute("name")] = ParseValue(ve.GetAttribute("type"), ve.InnerText);
                    list.Add(row);
                }
            }
            return s;
        }

        /// <summary>Writes the store elsewhere than the XML file (the SHP provider's shapefiles); null for the XML file.</summary>
        public Action<StoreData> Saver;

        /// <summary>Class lookups that find no "Schema:Class" fall back to the class name (a shapefile folder has one schema).</summary>
        public bool IgnoreSchemaNames;

        public void Save()
        {
            if (Saver != null) { Saver(this); return; }
            var doc = new XmlDocument();
            var root = doc.CreateElement("FdoDataStore");
            doc.AppendChild(root);
            root.AppendChild(SchemaXml.Write(doc, Schemas));
            root.AppendChild(MappingXml.Write(doc, Mappings));
            var scs = root.AppendChild(doc.CreateElement("SpatialContexts"));
            foreach (var sc in SpatialContexts)
            {
                var e = (XmlElement)scs.AppendChild(doc.CreateElement("SpatialContext"));
                e.SetAttribute("name", sc.Name);
                e.SetAttribute("desc", sc.Description ?? "");
                e.SetAttribute("cs", sc.CoordinateSystem ?? "");
                e.SetAttribute("wkt", sc.CoordinateSystemWkt ?? "");
                e.SetAttribute("xyTolerance", sc.XYTolerance.ToString("R", C));
                e.SetAttribute("zTolerance", sc.ZTolerance.ToString("R", C));
                if (sc.Extent != null) e.SetAttribute("extent", Convert.ToBase64String(sc.Extent));
            }
            var lts = root.AppendChild(doc.CreateElement("LongTransactions"));
            foreach (var lt in LongTransactions)
            {
                var e = (XmlElement)lts.AppendChild(doc.CreateElement("LongTransaction"));
                e.SetAttribute("name", lt.Name);
                e.SetAttribute("parent", lt.Parent ?? "");
            }
            foreach (var pair in Rows)
            {
                var re = (XmlElement)root.AppendChild(doc.CreateElement("Rows"));
                re.SetAttribute("class", pair.Key);
                foreach (var row in pair.Value)
                {
                    var rowe = (XmlElement)re.AppendChild(doc.CreateElement("Row"));
                    if (!string.IsNullOrEmpty(row.LongTransaction)) rowe.SetAttribute("lt", row.LongTransaction);
                    foreach (var v in row.Values)
                    {
                        if (v.Value == null) continue;
                        var ve = (XmlElement)rowe.AppendChild(doc.CreateElement("V"));
                        ve.SetAttribute("name", v.Key);
                        ve.SetAttribute("type", v.Value.GetType().Name);
                        ve.InnerText = FormatValue(v.Value);
                    }
                }
            }
            doc.Save(Path);
        }

        private static string FormatValue(object v)
        {
            if (v is byte[]) return Convert.ToBase64String((byte[])v);
            if (v is DateTime) return ((DateTime)v).ToString("o", C);
            if (v is double) return ((double)v).ToString("R", C);
            if (v is float) return ((float)v).ToString("R", C);
            return Convert.ToString(v, C);
        }

        private static object ParseValue(string type, string text)
        {
            switch (type)
            {
                case "Byte[]": return Convert.FromBase64String(text);
                case "DateTime": return DateTime.Parse(text, C, DateTimeStyles.RoundtripKind);
                case "Boolean": return bool.Parse(text);
                case "Byte": return byte.Parse(text, C);
                case "Int16": return short.Parse(text, C);
                case "Int32": return int.Parse(text, C);
                case "Int64": return long.Parse(text, C);
                case "Single": return float.Parse(text, C);
                case "Double": return double.Parse(text, C);
                case "Decimal": return decimal.Parse(text, C);
                default: return text;
            }
        }

        public ClassDefinition FindClass(string name)
        {
            string schemaName = null, className = name;
            int colon = name.IndexOf(':');
            if (colon >= 0) { schemaName = name.Substring(0, colon); className = name.Substring(colon + 1); }
            foreach (FeatureSchema s in Schemas)
            {
                if (schemaName != null && s.Name != schemaName) continue;
                var c = s.Classes.FindItem(className);
                if (c != null) return c;
            }
            return IgnoreSchemaNames && schemaName != null ? FindClass(className) : null;
        }

        public static string Key(ClassDefinition c) { return ((FeatureSchema)c.Parent).Name + ":" + c.Name; }

        public List<FeatureRow> RowsOf(ClassDefinition c)
        {
            List<FeatureRow> list;
            if (!Rows.TryGetValue(Key(c), out list)) Rows[Key(c)] = list = new List<FeatureRow>();
            return list;
        }

        /// <summary>The long transaction and its ancestors, whose rows a reader in it sees.</summary>
        public HashSet<string> VisibleLongTransactions(string active)
        {
            var set = new HashSet<string> { "", RootLongTransaction };
            while (!string.IsNullOrEmpty(active) && set.Add(active))
            {
                var lt = LongTransactions.Find(l => l.Name == active);
                active = lt == null ? null : lt.Parent;
            }
            return set;
        }
    }
}
