/*
 * Describes the ordered collection list type of an object property for a property grid. It keeps
 * its owning attribute collection, an order value and an identity data property. GetListType
 * reports ObjectType.OrderedCollection. Unlike the plain collection type, Order is shown for
 * editing. The ICustomTypeDescriptor members delegate to TypeDescriptor, and they wrap each
 * property descriptor in a CustomizedPropertyDescriptor.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.ComponentModel;
    using Autodesk.Gis.Fdo.Schema;

    public class OrderedCollectionListTypeForObjectProperty : IListTypeForObjectProperty, System.ICloneable, ICustomTypeDescriptor 
    {
        /// <summary>
        /// Localized label for this list type. ListTypeConvertor matches user text against it,
        /// ignoring case, and creates a new instance on a match.
        /// </summary>
        public static string typeText = LocalizedStrings.GetString("ListType.OrderedCollection");

        private ObjectPropertyAttributesCollection owner;

        private OrderType order;
        private DataPropertyDefinition identityPropertys;

        /// <summary>
        /// The clone shares the same owner and takes this instance's IdentityProperty and Order
        /// through the property setters. Further assignments on either object do not change the
        /// other's fields.
        /// </summary>
        public Object Clone()
        {
            OrderedCollectionListTypeForObjectProperty obj = new OrderedCollectionListTypeForObjectProperty(owner);
            obj.IdentityProperty = this.IdentityProperty;
            obj.Order = this.Order;
            return obj;
        }
        [Browsable(false)]
        public ObjectPropertyAttributesCollection Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        public OrderedCollectionListTypeForObjectProperty(ObjectPropertyAttributesCollection owner)
        {
            this.owner = owner;
        }

      
        [Browsable(false)]
        public string TypeText
        {
            get
            {
                return typeText;
            }
        }

        public ObjectType GetListType()
        {
            return ObjectType.OrderedCollection;
        }

        /// <summary>
        /// Visible in the grid, with OrderTypeTypeConverter controlling how the order value is
        /// shown and parsed.
        /// </summary>
        [Browsable(true), TypeConverter(typeof(OrderTypeTypeConverter))]
        public OrderType Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// The converter lists a null entry plus the data properties of the class in
        /// Owner.ClassName. Choosing the blank entry sets this to null.
        /// </summary>
        [Browsable(true), TypeConverter(typeof(IdentityPropertyDropDownEditor))]
        public DataPropertyDefinition IdentityProperty
        {
            get { return identityPropertys; }
            set { identityPropertys = value; }
        }

        #region ICustomTypeDescriptor 成员
        /// <summary>
        /// Wraps each descriptor in a CustomizedPropertyDescriptor and drops none of them, keeping
        /// the original order.
        /// </summary>
        private PropertyDescriptorCollection filterProperties(PropertyDescriptorCollection properties)
        {
            PropertyDescriptorCollection filteredProperties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            foreach (PropertyDescriptor descriptor in properties)
            {
                filteredProperties.Add(new CustomizedPropertyDescriptor(descriptor));
            }
            return filteredProperties;
        }


        /// <summary>
        /// The true flag makes TypeDescriptor ignore this custom descriptor and return default
        /// metadata, which avoids calling back into this class.
        /// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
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

        /// <summary>
        /// Both GetProperties overloads wrap their results the same way, so filtered and unfiltered
        /// requests give the grid the same kind of descriptor.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection originalProperties = TypeDescriptor.GetProperties(this, attributes, true);

            return filterProperties(originalProperties);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection originalProperties = TypeDescriptor.GetProperties(this, true);

            return filterProperties(originalProperties);
        }

        /// <summary>
        /// All descriptors act on this instance itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }
}
