/*
 * Oracle variant that adds no fields. It exists as a separate runtime type, which lets CopyFrom,
 * equality and the default selection tell Oracle settings apart from the others.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class PropertyPhysicalSettings4Oracle : PropertyPhysicalSettings
    {
        public PropertyPhysicalSettings4Oracle()
        {
        }

        public PropertyPhysicalSettings4Oracle(PropertyPhysicalSettings4Oracle value)
            : base(value)
        {
        }
    }
}
