// Stands in for the native map-definition objects (MdfModel::*) and the definition parser (MdfParser::SAX2Parser).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace MdfModel
{
    /// <summary>
    /// The state behind one native map-definition object: its kind (the element name it was read from),
    /// its string fields, its named sub-objects and, for a collection, its items. The native object is a
    /// block that holds a GCHandle to this.
    /// </summary>
    public unsafe class MdfNode
    {
        public string Kind;
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public readonly Dictionary<string, MdfNode> Subs = new Dictionary<string, MdfNode>();
        public readonly List<MdfNode> Items = new List<MdfNode>();
        readonly Dictionary<string, IntPtr> m_strings = new Dictionary<string, IntPtr>();
        IntPtr m_native;

        public MdfNode(string kind) { Kind = kind; }

        /// <summary>The native object of this node (made on first use).</summary>
        public void* Native
        {
            get
            {
                if (m_native == IntPtr.Zero)
                {
                    m_native = Marshal.AllocHGlobal(IntPtr.Size);
                    *(IntPtr*)m_native = GCHandle.ToIntPtr(GCHandle.Alloc(this));
                }
                return (void*)m_native;
            }
        }

        public static MdfNode Of(void* p)
        {
            return p == null ? null : (MdfNode)GCHandle.FromIntPtr(*(IntPtr*)p).Target;
        }

        public string Get(string name)
        {
            string v;
            return Values.TryGetValue(name, out v) ? v : "";
        }

        public void Set(string name, string value)
        {
            Values[name] = value ?? "";
            IntPtr old;
            if (m_strings.TryGetValue(name, out old))
            {
                m_strings.Remove(name);
                Marshal.FreeHGlobal(old);
            }
        }

        /// <summary>The field as a native string (valid until the field changes).</summary>
        public MdfString* GetNative(string name)
        {
            IntPtr p;
            if (!m_strings.TryGetValue(name, out p))
            {
                p = Marshal.StringToHGlobalUni(Get(name));
                m_strings[name] = p;
            }
            return (MdfString*)p;
        }

        /// <summary>The named sub-object or collection, made empty when absent.</summary>
        public MdfNode Sub(string name)
        {
            MdfNode n;
            if (!Subs.TryGetValue(name, out n))
            {
                n = new MdfNode(name);
                Subs[name] = n;
            }
            return n;
        }

        public MdfNode Find(string name)
        {
            MdfNode n;
            return Subs.TryGetValue(name, out n) ? n : null;
        }

        /// <summary>Releases the native block; the node is not reachable through it afterwards.</summary>
        public void Destroy()
        {
            if (m_native == IntPtr.Zero)
                return;
            GCHandle.FromIntPtr(*(IntPtr*)m_native).Free();
            Marshal.FreeHGlobal(m_native);
            m_native = IntPtr.Zero;
            foreach (IntPtr p in m_strings.Values)
                Marshal.FreeHGlobal(p);
            m_strings.Clear();
        }
    }

    /// <summary>A native string: null-terminated UTF-16 characters.</summary>
    public unsafe struct MdfString { public char c0; }

    public unsafe struct MapDefinition { public IntPtr m_handle; }
    public unsafe struct LayerDefinition { public IntPtr m_handle; }
    public unsafe struct VectorLayerDefinition { public IntPtr m_handle; }
    public unsafe struct DrawingLayerDefinition { public IntPtr m_handle; }
    public unsafe struct GridLayerDefinition { public IntPtr m_handle; }
    public unsafe struct VectorScaleRange { public IntPtr m_handle; }
    public unsafe struct FeatureTypeStyle { public IntPtr m_handle; }
    public unsafe struct Rule { public IntPtr m_handle; }
    public unsafe struct Symbol { public IntPtr m_handle; }
    public unsafe struct FontSymbol { public IntPtr m_handle; }
    public unsafe struct GridColorStyle { public IntPtr m_handle; }
    public unsafe struct GridSurfaceStyle { public IntPtr m_handle; }
    public unsafe struct GridColorRule { public IntPtr m_handle; }
    public unsafe struct GridColor { public IntPtr m_handle; }
    public unsafe struct GridColorBand { public IntPtr m_handle; }
    public unsafe struct GridColorBands { public IntPtr m_handle; }
    public unsafe struct GridColorExplicit { public IntPtr m_handle; }
    public unsafe struct ChannelBand { public IntPtr m_handle; }
    /// <summary>Any native collection of map-definition objects; its items are the node's Items.</summary>
    public unsafe struct MdfCollection { public IntPtr m_handle; }
}

namespace MdfParser
{
    using MdfModel;

    /// <summary>
    /// The native definition parser: reads the definition XML into MdfModel objects. An element with
    /// child elements becomes an object (the element name is its kind), a text element a string field.
    /// Repeated elements (scale ranges, type styles, rules, property mappings, line symbolizations) are
    /// gathered into the collection their owner keeps for them.
    /// </summary>
    public unsafe struct SAX2Parser
    {
        public IntPtr m_handle;

        sealed class State
        {
            public bool Succeeded;
            public MdfNode Map, Vector, Drawing, Grid;
        }

        static State Of(SAX2Parser* p) { return (State)GCHandle.FromIntPtr(p->m_handle).Target; }

        public static SAX2Parser* Create()
        {
            var p = (SAX2Parser*)Marshal.AllocHGlobal(sizeof(SAX2Parser));
            p->m_handle = GCHandle.ToIntPtr(GCHandle.Alloc(new State()));
            return p;
        }

        public static void Initialize(SAX2Parser* p) { p->m_handle = GCHandle.ToIntPtr(GCHandle.Alloc(new State())); }
        public static void Flush(SAX2Parser* p) { Initialize(p); }
        public static bool GetSucceeded(SAX2Parser* p) { return Of(p).Succeeded; }
        public static MapDefinition* GetMap(SAX2Parser* p) { var n = Of(p).Map; return n == null ? null : (MapDefinition*)n.Native; }
        public static VectorLayerDefinition* GetVectorLayer(SAX2Parser* p) { var n = Of(p).Vector; return n == null ? null : (VectorLayerDefinition*)n.Native; }
        public static DrawingLayerDefinition* GetDrawingLayer(SAX2Parser* p) { var n = Of(p).Drawing; return n == null ? null : (DrawingLayerDefinition*)n.Native; }
        public static GridLayerDefinition* GetGridLayer(SAX2Parser* p) { var n = Of(p).Grid; return n == null ? null : (GridLayerDefinition*)n.Native; }

        /// <summary>Parses <paramref name="length"/> bytes of UTF-8 (a trailing null byte is ignored).</summary>
        public static void ParseString(SAX2Parser* p, sbyte* buffer, int length)
        {
            State s = Of(p);
            while (length > 0 && buffer[length - 1] == 0)
                length--;
            string xml = Encoding.UTF8.GetString((byte*)buffer, length);
            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException)
            {
                return;
            }
            XmlElement root = doc.DocumentElement;
            if (root.LocalName == "MapDefinition")
            {
                s.Map = Build(root);
                s.Succeeded = true;
                return;
            }
            if (root.LocalName != "LayerDefinition")
                return;
            foreach (XmlNode c in root.ChildNodes)
            {
                var e = c as XmlElement;
                if (e == null)
                    continue;
                if (e.LocalName == "VectorLayerDefinition") s.Vector = Build(e);
                else if (e.LocalName == "DrawingLayerDefinition") s.Drawing = Build(e);
                else if (e.LocalName == "GridLayerDefinition") s.Grid = Build(e);
                else continue;
                s.Succeeded = true;
            }
        }

        /// <summary>The collection an element of this name is kept in, or null for a single sub-object.</summary>
        public static string CollectionOf(string element)
        {
            if (element == "VectorScaleRange") return "VectorScaleRange";
            if (element == "GridScaleRange") return "GridScaleRange";
            if (element.EndsWith("TypeStyle")) return "FeatureTypeStyles";
            if (element.EndsWith("Rule")) return "Rules";
            if (element == "PropertyMapping") return "PropertyMappings";
            if (element == "LineSymbolization2D") return "Symbolizations";
            return null;
        }

        static MdfNode Build(XmlElement e)
        {
            var n = new MdfNode(e.LocalName);
            foreach (XmlNode c in e.ChildNodes)
            {
                var ce = c as XmlElement;
                if (ce == null)
                    continue;
                bool complex = false;
                foreach (XmlNode g in ce.ChildNodes)
                    complex |= g is XmlElement;
                string coll = CollectionOf(ce.LocalName);
                if (coll != null)
                    n.Sub(coll).Items.Add(Build(ce));
                else if (complex)
                    n.Subs[ce.LocalName] = ce.LocalName == "Color" ? BuildGridColor(ce) : Build(ce);
                else
                    n.Set(ce.LocalName, ce.InnerText.Trim());
            }
            return n;
        }

        /// <summary>A grid rule's colour is one of three concrete kinds, told apart by its content.</summary>
        static MdfNode BuildGridColor(XmlElement e)
        {
            MdfNode inner = Build(e);
            MdfNode bands = inner.Find("Bands");
            if (bands != null)
            {
                bands.Kind = "GridColorBands";
                return bands;
            }
            inner.Kind = inner.Values.ContainsKey("Band") ? "GridColorBand" : "GridColorExplicit";
            return inner;
        }
    }
}

/// <summary>
/// Stands in for the host's native allocator (AcDbMalloc / acutDelMem) and the Win32 text conversion
/// (WideCharToMultiByte) that the map-definition wrappers call.
/// </summary>
public static unsafe class HostNative
{
    public const uint CP_UTF8 = 65001;

    public static void* AcDbMalloc(uint size) { return (void*)Marshal.AllocHGlobal((int)size); }

    public static void acutDelMem(void* p) { Marshal.FreeHGlobal((IntPtr)p); }

    /// <summary>
    /// Converts UTF-16 to UTF-8 (only CP_UTF8 is served). A length of -1 takes the text up to and with its
    /// terminating null; a null or zero-sized target only measures. Returns the byte count, 0 when the
    /// target is too small.
    /// </summary>
    public static int WideCharToMultiByte(uint codePage, uint flags, char* source, int sourceLength, sbyte* target, int targetSize, int defaultChar, int usedDefaultChar)
    {
        if (sourceLength < 0)
        {
            sourceLength = 0;
            while (source[sourceLength] != '\0')
                sourceLength++;
            sourceLength++;
        }
        int count = Encoding.UTF8.GetByteCount(source, sourceLength);
        if (target == null || targetSize == 0)
            return count;
        if (targetSize < count)
            return 0;
        return Encoding.UTF8.GetBytes(source, sourceLength, (byte*)target, targetSize);
    }
}
