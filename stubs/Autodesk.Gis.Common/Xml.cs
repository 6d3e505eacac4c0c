// Stand-in for the common base library's XML (Autodesk.Gis.Common.Xml): a reader and a writer on a file.
using System;
using System.Xml;

namespace Autodesk.Gis.Common.Xml
{
    public class XmlReader : IDisposable
    {
        public XmlReader(string path)
        {
            Document = new XmlDocument();
            Document.Load(path);
        }

        public XmlDocument Document { get; private set; }

        public void Dispose() { }
    }

    public class XmlWriter : IDisposable
    {
        private System.Xml.XmlWriter _writer;

        public XmlWriter(string path, bool indent)
        {
            _writer = System.Xml.XmlWriter.Create(path, new XmlWriterSettings { Indent = indent });
        }

        public System.Xml.XmlWriter Writer { get { return _writer; } }

        public void Dispose()
        {
            if (_writer != null) { _writer.Dispose(); _writer = null; }
        }
    }
}
