// Stand-in for the common base library (Autodesk.Gis.Common): the exception its callers catch.
namespace Autodesk.Gis.Common
{
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
    }
}

namespace Autodesk.Gis.Common.Collections { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Common.Portable { internal static class NamespaceAnchor { } }
