// Stand-in for the data-access library's bulk copy (Autodesk.Gis.Fdo.Utilities.BulkCopy): copies features between two connections by schema/class/property mapping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Fdo.Utilities.BulkCopy
{
    [Flags]
    public enum BulkCopyOptions
    {
        None = 0,
        IgnoreInsertErrors = 1,
        IgnoreUnmatchedData = 2,
        IgnoreCoordinateSystem = 4,
    }

    public class MappingCollection<T> : IEnumerable<T>, IEnumerable
    {
        private readonly List<T> _items = new List<T>();
        public int Count { get { return _items.Count; } }
        public T this[int index] { get { return _items[index]; } }
        public int Add(T item) { _items.Add(item); return _items.Count - 1; }
        public void Clear() { _items.Clear(); }
        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class MappingProperty
    {
        public string SourcePropertyName { get; set; }
        /// <summary>Null or empty: the source name.</summary>
        public string TargetPropertyName { get; set; }
    }

    public class MappingPropertyCollection : MappingCollection<MappingProperty> { }

    public class MappingClass
    {
        public MappingClass() { MappingProperties = new MappingPropertyCollection(); }
        public string SourceClassName { get; set; }
        public string TargetClassName { get; set; }
        /// <summary>Empty: every source property under its own name.</summary>
        public MappingPropertyCollection MappingProperties { get; private set; }
    }

    public class MappingClassCollection : MappingCollection<MappingClass> { }

    public class MappingSchema
    {
        public MappingSchema() { MappingClasses = new MappingClassCollection(); }
        public string SourceSchemaName { get; set; }
        public string TargetSchemaName { get; set; }
        public MappingClassCollection MappingClasses { get; private set; }
    }

    public class MappingSchemaCollection : MappingCollection<MappingSchema> { }

    public class BulkCopy
    {
        private static readonly CultureInfo C = CultureInfo.InvariantCulture;

        public BulkCopy()
        {
            MappingSchemas = new MappingSchemaCollection();
            TransactionSize = 100;
        }

        public IConnection SourceConnection { get; set; }
        public IConnection TargetConnection { get; set; }
        public MappingSchemaCollection MappingSchemas { get; private set; }
        /// <summary>BulkCopyOptions as int.</summary>
        public int Options { get; set; }
        /// <summary>Rows written to the target store per save.</summary>
        public int TransactionSize { get; set; }
        /// <summary>File the skipped rows and values are reported to (appended); none when empty.</summary>
        public string LogFile { get; set; }

        private bool Has(BulkCopyOptions o) { return ((BulkCopyOptions)Options & o) != 0; }

        /// <summary>Creates missing target schemas, classes and properties from the source ones, then copies the rows; returns the number of rows copied.</summary>
        public int Execute()
        {
            var src = SourceConnection as Connection;
            var dst = TargetConnection as Connection;
            if (src == null || dst == null) throw new Autodesk.Gis.Common.Exception("Set the source and target connections before copying.");
            src.RequireOpen();
            dst.RequireWritable();
            var srcStore = src.LoadStore();
            CheckCoordinateSystems(srcStore, dst.LoadStore());

            var plans = new List<KeyValuePair<ClassDefinition, KeyValuePair<string, List<string[]>>>>();
            foreach (MappingSchema ms in MappingSchemas)
            {
                var srcSchema = srcStore.Schemas.FindItem(ms.SourceSchemaName ?? "");
                if (srcSchema == null) throw new Autodesk.Gis.Common.Exception("Source schema '" + ms.SourceSchemaName + "' does not exist.");
                string targetSchemaName = string.IsNullOrEmpty(ms.TargetSchemaName) ? srcSchema.Name : ms.TargetSchemaName;
                var dstStore = dst.LoadStore();
                var dstSchema = dstStore.Schemas.FindItem(targetSchemaName) ?? new FeatureSchema(targetSchemaName, srcSchema.Description);
                foreach (MappingClass mc in ms.MappingClasses)
                {
                    var srcClass = srcSchema.Classes.FindItem(mc.SourceClassName ?? "");
                    if (srcClass == null) throw new Autodesk.Gis.Common.Exception("Source class '" + mc.SourceClassName + "' does not exist.");
                    string targetClassName = string.IsNullOrEmpty(mc.TargetClassName) ? srcClass.Name : mc.TargetClassName;
                    var pairs = new List<string[]>();
                    if (mc.MappingProperties.Count == 0)
                        foreach (var p in srcClass.AllProperties) pairs.Add(new[] { p.Name, p.Name });
                    foreach (MappingProperty mp in mc.MappingProperties)
                        if (!string.IsNullOrEmpty(mp.SourcePropertyName))
                            pairs.Add(new[] { mp.SourcePropertyName, string.IsNullOrEmpty(mp.TargetPropertyName) ? mp.SourcePropertyName : mp.TargetPropertyName });
                    EnsureClass(dstSchema, srcClass, targetClassName, pairs);
                    plans.Add(new KeyValuePair<ClassDefinition, KeyValuePair<string, List<string[]>>>(srcClass,
                        new KeyValuePair<string, List<string[]>>(targetSchemaName + ":" + targetClassName, pairs)));
                }
                if (dstSchema.ElementState != SchemaElementState.Unchanged)
                {
                    var apply = (IApplySchema)dst.CreateCommand(CommandType.ApplySchema);
                    apply.FeatureSchema = dstSchema;
                    apply.Execute();
                }
            }

            int copied = 0;
            var target = dst.LoadStore();
            foreach (var plan in plans) copied += CopyRows(src, srcStore, plan.Key, dst, target, plan.Value.Key, plan.Value.Value);
            return copied;
        }

        private void CheckCoordinateSystems(StoreData src, StoreData dst)
        {
            if (Has(BulkCopyOptions.IgnoreCoordinateSystem) || src.SpatialContexts.Count == 0 || dst.SpatialContexts.Count == 0) return;
            string a = src.SpatialContexts[0].CoordinateSystem, b = dst.SpatialContexts[0].CoordinateSystem;
            if (!string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b) && a != b)
                throw new Autodesk.Gis.Common.Exception("Source coordinate system '" + a + "' differs from target coordinate system '" + b + "'.");
        }

        /// <summary>Makes the target class (a copy of the source class kind) and the mapped properties it lacks.</summary>
        private void EnsureClass(FeatureSchema schema, ClassDefinition srcClass, string name, List<string[]> pairs)
        {
            var cls = schema.Classes.FindItem(name);
            bool created = cls == null;
            if (created)
            {
                cls = srcClass is FeatureClass ? (ClassDefinition)new FeatureClass(name, srcClass.Description) : new Class(name, srcClass.Description);
                schema.Classes.Add(cls);
            }
            foreach (var pair in pairs)
            {
                var sp = Find(srcClass, pair[0]);
                if (sp == null) throw new Autodesk.Gis.Common.Exception("Source property '" + srcClass.Name + "." + pair[0] + "' does not exist.");
                if (Find(cls, pair[1]) != null) continue;
                var tp = CopyProperty(sp, pair[1]);
                if (tp == null)
                {
                    if (!Has(BulkCopyOptions.IgnoreUnmatchedData))
                        throw new Autodesk.Gis.Common.Exception("Property '" + srcClass.Name + "." + sp.Name + "' cannot be copied (not a data or geometry property).");
                    continue;
                }
                cls.Properties.Add(tp);
                if (created && tp is DataPropertyDefinition && srcClass.IdentityProperties.Contains(sp.Name))
                    cls.IdentityProperties.Add((DataPropertyDefinition)tp);
                if (created && cls is FeatureClass && tp is GeometricPropertyDefinition && ((FeatureClass)srcClass).GeometryProperty == sp)
                    ((FeatureClass)cls).GeometryProperty = (GeometricPropertyDefinition)tp;
            }
        }

        private static PropertyDefinition Find(ClassDefinition c, string name)
        {
            foreach (var p in c.AllProperties)
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.ElementState != SchemaElementState.Deleted) return p;
            return null;
        }

        private static PropertyDefinition CopyProperty(PropertyDefinition p, string name)
        {
            var d = p as DataPropertyDefinition;
            if (d != null)
                return new DataPropertyDefinition(name, d.Description)
                {
                    DataType = d.DataType, Length = d.Length, Precision = d.Precision, Scale = d.Scale, Nullable = d.Nullable,
                    ReadOnly = d.ReadOnly, IsAutoGenerated = d.IsAutoGenerated, DefaultValue = d.DefaultValue, ValueConstraint = d.ValueConstraint,
                };
            var g = p as GeometricPropertyDefinition;
            if (g != null)
                return new GeometricPropertyDefinition(name, g.Description)
                {
                    GeometryTypes = g.GeometryTypes, HasElevation = g.HasElevation, HasMeasure = g.HasMeasure,
                    ReadOnly = g.ReadOnly, SpatialContextAssociation = g.SpatialContextAssociation,
                };
            return null;
        }

        private int CopyRows(Connection src, StoreData srcStore, ClassDefinition srcClass, Connection dst, StoreData store, string targetClass, List<string[]> pairs)
        {
            var visible = srcStore.VisibleLongTransactions(src.ActiveLongTransaction);
            var cls = store.FindClass(targetClass);
            var rows = store.RowsOf(cls);
            // Source property name and target property of each pair copied (auto-generated targets are left to MakeRow).
            var targets = new List<KeyValuePair<string, PropertyDefinition>>();
            foreach (var pair in pairs)
            {
                var tp = Find(cls, pair[1]);
                if (tp == null && Find(srcClass, pair[0]) is GeometricPropertyDefinition && cls is FeatureClass) tp = ((FeatureClass)cls).GeometryProperty;
                var td = tp as DataPropertyDefinition;
                if (tp != null && (td == null || !td.IsAutoGenerated)) targets.Add(new KeyValuePair<string, PropertyDefinition>(pair[0], tp));
            }
            int copied = 0, pending = 0;
            foreach (var r in srcStore.RowsOf(srcClass))
            {
                if (!visible.Contains(r.LongTransaction ?? "")) continue;
                try
                {
                    var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (var t in targets)
                    {
                        object v;
                        var tp = t.Value;
                        if (!r.Values.TryGetValue(t.Key, out v) || v == null) continue;
                        try { values[tp.Name] = FeatureCommandBase.ToStored(cls, tp.Name, v); }
                        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is Autodesk.Gis.Common.Exception)
                        {
                            if (!Has(BulkCopyOptions.IgnoreUnmatchedData))
                                throw new Autodesk.Gis.Common.Exception("Value of '" + srcClass.Name + "." + t.Key + "' does not fit '" + targetClass + "." + tp.Name + "': " + e.Message, e);
                            Log("Skipped value of " + srcClass.Name + "." + t.Key + ": " + e.Message);
                        }
                    }
                    rows.Add(InsertCommand.MakeRow(cls, rows, values, dst.ActiveLongTransaction));
                    copied++;
                    if (++pending >= Math.Max(1, TransactionSize)) { store.Save(); pending = 0; }
                }
                catch (Autodesk.Gis.Common.Exception e)
                {
                    if (!Has(BulkCopyOptions.IgnoreInsertErrors)) { if (pending > 0) store.Save(); throw; }
                    Log("Row of " + srcClass.Name + " not copied to " + targetClass + ": " + e.Message);
                }
            }
            if (pending > 0) store.Save();
            return copied;
        }

        private void Log(string message)
        {
            if (!string.IsNullOrEmpty(LogFile)) File.AppendAllText(LogFile, message + Environment.NewLine);
        }

        public void WriteXml(string path)
        {
            var doc = new XmlDocument();
            var root = (XmlElement)doc.AppendChild(doc.CreateElement("BulkCopy"));
            root.SetAttribute("options", Options.ToString(C));
            root.SetAttribute("transactionSize", TransactionSize.ToString(C));
            foreach (MappingSchema s in MappingSchemas)
            {
                var se = Add(root, "MappingSchema", s.SourceSchemaName, s.TargetSchemaName);
                foreach (MappingClass c in s.MappingClasses)
                {
                    var ce = Add(se, "MappingClass", c.SourceClassName, c.TargetClassName);
                    foreach (MappingProperty p in c.MappingProperties) Add(ce, "MappingProperty", p.SourcePropertyName, p.TargetPropertyName);
                }
            }
            doc.Save(path);
        }

        private static XmlElement Add(XmlElement parent, string tag, string source, string target)
        {
            var e = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(tag));
            if (source != null) e.SetAttribute("source", source);
            if (target != null) e.SetAttribute("target", target);
            return e;
        }

        private static string Attr(XmlElement e, string name) { return e.HasAttribute(name) ? e.GetAttribute(name) : null; }

        /// <summary>Replaces the mapping and options with those of a file written by WriteXml.</summary>
        public void ReadXml(string path)
        {
            var doc = new XmlDocument();
            try { doc.Load(path); }
            catch (XmlException e) { throw new Autodesk.Gis.Common.Exception("'" + path + "' is not a bulk copy file: " + e.Message, e); }
            var root = doc.DocumentElement;
            if (root == null || root.Name != "BulkCopy") throw new Autodesk.Gis.Common.Exception("'" + path + "' is not a bulk copy file.");
            MappingSchemas.Clear();
            Options = int.Parse(root.GetAttribute("options"), C);
            TransactionSize = int.Parse(root.GetAttribute("transactionSize"), C);
            foreach (XmlElement se in root.SelectNodes("MappingSchema"))
            {
                var s = new MappingSchema { SourceSchemaName = Attr(se, "source"), TargetSchemaName = Attr(se, "target") };
                foreach (XmlElement ce in se.SelectNodes("MappingClass"))
                {
                    var c = new MappingClass { SourceClassName = Attr(ce, "source"), TargetClassName = Attr(ce, "target") };
                    foreach (XmlElement pe in ce.SelectNodes("MappingProperty"))
                        c.MappingProperties.Add(new MappingProperty { SourcePropertyName = Attr(pe, "source"), TargetPropertyName = Attr(pe, "target") });
                    s.MappingClasses.Add(c);
                }
                MappingSchemas.Add(s);
            }
        }
    }
}
