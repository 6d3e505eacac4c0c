// Stands in for the native geospatial workspace (GWS): feature sources opened over data-access connections, their classes and features, layer sources drawn in the host drawing, and the events sent to registered handlers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

public enum _EGwsLSAttributes { kEGwsLSExtent = 1, kEGwsLSStyle = 2, kEGwsLSName = 4, kEGwsLSFilter = 8 }
public enum _EGwsFSAttributes { kEGwsFSName = 1, kEGwsFSConnection = 2 }
public enum _EGwsSaveMode { kEGwsSaveAll = 0, kEGwsSavePartial = 1 }

/// <summary>The workspace; its managed part is a <see cref="Gws.Workspace"/>.</summary>
public unsafe struct IGWS
{
    public GisIDisposable m_base;
    /// <summary>The active drawing's workspace, as the host hands it out.</summary>
    public static IGWS* Current;
}
public unsafe struct IGWSFeatureSource { public GisIDisposable m_base; }
public unsafe struct IGWSFeatureSourceCollection { public GisIDisposable m_base; }
public unsafe struct IGWSFeatureSourceSession { public GisIDisposable m_base; }
public unsafe struct IGWSLayerSourceSession { public GisIDisposable m_base; }
public unsafe struct IGWSSession { public GisIDisposable m_base; }
public unsafe struct IGWSLayerSource { public GisIDisposable m_base; }
public unsafe struct IGWSLayerSourceCollection { public GisIDisposable m_base; }
/// <summary>A feature; its managed part is a <see cref="Gws.Feature"/>.</summary>
public unsafe struct IGWSFeature { public GisIDisposable m_base; }
public unsafe struct IGWSMutableFeature { public GisIDisposable m_base; }
/// <summary>A query over one class; its managed part is a <see cref="Gws.Query"/>.</summary>
public unsafe struct IGWSQuery { public GisIDisposable m_base; }
public unsafe struct IGWSQueryDefinition { public GisIDisposable m_base; }
public unsafe struct IGWSFeatureQueryDefinition { public GisIDisposable m_base; }
/// <summary>Iterates a query's result; its managed part is a <see cref="Gws.FeatureIterator"/>.</summary>
public unsafe struct IGWSFeatureIterator { public GisIDisposable m_base; }
public unsafe struct IGWSExtendedFeatureDescription { public GisIDisposable m_base; }
public unsafe struct IGWSQualifiedNames { public GisIDisposable m_base; }
/// <summary>A qualified class name "source:schema:class"; its managed part is the text.</summary>
public unsafe struct GWSQualifiedName { public GisIDisposable m_base; }
public unsafe struct AbstractGWSEvents { public IntPtr m_vtbl; }

/// <summary>
/// The data grid's event handler object. As the module's code reads it: pointer-sized GCHandle roots of the form
/// in the second (begin save), third (item modified) and fourth (workspace events) slots; the handler table follows.
/// </summary>
public unsafe struct DGEventHandler
{
    public IntPtr m_vtbl;
    public IntPtr m_beginSaveRoot;
    public IntPtr m_itemModifiedRoot;
    public IntPtr m_gwsRoot;
    /// <summary>GCHandle of the <see cref="Gws.EventTable"/> whose entries the workspace calls.</summary>
    public IntPtr m_table;

    public static DGEventHandler* Create(Gws.EventTable table)
    {
        var p = (DGEventHandler*)Marshal.AllocHGlobal(sizeof(DGEventHandler));
        *p = default(DGEventHandler);
        p->m_table = GCHandle.ToIntPtr(GCHandle.Alloc(table));
        return p;
    }

    public static void Destroy(DGEventHandler* p)
    {
        GCHandle.FromIntPtr(p->m_table).Free();
        Marshal.FreeHGlobal((IntPtr)p);
    }

    public static Gws.EventTable Table(DGEventHandler* p) { return (Gws.EventTable)GCHandle.FromIntPtr(p->m_table).Target; }
}

namespace Gws
{
    /// <summary>The handler's entry points (its vtable): each is called with the handler and the event's data.</summary>
    public unsafe sealed class EventTable
    {
        public delegate*<DGEventHandler*, IGWS*, char*, void> Connected;
        public delegate*<DGEventHandler*, IGWS*, char*, bool, void> Disconnecting;
        public delegate*<DGEventHandler*, IGWS*, char*, void> Disconnected;
        public delegate*<DGEventHandler*, IGWS*, char*, void> LayerStorageDeleting;
        public delegate*<DGEventHandler*, IGWS*, char*, void> LayerSourceRemoving;
        public delegate*<DGEventHandler*, IGWS*, char*, _EGwsLSAttributes, void> LayerSourceModifying;
        public delegate*<DGEventHandler*, IGWS*, char*, _EGwsLSAttributes, void> LayerSourceModified;
        public delegate*<DGEventHandler*, IGWSFeature*, void> FeatureInserted;
        public delegate*<DGEventHandler*, IGWSFeature*, void> FeatureUpdated;
        public delegate*<DGEventHandler*, IGWSFeature*, void> FeatureDeleting;
        public delegate*<DGEventHandler*, IGWS*, void> GwsClosing;
        public delegate*<DGEventHandler*, AcDbObject*, uint, void> ItemModified;
        public delegate*<DGEventHandler*, AcDbDatabase*, char*, void> BeginSave;
    }

    public sealed class PropertyInfo
    {
        public string Name;
        public FdoDataType DataType;
        public bool IsGeometry;
        public bool IsIdentity;
        public bool ReadOnly;
    }

    public sealed class ClassInfo
    {
        public string SchemaName;
        public string Name;
        /// <summary>A feature class has geometry and is shown as a layer; others are tables.</summary>
        public bool IsFeatureClass;
        public readonly List<PropertyInfo> Properties = new List<PropertyInfo>();
        public PropertyInfo Find(string name) { return Properties.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public PropertyInfo Identity { get { return Properties.Find(p => p.IsIdentity); } }
        public PropertyInfo Geometry { get { return Properties.Find(p => p.IsGeometry); } }
    }

    /// <summary>What the workspace needs of a data store reached through a data-access connection.</summary>
    public interface IFeatureStore : IDisposable
    {
        List<ClassInfo> DescribeClasses();
        List<Dictionary<string, object>> Select(ClassInfo cls);
        void Update(ClassInfo cls, object id, string property, object value);
        object Insert(ClassInfo cls, Dictionary<string, object> values);
    }

    public sealed class Feature
    {
        public FeatureSource Source;
        public ClassInfo Class;
        public Dictionary<string, object> Values;
        public ObjectId EntityId;
        public object Id { get { var idp = Class.Identity; return idp == null ? null : Values[idp.Name]; } }
        public object this[string name] { get { object v; Values.TryGetValue(name, out v); return v; } }
    }

    public sealed class FeatureSource
    {
        public string Name;
        public IFeatureStore Store;
        public List<ClassInfo> Classes;
        public readonly Dictionary<ClassInfo, List<Feature>> Features = new Dictionary<ClassInfo, List<Feature>>();
        public ClassInfo FindClass(string schema, string name)
        {
            return Classes.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase) && (schema == null || c.SchemaName == schema));
        }
    }

    /// <summary>A query: one class of one source, with an optional filter.</summary>
    public sealed class Query
    {
        public FeatureSource Source;
        public ClassInfo Class;
        public FdoFilter.Condition Filter;
    }

    public sealed class FeatureIterator
    {
        readonly List<Feature> m_features;
        int m_index = -1;
        public FeatureIterator(List<Feature> features) { m_features = features; }
        public bool MoveNext() { return ++m_index < m_features.Count; }
        public Feature Current { get { return m_features[m_index]; } }
    }

    /// <summary>A join: an extension of a feature source named Alias, relating the listed qualified properties ("FS:Class.Property").</summary>
    public sealed class Join
    {
        public string FeatureSource;
        public string Alias;
        public readonly List<string> Properties = new List<string>();
        public Join Clone()
        {
            var j = new Join { FeatureSource = FeatureSource, Alias = Alias };
            j.Properties.AddRange(Properties);
            return j;
        }
    }

    public sealed unsafe class Workspace
    {
        /// <summary>The joins defined on the workspace's feature sources.</summary>
        public readonly List<Join> Joins = new List<Join>();

        /// <summary>Opens a data store from provider and connection text; set by whoever provides the data-access layer.</summary>
        public static Func<string, string, IFeatureStore> OpenStore = FdoFeatureStore.Open;

        public readonly List<FeatureSource> FeatureSources = new List<FeatureSource>();
        readonly List<IntPtr> m_handlers = new List<IntPtr>();
        readonly Database m_db;
        IGWS* m_self;

        Workspace(Database db) { m_db = db; }

        public static IGWS* Create(Database db)
        {
            var ws = new Workspace(db);
            ws.m_self = GisObjectHelper.Create<IGWS>(ws);
            return ws.m_self;
        }

        public static Workspace From(IGWS* p) { return (Workspace)GisObjectHelper.Target(&p->m_base); }
        public static Feature From(IGWSFeature* p) { return (Feature)GisObjectHelper.Target(&p->m_base); }
        public static FeatureIterator From(IGWSFeatureIterator* p) { return (FeatureIterator)GisObjectHelper.Target(&p->m_base); }
        public static FeatureSource From(IGWSFeatureSource* p) { return (FeatureSource)GisObjectHelper.Target(&p->m_base); }

        public FeatureSource Find(string name) { return FeatureSources.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)); }

        public void AddHandler(DGEventHandler* h) { m_handlers.Add((IntPtr)h); }
        public void RemoveHandler(DGEventHandler* h) { m_handlers.Remove((IntPtr)h); }

        void Raise(Action<IntPtr, EventTable> call)
        {
            foreach (IntPtr h in m_handlers.ToArray())
                call(h, DGEventHandler.Table((DGEventHandler*)h));
        }

        static void WithName(string name, Action<IntPtr> use)
        {
            IntPtr s = Marshal.StringToHGlobalUni(name);
            try { use(s); } finally { Marshal.FreeHGlobal(s); }
        }

        void RaiseFeature(Feature f, Func<EventTable, IntPtr> pick)
        {
            var pf = GisObjectHelper.Create<IGWSFeature>(f);
            try
            {
                Raise((h, t) => { var fn = (delegate*<DGEventHandler*, IGWSFeature*, void>)pick(t); if (fn != null) fn((DGEventHandler*)h, pf); });
            }
            finally { GisObjectHelper.Release(&pf->m_base); }
        }

        /// <summary>Opens a feature source: its store, classes and features; draws the features of its feature classes.</summary>
        public FeatureSource Connect(string name, string provider, string connection)
        {
            if (Find(name) != null)
                throw new InvalidOperationException("Feature source " + name + " is already connected.");
            var fs = new FeatureSource { Name = name };
            fs.Store = OpenStore(provider, connection);
            fs.Classes = fs.Store.DescribeClasses();
            foreach (ClassInfo cls in fs.Classes)
            {
                var list = new List<Feature>();
                foreach (var values in fs.Store.Select(cls))
                    list.Add(Draw(new Feature { Source = fs, Class = cls, Values = values }));
                fs.Features[cls] = list;
            }
            FeatureSources.Add(fs);
            WithName(name, s => Raise((h, t) => { if (t.Connected != null) t.Connected((DGEventHandler*)h, m_self, (char*)s); }));
            return fs;
        }

        public void Disconnect(string name)
        {
            FeatureSource fs = Find(name);
            if (fs == null)
                return;
            WithName(name, s => Raise((h, t) => { if (t.Disconnecting != null) t.Disconnecting((DGEventHandler*)h, m_self, (char*)s, false); }));
            foreach (var list in fs.Features.Values)
                foreach (Feature f in list)
                    if (!f.EntityId.IsNull) m_db.Erase(f.EntityId);
            FeatureSources.Remove(fs);
            fs.Store.Dispose();
            WithName(name, s => Raise((h, t) => { if (t.Disconnected != null) t.Disconnected((DGEventHandler*)h, m_self, (char*)s); }));
        }

        /// <summary>Removes the layer of a feature class (named after the class): its drawn features go.</summary>
        public void RemoveLayerSource(string layerName)
        {
            WithName(layerName, s => Raise((h, t) => { if (t.LayerSourceRemoving != null) t.LayerSourceRemoving((DGEventHandler*)h, m_self, (char*)s); }));
            foreach (FeatureSource fs in FeatureSources)
                foreach (var pair in fs.Features)
                    if (pair.Key.IsFeatureClass && string.Equals(pair.Key.Name, layerName, StringComparison.OrdinalIgnoreCase))
                        foreach (Feature f in pair.Value)
                            if (!f.EntityId.IsNull) { m_db.Erase(f.EntityId); f.EntityId = ObjectId.Null; }
        }

        public void ModifyLayerSource(string layerName, _EGwsLSAttributes what)
        {
            WithName(layerName, s => Raise((h, t) => { if (t.LayerSourceModifying != null) t.LayerSourceModifying((DGEventHandler*)h, m_self, (char*)s, what); }));
            WithName(layerName, s => Raise((h, t) => { if (t.LayerSourceModified != null) t.LayerSourceModified((DGEventHandler*)h, m_self, (char*)s, what); }));
        }

        public void Close()
        {
            Raise((h, t) => { if (t.GwsClosing != null) t.GwsClosing((DGEventHandler*)h, m_self); });
            foreach (FeatureSource fs in FeatureSources.ToArray())
                Disconnect(fs.Name);
        }

        /// <summary>Runs a query: the class's features that pass the filter, in store order.</summary>
        public List<Feature> Select(Query q)
        {
            var result = new List<Feature>();
            foreach (Feature f in q.Source.Features[q.Class])
                if (q.Filter == null || q.Filter.Matches(n => f[n]))
                    result.Add(f);
            return result;
        }

        /// <summary>Writes one property value: converted to the property's type, refused for identity, geometry or read-only properties.</summary>
        public void Update(Feature f, string property, object value)
        {
            PropertyInfo p = f.Class.Find(property);
            if (p == null)
                throw new ArgumentException("Property '" + property + "' is not in class " + f.Class.Name + ".");
            if (p.IsIdentity || p.IsGeometry || p.ReadOnly)
                throw new InvalidOperationException("Property '" + property + "' is read-only.");
            object converted = Convert(value, p.DataType);
            f.Source.Store.Update(f.Class, f.Id, p.Name, converted);
            f.Values[p.Name] = converted;
            RaiseFeature(f, t => (IntPtr)t.FeatureUpdated);
        }

        public Feature Insert(FeatureSource fs, ClassInfo cls, Dictionary<string, object> values)
        {
            var typed = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in values)
            {
                PropertyInfo p = cls.Find(pair.Key);
                typed[p.Name] = p.IsGeometry ? pair.Value : Convert(pair.Value, p.DataType);
            }
            object id = fs.Store.Insert(cls, typed);
            if (cls.Identity != null)
                typed[cls.Identity.Name] = id;
            var f = Draw(new Feature { Source = fs, Class = cls, Values = typed });
            fs.Features[cls].Add(f);
            RaiseFeature(f, t => (IntPtr)t.FeatureInserted);
            return f;
        }

        /// <summary>Tells the handlers a drawing object changed (as the drawing database's reactor does).</summary>
        public void NotifyItemModified(ObjectId id)
        {
            var o = (AcDbObject*)Marshal.AllocHGlobal(sizeof(AcDbObject));
            o->m_vtbl = IntPtr.Zero;
            o->m_id = id.OldIdPtr;
            try { Raise((h, t) => { if (t.ItemModified != null) t.ItemModified((DGEventHandler*)h, o, 0); }); }
            finally { Marshal.FreeHGlobal((IntPtr)o); }
        }

        /// <summary>Tells the handlers the drawing is about to be saved under a name.</summary>
        public void NotifyBeginSave(string intendedName)
        {
            var db = (AcDbDatabase*)Marshal.AllocHGlobal(sizeof(AcDbDatabase));
            db->m_handle = IntPtr.Zero;
            try { WithName(intendedName, s => Raise((h, t) => { if (t.BeginSave != null) t.BeginSave((DGEventHandler*)h, db, (char*)s); })); }
            finally { Marshal.FreeHGlobal((IntPtr)db); }
        }

        public Feature FindByEntity(ObjectId id)
        {
            foreach (FeatureSource fs in FeatureSources)
                foreach (var list in fs.Features.Values)
                    foreach (Feature f in list)
                        if (f.EntityId == id) return f;
            return null;
        }

        /// <summary>A feature of a feature class gets a drawn entity with its geometry's extents.</summary>
        Feature Draw(Feature f)
        {
            PropertyInfo g = f.Class.IsFeatureClass ? f.Class.Geometry : null;
            if (g != null)
            {
                var e = new Entity { GeometricExtents = Extents(f[g.Name]) };
                f.EntityId = m_db.Add(e);
            }
            return f;
        }

        /// <summary>Extents of a geometry value given as coordinate text "x y, x y, ..." (e.g. "POINT (1 2)" or "LINESTRING (0 0, 3 4)").</summary>
        public static Extents3d Extents(object geometry)
        {
            if (geometry is byte[])
            {
                var env = new Autodesk.Gis.Fdo.Geometries.Geometry((byte[])geometry).Envelope;
                return new Extents3d(new Point3d(env.MinX, env.MinY, 0), new Point3d(env.MaxX, env.MaxY, 0));
            }
            var nums = new List<double>();
            foreach (string tok in System.Text.RegularExpressions.Regex.Split(System.Convert.ToString(geometry) ?? "", @"[^0-9eE+\-.]+"))
            {
                double d;
                if (double.TryParse(tok, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) nums.Add(d);
            }
            if (nums.Count < 2)
                return new Extents3d(new Point3d(0, 0, 0), new Point3d(0, 0, 0));
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            for (int i = 0; i + 1 < nums.Count; i += 2)
            {
                minX = Math.Min(minX, nums[i]); maxX = Math.Max(maxX, nums[i]);
                minY = Math.Min(minY, nums[i + 1]); maxY = Math.Max(maxY, nums[i + 1]);
            }
            return new Extents3d(new Point3d(minX, minY, 0), new Point3d(maxX, maxY, 0));
        }

        public static object Convert(object value, FdoDataType type)
        {
            if (value == null || value is DBNull || (value is string && ((string)value).Length == 0 && type != FdoDataType.FdoDataType_String))
                return null;
            var ci = System.Globalization.CultureInfo.CurrentCulture;
            switch (type)
            {
                case FdoDataType.FdoDataType_Boolean: return System.Convert.ToBoolean(value, ci);
                case FdoDataType.FdoDataType_Byte: return System.Convert.ToByte(value, ci);
                case FdoDataType.FdoDataType_DateTime: return System.Convert.ToDateTime(value, ci);
                case FdoDataType.FdoDataType_Decimal: return System.Convert.ToDecimal(value, ci);
                case FdoDataType.FdoDataType_Double: return System.Convert.ToDouble(value, ci);
                case FdoDataType.FdoDataType_Int16: return System.Convert.ToInt16(value, ci);
                case FdoDataType.FdoDataType_Int32: return System.Convert.ToInt32(value, ci);
                case FdoDataType.FdoDataType_Int64: return System.Convert.ToInt64(value, ci);
                case FdoDataType.FdoDataType_Single: return System.Convert.ToSingle(value, ci);
                default: return System.Convert.ToString(value, ci);
            }
        }
    }
}
