// Stands in for the CAD host's graphics interface namespace (Autodesk.AutoCAD.GraphicsInterface): imported, no member taken.
namespace Autodesk.AutoCAD.GraphicsInterface { internal static class NamespaceAnchor { } }
