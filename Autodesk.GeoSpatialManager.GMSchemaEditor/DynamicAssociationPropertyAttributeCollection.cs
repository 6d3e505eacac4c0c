/*
 * Exposes an association property's attributes to a property grid through ICustomTypeDescriptor.
 * GetProperties takes the reflected descriptors and passes them through filterProperties. That
 * method hides every attribute but the associated class while no class is chosen, wraps each
 * remaining descriptor in a CustomizedPropertyDescriptor, and inserts it in the order set by
 * sortedPropertyNames. The other interface members return the default TypeDescriptor results for
 * this instance.
 */
using System;
using System.ComponentModel;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.DotNet.UI;

using System.Collections.Generic;
using System.Drawing.Design;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// This class used to describe association's customized attribute data set
    /// </summary>
    public class DynamicAssociationPropertyAttributeCollection : AssociationPropertyAttributesCollection, ICustomTypeDescriptor
    {
        /// <summary>
        /// Order in which PropertySorting.InsertProperty places descriptors; filled once in the
        /// constructor.
        /// </summary>
        List<String> sortedPropertyNames;

        /// <summary>
        /// construction method
        /// </summary>
        /// <param name="owner">the property owns association attribute info</param>
        public DynamicAssociationPropertyAttributeCollection(Property owner)
          : base(owner)
        {
            // Eight attribute names; the grid shows the attributes in this order.
            sortedPropertyNames = new List<string>(new string[]{
                AssociationPropertyAttributesCollection.PROP_ASSOCCLASS,
                AssociationPropertyAttributesCollection.PROP_DELRULE,
                AssociationPropertyAttributesCollection.PROP_IDENTITYPROP,
                AssociationPropertyAttributesCollection.PROP_LOCKCASCADE,
                AssociationPropertyAttributesCollection.PROP_MULTIPLICITY,
                AssociationPropertyAttributesCollection.PROP_REVERSENAME,
                AssociationPropertyAttributesCollection.PROP_REVERSEMULTI,
                AssociationPropertyAttributesCollection.PROP_REVERSEPROP});
        }

        /// <summary>
        /// duplicata the instance by shadow copy
        /// </summary>
        /// <returns>a duplicated association property attribute collection's instance</returns>
        public override object Clone()
        {
            // The copy is built for the same owner, so it gets its own order list; cloneData then
            // copies this instance's data into it.
            DynamicAssociationPropertyAttributeCollection dsds = new DynamicAssociationPropertyAttributeCollection(owner);
            cloneData(dsds);
            return dsds;
        }

        /// <summary>
        /// filter the property fails in validation rule
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        private bool isFiltered(PropertyDescriptor property)
        {
            // Only an empty string hides attributes; for example, a new association with no class
            // chosen shows just the associated-class row. A null associatedClass fails this test
            // and hides nothing.
            if ("" == associatedClass && !property.Name.Equals(AssociationPropertyAttributesCollection.PROP_ASSOCCLASS))
            {
                return true;
            }
            return false;
        }

        private PropertyDescriptorCollection filterProperties(PropertyDescriptorCollection properties)
        {
            // Starts empty and gains descriptors one by one, so insertion alone sets the final
            // order.
            PropertyDescriptorCollection filteredProperties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);            
            foreach (PropertyDescriptor p in properties)
            {
                if (!isFiltered(p))
                {
                    // Newly created owners get descriptors built with the flag set to true; all
                    // others use the one-argument constructor.
                    if (Owner.IsCreated)
                    {
                        CustomizedPropertyDescriptor customProp = new CustomizedPropertyDescriptor(p, true);
                        PropertySorting.InsertProperty(filteredProperties, customProp, sortedPropertyNames);
                    }
                    else
                    {
                        PropertySorting.InsertProperty(filteredProperties, new CustomizedPropertyDescriptor(p), sortedPropertyNames);
                    }
                }
            }
            return filteredProperties;
        }

        #region ICustomTypeDescriptor members
        public String GetClassName()
        {
            // Passing true as noCustomTypeDesc makes TypeDescriptor reflect on the type itself
            // instead of calling back into this descriptor, which would recurse.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Reflected descriptors are fetched without custom handling, then filtered and
            // ordered.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, attributes, true);
            return this.filterProperties(props);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
            return this.filterProperties(props);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor reads and writes its value on this collection.
            return this;
        }
        #endregion ICustomTypeDescriptor members
    }
}
