// Stand-in for the common base library's I/O (Autodesk.Gis.Common.Io): a text writer on a file.
using System;
using System.IO;

namespace Autodesk.Gis.Common.Io
{
    public class IoTextWriter : IDisposable
    {
        private StreamWriter _writer;

        public IoTextWriter(string path)
        {
            _writer = new StreamWriter(path, false);
            _writer.AutoFlush = true;
        }

        public void WriteLine(string text) { _writer.WriteLine(text); }

        public void Dispose()
        {
            if (_writer != null) { _writer.Dispose(); _writer = null; }
        }
    }
}
