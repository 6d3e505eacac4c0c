// Stand-in for the data-access library's schema-mapping XML: stores physical schema mappings (override objects) in a data store file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Autodesk.Gis.Fdo.Commands.Schema;

namespace Autodesk.Gis.Fdo
{
    /// <summary>Writes each override object as &lt;Object type=...&gt; with &lt;P&gt; (value or nested object) and &lt;C&gt; (collection) children.</summary>
    internal static class MappingXml
    {
        public static XmlElement Write(XmlDocument doc, PhysicalSchemaMappingCollection mappings)
        {
            var root = doc.CreateElement("SchemaMappings");
            foreach (PhysicalSchemaMapping m in mappings) root.AppendChild(WriteObject(doc, m));
            return root;
        }

        private static XmlElement WriteObject(XmlDocument doc, object o)
        {
            var e = doc.CreateElement("Object");
            e.SetAttribute("type", o.GetType().FullName);
            var seen = new HashSet<string>();
            for (var t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!seen.Add(p.Name) || p.GetIndexParameters().Length > 0) continue;
                    var v = p.GetValue(o, null);
                    if (v == null) continue;
                    if (v is string || v is bool || v is int || v.GetType().IsEnum)
                    {
                        if (p.GetSetMethod() == null && p.Name != "Provider") continue;
                        var pe = (XmlElement)e.AppendChild(doc.CreateElement("P"));
                        pe.SetAttribute("name", p.Name);
                        pe.InnerText = v.ToString();
                    }
                    else if (v is IEnumerable)
                    {
                        var ce = (XmlElement)e.AppendChild(doc.CreateElement("C"));
                        ce.SetAttribute("name", p.Name);
                        foreach (var item in (IEnumerable)v) ce.AppendChild(WriteObject(doc, item));
                    }
                    else
                    {
                        var pe = (XmlElement)e.AppendChild(doc.CreateElement("P"));
                        pe.SetAttribute("name", p.Name);
                        pe.AppendChild(WriteObject(doc, v));
                    }
                }
            }
            return e;
        }

        public static PhysicalSchemaMappingCollection Read(XmlElement root)
        {
            var list = new PhysicalSchemaMappingCollection();
            foreach (XmlElement e in root.SelectNodes("Object")) list.Add((PhysicalSchemaMapping)ReadObject(e));
            return list;
        }

        private static object ReadObject(XmlElement e)
        {
            var type = typeof(MappingXml).Assembly.GetType(e.GetAttribute("type"), true);
            var ctor = type.GetConstructor(Type.EmptyTypes);
            object o = ctor != null ? ctor.Invoke(null) : Activator.CreateInstance(type, "");
            foreach (XmlElement pe in e.SelectNodes("P"))
            {
                var p = Find(type, pe.GetAttribute("name"));
                if (p == null || p.GetSetMethod() == null) continue;
                var child = pe.SelectSingleNode("Object") as XmlElement;
                object v;
                if (child != null) v = ReadObject(child);
                else if (p.PropertyType.IsEnum) v = Enum.Parse(p.PropertyType, pe.InnerText);
                else if (p.PropertyType == typeof(bool)) v = bool.Parse(pe.InnerText);
                else if (p.PropertyType == typeof(int)) v = int.Parse(pe.InnerText);
                else v = pe.InnerText;
                p.SetValue(o, v, null);
            }
            foreach (XmlElement ce in e.SelectNodes("C"))
            {
                var coll = Find(type, ce.GetAttribute("name")).GetValue(o, null);
                var add = coll.GetType().GetMethod("Add");
                foreach (XmlElement item in ce.SelectNodes("Object")) add.Invoke(coll, new[] { ReadObject(item) });
            }
            return o;
        }

        private static PropertyInfo Find(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }
    }
}
