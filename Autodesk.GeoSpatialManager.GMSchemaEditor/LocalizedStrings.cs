/*
 * Looks up localized interface text by id from this assembly's embedded resources and returns an
 * empty string when the id has no entry.
 */
using System;
using System.Text;
using System.Resources;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class LocalizedStrings
    {
        private LocalizedStrings() { }

        static private ResourceManager rm = new ResourceManager("Autodesk.GeoSpatialManager.GMSchemaEditor.LocalizedStrings",
            Type.GetType("Autodesk.GeoSpatialManager.GMSchemaEditor.LocalizedStrings").Assembly);

        public static string GetString(string id)
        {
            string outString = rm.GetString(id);
            // ResourceManager returns null for an unknown id, so callers never receive null.
            if (outString == null) return "";
            return outString;
        }
    }
}
