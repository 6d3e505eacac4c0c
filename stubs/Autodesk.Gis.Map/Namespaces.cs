// Stands in for the map add-in's managed API: namespaces the callers import but take no member from.
namespace Autodesk.Gis.Map.Utilities { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Map.ObjectData { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Map.Project { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Map.Platform { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Map.DataModel { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Runtime { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Map.Data.Net { internal static class NamespaceAnchor { } }
