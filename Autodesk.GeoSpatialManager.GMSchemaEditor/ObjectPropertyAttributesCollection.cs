/*
 * Supplies the editable attributes of an object property to a property grid. The base collection
 * keeps a class name and a list-type object, and that object also carries the order and identity
 * property. Assigning the class name clears the identity, and setting ListTypeCode swaps in a new
 * list-type object for value, collection or ordered collection. Clone builds an instance for the
 * same owner, copies the class name and then clones the list type. The dynamic subclass implements
 * ICustomTypeDescriptor and wraps each descriptor in CustomizedPropertyDescriptor. It makes every
 * attribute read-only once the owner is created; before that, it leaves the class name editable.
 */
using System;
using System.ComponentModel;
using Autodesk.Gis.Fdo.Schema;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    // Property types that is provided to schema editor for editing.
    public class ObjectPropertyAttributesCollection : PropertyAttributesCollection, ICloneable
    {
		/// <summary>
		/// property collection attr
		/// </summary>
        public static string PROP_CLASSNAME = "ClassName";
        public static string PROP_LISTTYPE = "ListType";
        public static string PROP_ORDER = "Order";

		/// <summary>
		/// Property collection constructor
		/// </summary>
        protected ObjectPropertyAttributesCollection(Property owner)
        {
            // The owner is set before the list type is built, and each new instance starts with a
            // value list type bound to this collection.
            _owner = owner;
            listType = new ValueListTypeForObjectProperty(this);
        }


		/// <summary>
		/// Copy property data
		/// </summary>
        public virtual object Clone()
        {
            // The protected constructor is reachable here; the copy keeps the same owner
            // reference, and CloneData fills in the class name and list type.
            ObjectPropertyAttributesCollection clone = new ObjectPropertyAttributesCollection(Owner);
            CloneData(clone);
            return clone;
        }

        /// <summary>
        /// copy method
        /// </summary>
        /// <param name="clone"></param>
        protected void CloneData(ObjectPropertyAttributesCollection clone)
        {
            // String.Clone returns the same instance, which is harmless because strings are
            // immutable. The order of these two lines matters: the ClassName setter clears
            // IdentityProperty on the clone's current list type, and the next line then replaces
            // that list type, so the identity carried by the cloned list type is not wiped
            // afterwards.
            clone.ClassName = (string)this.ClassName.Clone();
            clone.ListType = (IListTypeForObjectProperty)ListType.Clone();
        }
        // object property
        private class DropDownClassNameEditor : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                List<string> props = new List<string>();

                // Add empty value which means clear existing value.
                props.Add("");

                // For enumerated class name property
                DataStore store = (context.Instance as ObjectPropertyAttributesCollection).Owner.WeakParent.Parent.Parent as DataStore;
                foreach (FeatureSchema schema in (FeatureSchemaCollection)store)
                {
                    string schemaName = schema.Name;
                    foreach (ClassDefinition classDef in schema.Classes)
                    {
                        if (classDef.ClassType != ClassType.ClassType_FeatureClass)
                            props.Add(schemaName + "." + classDef.Name);
                    }
                }

                return new StandardValuesCollection(props.ToArray());
            }
        }

        // Fields
        private string className = "";
        /// <summary>
        /// Order and IdentityProperty have no fields of their own and only forward to this object,
        /// so replacing it also replaces those values.
        /// </summary>
        private IListTypeForObjectProperty listType;

        #region PROPERTIES

        /// <summary>
        /// Owner
        /// </summary>
        private Property _owner;
        /// <summary>
        /// Hidden from the grid. The dynamic subclass reads it to decide read-only state, and Clone
        /// uses it.
        /// </summary>
        [Browsable(false)]
        public Property Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

		[TypeConverterAttribute(typeof(DropDownObjectClassNameEditor))]
        public string ClassName
        {
            get
            {
                return className;
            }
            set
            {
                // An identity property belongs to the previously named class, so every assignment
                // resets it through ListType, even one that repeats the same or an empty name.
                className = value;
                // Clear out the identity property since the class changed
                IdentityProperty = null;
            }
        }

        /// <summary>
        /// List type for mapping list object items.
        /// </summary>
        [TypeConverter(typeof(ListTypeConvertor))]
        public IListTypeForObjectProperty ListType
        {
            get { return listType; }
            set { listType = value; }
        }

        /// <summary>
        /// List type code
        /// </summary>
        [Browsable(false)]
        public ObjectType ListTypeCode
        {
            get
            {
                // The code is derived from the current list-type object, so it reflects whichever
                // object was assigned last.
                return ListType.GetListType();
            }
            set
            {
                // Each recognised code builds a fresh list type bound to this collection, and any
                // other ObjectType value leaves ListType unchanged. Example: setting
                // ObjectType_OrderedCollection replaces the list type, so Order and
                // IdentityProperty read afterwards come from the new object.
                switch (value)
                {
                    case ObjectType.ObjectType_Value:
                        this.ListType = new ValueListTypeForObjectProperty(this);
                        break;
                    case ObjectType.ObjectType_Collection:
                        this.ListType = new CollectionListyTypeForObjectProperty(this);
                        break;
                    case ObjectType.ObjectType_OrderedCollection:
                        this.ListType = new OrderedCollectionListTypeForObjectProperty(this);
                        break;
                }
                return;
            }
        }

        /// <summary>
        /// if it is order collection
        /// </summary>
        [Browsable(false)]
        public OrderType Order
        {
            get
            {
                // Read from and written to whichever list type is current.
                return ListType.Order;
            }
            set
            {
                ListType.Order = value; ;
            }
        }

        [Browsable(false)]
        public DataPropertyDefinition IdentityProperty
        {
            get
            {
                // Forwarded to the current list type; the ClassName setter assigns null here to
                // clear it.
                return ListType.IdentityProperty;
            }
            set
            {
                ListType.IdentityProperty = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Filter property graph
    /// </summary>
    internal class DynamicObjectPropertyAttributesCollection : ObjectPropertyAttributesCollection, ICustomTypeDescriptor
    {
        /// <summary>
        /// Sort property collection
        /// </summary>
        private System.Collections.Generic.List<string> sortedPropertyNames;

        /// <summary>
        /// Filtered constructor
        /// </summary>
        /// <param name="owner"></param>
        public DynamicObjectPropertyAttributesCollection(Property owner) : base(owner)
        {
            // The name order is built once per instance and passed to
            // PropertySorting.InsertProperty whenever the filtered collection is built.
            sortedPropertyNames = new System.Collections.Generic.List<string>(
                new string[]{PROP_CLASSNAME, PROP_LISTTYPE, 
                    PROP_ORDER});
        }

        /// <summary>
        /// Clone to genertate a new one
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The copy shares the owner and receives the class name and list type through
            // CloneData.
            DynamicObjectPropertyAttributesCollection clone = new DynamicObjectPropertyAttributesCollection(Owner);
            CloneData(clone);
            return clone;
        }

        /// <summary>
        /// isFiltered
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        private bool isFiltered(PropertyDescriptor property)
        {
            // Nothing is hidden, so every property returned by TypeDescriptor reaches the wrapping
            // step.
            return false;
        }

        /// <summary>
        /// Process data descritor
        /// </summary>
        /// <param name="preProcessProperty"></param>
        /// <returns></returns>
        private PropertyDescriptor ProcessReadOnlyAttribute(PropertyDescriptor preProcessProperty)
        {
            // We wrap it if it is a readonly property,
            // so then we are allowed to set it to readonly...
            // Class property is readonly unless the property was newly added.
            if (preProcessProperty.Name.Equals(PROP_CLASSNAME))
            {
                // The class name's read-only flag follows Owner.IsCreated. filterProperties calls
                // this method only while IsCreated is false, so the class name is editable there
                // even if its base descriptor is read-only.
                return new CustomizedPropertyDescriptor(
                    preProcessProperty, Owner.IsCreated);
            }
            // Default
            return new CustomizedPropertyDescriptor(preProcessProperty);
        }

        /// <summary>
        /// Filtered and sorted property
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        private PropertyDescriptorCollection filterProperties(PropertyDescriptorCollection properties)
        {
            // Starts empty; each kept descriptor is wrapped and then inserted using the
            // sortedPropertyNames order.
            PropertyDescriptorCollection filtered = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

            foreach (PropertyDescriptor property in properties)
            {
                if (!isFiltered(property))
                {
                    // Create readonly property collection
                    if (Owner.IsCreated)
                    {
                        // Once the owner is created, every attribute, the class name included, is
                        // wrapped as read-only. Otherwise ProcessReadOnlyAttribute decides each
                        // attribute's flag.
                        CustomizedPropertyDescriptor cpd = new CustomizedPropertyDescriptor(property, true);
                        // Insert the property while keeping them sorted.
                        PropertySorting.InsertProperty(filtered, cpd, sortedPropertyNames);
                    }
                    else
                    {
                        // Insert the property while keeping them sorted.
                        PropertySorting.InsertProperty(filtered, ProcessReadOnlyAttribute(property), sortedPropertyNames);
                    }
                }
            }

            return filtered;
        }

        public string GetClassName()
        {
            // Passing true reads default metadata without calling back into this
            // ICustomTypeDescriptor implementation, which would otherwise recurse.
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

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute-filtered defaults pass through filterProperties, which wraps them and
            // applies the read-only rules and ordering.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
            return filterProperties(properties);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, true);
            // The unfiltered overload takes the same path, so both overloads present attributes
            // identically.
            return filterProperties(properties);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Each descriptor reads and writes its value on this object.
            return this;
        }
    }
}
