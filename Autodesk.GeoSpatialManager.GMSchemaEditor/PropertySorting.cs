/*
 * Inserts a property descriptor into a collection so that the collection follows the order of a
 * list of names. The insert position is the number of existing entries whose name ranks before the
 * new one in that list.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System.Collections.Generic;
    using System.ComponentModel;

    public class PropertySorting
    {
        public static void InsertProperty(PropertyDescriptorCollection properties, PropertyDescriptor insertingProperty, List<string> sortedPropertyNames)
        {
            // With no ordering list, the descriptor is simply appended.
            if (sortedPropertyNames == null)
            {
                properties.Add(insertingProperty);
                return;
            }

            // IndexOf gives -1 for a name not in the list, so such a property ranks before every
            // listed name.
            int insertingPropertySortIndex = sortedPropertyNames.IndexOf(insertingProperty.Name);
            int insertingPosition = 0;
            foreach (PropertyDescriptor property in properties)
            {
                int currentSortIndex = sortedPropertyNames.IndexOf(property.Name);
                if (currentSortIndex < insertingPropertySortIndex)
                {
                    insertingPosition++;
                }
            }
            // Example: order [A,B,C], collection [A,C], inserting B (rank 1). A (rank 0) counts
            // and C (rank 2) does not, so B goes at position 1, giving [A,B,C]. An unlisted name
            // goes to position 0. An entry with an equal rank is not counted, so the new entry
            // lands ahead of it.
            properties.Insert(insertingPosition, insertingProperty);
        }
    }
}
