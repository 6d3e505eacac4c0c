/*
 * Maps an FDO property kind to a new attribute collection of the matching class, passing the
 * owning property to its constructor. Each of the four listed kinds has its own collection type.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using Autodesk.Gis.Fdo.Schema;

    public class PropertyAttributesCollectionFactory
    {
        public static PropertyAttributesCollection CreateAttributesCollection(PropertyType type, Property owner)
        {
            switch (type)
            {
                case PropertyType.PropertyType_DataProperty:
                    return new DynamicDataPropertyAttributeCollection(owner);

                case PropertyType.PropertyType_GeometricProperty:
                    return new DynamicGeometryPropertyAttributeCollection(owner);

                case PropertyType.PropertyType_ObjectProperty:
                    return new DynamicObjectPropertyAttributesCollection(owner);

                case PropertyType.PropertyType_AssociationProperty:
                    return new DynamicAssociationPropertyAttributeCollection(owner);
            }
            // Any other PropertyType returns null, so callers must check the result before using
            // it.
            return null;
        }
    }
}
