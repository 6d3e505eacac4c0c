// Stand-in for the data-access library's XMI transform (Autodesk.Gis.Fdo.Utilities.Schema): UML packages/classes/attributes of an XMI file to schema XML.
using System.Collections.Generic;
using System.Xml;
using Autodesk.Gis.Common.Io;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Fdo.Utilities.Schema
{
    public static class XmiSchemaTransform
    {
        /// <summary>Each UML package becomes a feature schema, each UML class a class, each attribute a data property (type from its UML data type name).</summary>
        public static void XmiToFdo(Autodesk.Gis.Common.Xml.XmlReader xmi, Autodesk.Gis.Common.Xml.XmlWriter output, IoTextWriter log)
        {
            var doc = xmi.Document;
            var typeNames = new Dictionary<string, string>();
            foreach (XmlElement e in doc.GetElementsByTagName("*"))
                if (e.LocalName == "DataType" || e.LocalName == "Class")
                {
                    string id = Attr(e, "id");
                    if (id != null) typeNames[id] = e.GetAttribute("name");
                }
            var schemas = new List<FeatureSchema>();
            foreach (XmlElement pkg in doc.GetElementsByTagName("*"))
            {
                if (pkg.LocalName != "Package" && pkg.LocalName != "Model") continue;
                var schema = new FeatureSchema(pkg.GetAttribute("name"), "");
                foreach (XmlElement cls in pkg.GetElementsByTagName("*"))
                {
                    if (cls.LocalName != "Class" || !ReferenceEquals(Owner(cls), pkg) || cls.GetAttribute("name") == "") continue;
                    var c = new Class(cls.GetAttribute("name"), "");
                    c.IsAbstract = cls.GetAttribute("isAbstract") == "true";
                    foreach (XmlElement at in cls.GetElementsByTagName("*"))
                    {
                        if (at.LocalName != "Attribute") continue;
                        var p = new DataPropertyDefinition(at.GetAttribute("name"), "");
                        string typeRef = at.GetAttribute("type"), typeName;
                        foreach (XmlElement t in at.GetElementsByTagName("*"))
                            if (t.LocalName == "DataType" || t.LocalName == "Classifier") typeRef = Attr(t, "idref") ?? typeRef;
                        typeNames.TryGetValue(typeRef ?? "", out typeName);
                        p.DataType = Map(typeName);
                        if (p.DataType == DataType.DataType_String) p.Length = 255;
                        c.Properties.Add(p);
                    }
                    schema.Classes.Add(c);
                    log.WriteLine("Class " + schema.Name + ":" + c.Name + " with " + c.Properties.Count + " properties.");
                }
                if (schema.Classes.Count > 0) schemas.Add(schema);
            }
            SchemaXml.Write(new XmlDocument(), schemas).WriteTo(output.Writer);
            output.Writer.Flush();
        }

        private static XmlElement Owner(XmlElement cls)
        {
            for (var n = cls.ParentNode as XmlElement; n != null; n = n.ParentNode as XmlElement)
                if (n.LocalName == "Package" || n.LocalName == "Model") return n;
            return null;
        }

        private static string Attr(XmlElement e, string localName)
        {
            foreach (XmlAttribute a in e.Attributes)
                if (a.LocalName == localName || a.LocalName == "xmi." + localName || a.Name == "xmi." + localName) return a.Value;
            return null;
        }

        private static DataType Map(string name)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "boolean": case "bool": return DataType.DataType_Boolean;
                case "byte": return DataType.DataType_Byte;
                case "date": case "datetime": return DataType.DataType_DateTime;
                case "decimal": return DataType.DataType_Decimal;
                case "double": case "real": case "float": return DataType.DataType_Double;
                case "short": case "int16": return DataType.DataType_Int16;
                case "int": case "integer": case "int32": return DataType.DataType_Int32;
                case "long": case "int64": return DataType.DataType_Int64;
                case "single": return DataType.DataType_Single;
                default: return DataType.DataType_String;
            }
        }
    }
}
