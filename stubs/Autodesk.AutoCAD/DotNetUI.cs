// Stands in for the host's .NET UI library (Autodesk.DotNet.UI): a namespace the callers import but take no member from.
namespace Autodesk.DotNet.UI { internal static class NamespaceAnchor { } }
