// Stand-in for the data-access library: namespaces the callers import but take no member from.
namespace Autodesk.Gis.Fdo.Common { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Constants { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Models { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Operation { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Extensibility { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.ExceptionServices { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Schema.Data { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.SchemaBase.Schema { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.SchemaBase.Schema.Feature { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Utilities.Expression { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Geometry { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Spatial { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Connections.Providers { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.Fdo.Providers { internal static class NamespaceAnchor { } }
namespace Autodesk.Gis.FDO.Atoms { internal static class NamespaceAnchor { } }
