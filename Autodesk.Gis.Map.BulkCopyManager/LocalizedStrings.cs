using System;
using System.Resources;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// Reads UI strings from the embedded LocalizedStrings resource in this assembly.
    /// </summary>
    public class LocalizedStrings
    {
        private LocalizedStrings() { }

        static private ResourceManager rm = new ResourceManager("Autodesk.Gis.Map.BulkCopyManager.LocalizedStrings",
            typeof(LocalizedStrings).Assembly);

        public static string GetString(string id)
        {
            string outString = rm.GetString(id);
            // A missing id gives an empty string, so callers can use the result without a check.
            if (outString == null) return "";
            return outString;
        }
    }
}
