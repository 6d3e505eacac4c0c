// Stands in for the schema manager's shared string table (Autodesk.GeoSpatialManager.StringTable) and its imported namespaces.
using System.Resources;

namespace Autodesk.GeoSpatialManager.StringTable
{
    /// <summary>
    /// Looks up a text by key; a key the table does not hold gives "".
    /// </summary>
    public static class LocalizedStrings
    {
        static readonly ResourceManager s_resources =
            new ResourceManager("Autodesk.GeoSpatialManager.StringTable.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        public static string GetString(string key)
        {
            return s_resources.GetString(key) ?? "";
        }
    }
}

namespace Autodesk.GeoSpatialManager.GMBase { internal static class NamespaceAnchor { } }
namespace Autodesk.GeoSpatialManager.GMSchemaInterface { internal static class NamespaceAnchor { } }
