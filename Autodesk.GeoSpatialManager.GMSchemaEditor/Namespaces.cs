// The editor's own sub-namespaces that SchemaEditorForm imports; their classes live in the main namespace.
namespace Autodesk.GeoSpatialManager.GMSchemaEditor.UtilityClass { internal static class NamespaceAnchor { } }
namespace Autodesk.GeoSpatialManager.GMSchemaEditor.SupportClass { internal static class NamespaceAnchor { } }
namespace Autodesk.GeoSpatialManager.GMSchemaEditor.WindowsControls { internal static class NamespaceAnchor { } }
