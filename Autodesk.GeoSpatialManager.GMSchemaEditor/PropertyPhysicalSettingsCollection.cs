/*
 * Typed list of physical settings built on CollectionBase, with each method forwarding to the
 * inner IList. Lookups such as IndexOf, Contains and Remove find entries through the element
 * type's Equals method.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System.Collections;

    public class PropertyPhysicalSettingsCollection : CollectionBase
    {
        public PropertyPhysicalSettings this[int index]
        {
            get
            {
                // The getter casts the stored object back to PropertyPhysicalSettings.
                return ((PropertyPhysicalSettings)(List[index]));
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(PropertyPhysicalSettings value)
        {
            // Returns the zero-based index at which the entry was appended.
            return List.Add(value);
        }

        public int IndexOf(PropertyPhysicalSettings value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, PropertyPhysicalSettings value)
        {
            List.Insert(index, value);
        }

        public void Remove(PropertyPhysicalSettings value)
        {
            // Removes the first matching entry, if there is one.
            List.Remove(value);
        }

        public bool Contains(PropertyPhysicalSettings value)
        {
            return List.Contains(value);
        }
    }
}
