/*
 * Supplies the editable attributes of a geometric property to a property grid. The base collection
 * stores a geometry type collection, elevation and measure flags and a spatial context string, and
 * it remembers the geometry type value last assigned through its setter as PreGeometryTypes. Clone
 * builds a fresh instance and copies state through cloneData. The dynamic subclass answers
 * ICustomTypeDescriptor queries itself: it hides elevation or measure when the provider's
 * dimensionality bits lack them, and locks the remaining attributes once the owner property is
 * created. It also wraps each descriptor in CustomizedPropertyDescriptor, which forwards value
 * access but supplies a localized name and its own read-only flag.
 */
using System;
using System.ComponentModel;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Spatial;
using System.Drawing.Design;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// This class stipulates the properties of geometric property.
    /// </summary>
    public class GeometryPropertyAttributesCollection : PropertyAttributesCollection, ICloneable
    {
		// geometric property collection's properties
        public static string PROP_GEOMTYPE = "GeometryTypes";
        public static string PROP_HASELEV = "HasElevation";
        public static string PROP_HASMEASURE = "HasMeasure";
        public static string PROP_SPATIALCONTEXT = "SpatialContext";

		/// <summary>
		/// Constructor
		/// </summary>
		public GeometryPropertyAttributesCollection()
		{}
		/// <summary>
		/// Creates a blank instance and lets cloneData copy the state, so a subclass can reuse the
		/// same copy step with its own instance type, as the dynamic subclass does.
		/// </summary>
		public virtual object Clone()
        {
            GeometryPropertyAttributesCollection clone = new GeometryPropertyAttributesCollection();
            cloneData(clone);
            return clone;
        }

        /// <summary>
        /// Copy current property collection's data to a new property collecotion
        /// </summary>
        /// <param name="clone">new property collection</param>
        protected void cloneData(GeometryPropertyAttributesCollection clone)
        {
            if (geometryTypes != null)
            {
                // Goes through the clone's GeometryTypes setter, which builds a new
                // CompositeGeometryType from the Types value and also sets the clone's
                // PreGeometryTypes to that value, so the two objects do not share one type
                // collection.
                clone.GeometryTypes = new CompositeGeometryType(this.geometryTypes.Types);
            }

            // The clone starts with the defaults false, false and an empty string until these
            // assignments overwrite them with this object's values.
            clone.HasMeasure = this.HasMeasure;
            clone.HasElevation = this.HasElevation;
            clone.SpatialContext = this.SpatialContext;
        }

        // private geometry type collection.
        private CompositeGeometryType geometryTypes = new CompositeGeometryType();

        /// <summary>
        /// Geometry type collection
        /// </summary>
        [Editor(typeof(GeometryTypesEditor),
            typeof(UITypeEditor))]
        public CompositeGeometryType GeometryTypes
        {
            get
            {
                return geometryTypes;
            }
            set
            {
                // A null assignment is ignored and leaves both the collection and PreGeometryTypes
                // unchanged; together with the field initializer this keeps the getter from ever
                // returning null.
                if (value != null)
                {
					// Update geometric type information, including original geometric type
                    geometryTypes = new CompositeGeometryType(value.Types);
                    // PreGeometryTypes changes only here; the field initializer does not pass
                    // through this setter, so a new instance reports 0 until a value is assigned.
                    this.preGeoTypes = geometryTypes.Types;
                }
            }
        }

        //pregeometery type: it is used for reverse.
        private int preGeoTypes;

        /// <summary>
        /// Original geometric type
        /// </summary>
        [Browsable(false)]
        public int PreGeometryTypes
        {
            get
            { return preGeoTypes; }
        }

        private bool hasElevation;

		/// <summary>
		/// Whether geometric type has height
		/// </summary>
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool HasElevation
        {
            get
            {
                return hasElevation;
            }
            set
            {
                hasElevation = value;
            }
        }

        /// <summary>
        /// Whether geometric type has measure or dimension
        /// </summary>
        private bool hasMeasure;

        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool HasMeasure
        {
            get
            {
                return hasMeasure;
            }
            set
            {
                hasMeasure = value;
            }
        }

        /// <summary>
        /// geometric type coordinate system
        /// </summary>
        private string spatialContext = "";

        /// <summary>
        /// The grid uses SpatialContextTypeConverter for this string, which starts out empty rather
        /// than null.
        /// </summary>
        [TypeConverter(typeof(SpatialContextTypeConverter))]
        public string SpatialContext
        {
            get
            {
                return spatialContext;
            }
            set
            {
                spatialContext = value;
            }
        }

    }

    /// <summary>
    /// Properties can be filtered
    /// </summary>
    internal class DynamicGeometryPropertyAttributeCollection : GeometryPropertyAttributesCollection, ICustomTypeDescriptor
    {
        /// <summary>
        /// Sort attributes
        /// </summary>
        private System.Collections.Generic.List<string> sortedPropertyNames;

        /// <summary>
        /// The property being edited. Its IsCreated flag decides in filterProperties which
        /// attributes become read-only, and Clone hands the same owner to the copy.
        /// </summary>
        private Property _owner;

        /// <summary>
        /// Filtered constructor
        /// </summary>
        /// <param name="owner"></param>
        public DynamicGeometryPropertyAttributeCollection(Property owner)
        {
            _owner = owner;
            // The name order is built once per instance and passed to
            // PropertySorting.InsertProperty each time the filtered collection is built.
            sortedPropertyNames = new System.Collections.Generic.List<string>(
                new string[]{PROP_GEOMTYPE, PROP_HASELEV, 
                    PROP_HASMEASURE, PROP_SPATIALCONTEXT});
        }

        /// <summary>
        /// Clone ot generate a temple
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The copy shares the owner reference with the original; cloneData copies only the
            // attribute values.
            DynamicGeometryPropertyAttributeCollection clone = new DynamicGeometryPropertyAttributeCollection(_owner);
            cloneData(clone);
            return clone;
        }

        /// <summary>
        /// whether to be filtered
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        private bool isFiltered(PropertyDescriptor property)
        {
            // Hide elevation if the provider doesn't support Z
            if ((SchemaEditorForm.ProviderCapabilities.Dimensionalities & 1) == 0 && property.Name.Equals(PROP_HASELEV))
            {
                // Example: when Dimensionalities is 2, bit 1 is clear, so HasElevation is dropped
                // while HasMeasure stays because bit 2 is set.
                return true;
            }
            // Hide measure if the provider doesn't support M
            if ((SchemaEditorForm.ProviderCapabilities.Dimensionalities & 2) == 0 && property.Name.Equals(PROP_HASMEASURE))
            {
                return true;
            }
            // GeometryTypes and SpatialContext never reach either test above, so they are always
            // kept.
            return false;
        }

        /// <summary>
        /// Filter attribute, and display.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        private PropertyDescriptorCollection filterProperties(PropertyDescriptorCollection properties)
        {
            // Starts from an empty collection, so no descriptor from TypeDescriptor is exposed
            // unwrapped; each kept descriptor is wrapped before insertion.
            PropertyDescriptorCollection filtered = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

            foreach (PropertyDescriptor property in properties)
            {
                if (!isFiltered(property))
                {
                    // Once the owner property is created, GeometryTypes and SpatialContext are
                    // forced read-only while HasElevation and HasMeasure stay editable. Before
                    // creation, every kept attribute follows its base descriptor's read-only
                    // state.
                    if (!(PROP_HASELEV.Equals(property.Name) || PROP_HASMEASURE.Equals(property.Name)) && _owner.IsCreated)
                    {
                        CustomizedPropertyDescriptor cpd = new CustomizedPropertyDescriptor(property, true);
                        // Insert attribute descriptor by Attribute satus
                        PropertySorting.InsertProperty(filtered, cpd, sortedPropertyNames);
                    }
                    else
                    {
                        // New properties, whose IsCreated is false, always take this branch, as do
                        // the elevation and measure flags.
                        PropertySorting.InsertProperty(filtered, new CustomizedPropertyDescriptor(property), sortedPropertyNames);
                    }
                }
            }

            return filtered;
        }

        public string GetClassName()
        {
            // Passing true makes TypeDescriptor read the default metadata instead of calling back
            // into this ICustomTypeDescriptor implementation, which would otherwise recurse.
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
            // The default descriptors are first narrowed by the attribute filter, then hidden,
            // wrapped and ordered by filterProperties.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
            return filterProperties(properties);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Same path without an attribute filter, so both overloads apply the same hiding,
            // locking and ordering.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, true);
            return filterProperties(properties);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Each descriptor reads and writes its value on this object itself.
            return this;
        }


    }

    /// <summary>
    /// Custom property
    /// </summary>
    internal class CustomizedPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Every value operation is forwarded to this wrapped descriptor; only DisplayName and
        /// IsReadOnly differ from it.
        /// </summary>
        private PropertyDescriptor baseDescriptor;
        private bool readOnly;

        // Custom constructor
        public CustomizedPropertyDescriptor(PropertyDescriptor baseDescriptor, bool readOnly) : base(baseDescriptor)
        {
            // base(baseDescriptor) copies the name and attributes of the wrapped descriptor, so
            // Name still matches the names used for filtering and sorting.
            this.baseDescriptor = baseDescriptor;
            this.readOnly = readOnly;
        }

        // Constructor by default
        public CustomizedPropertyDescriptor(PropertyDescriptor baseDescriptor) : base(baseDescriptor)
        {
            this.baseDescriptor = baseDescriptor;
            // Without an explicit flag, the wrapper mirrors the wrapped descriptor's read-only
            // state.
            this.readOnly = baseDescriptor.IsReadOnly;  // Attribute type descriptor read-only
        }

        // whether to reset property
        public override bool CanResetValue(object component)
        {
            return baseDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return baseDescriptor.GetValue(component);
        }

        public override Type PropertyType
        {
            get { return baseDescriptor.PropertyType; }
        }

        public override Type ComponentType
        {
            get { return baseDescriptor.ComponentType; }
        }

        public override string DisplayName
        {
            get
            {
                // Looks up a localized label keyed by the property name; for example, the
                // HasMeasure property uses the key DisplayName.HasMeasure.
                string displayName = GMSchemaEditor.LocalizedStrings.GetString("DisplayName." + Name);
                // An empty lookup result falls back to the raw property name, so an attribute
                // without a translation still shows a label.
                if (displayName != "")
                {
                    return displayName;
                }
                else
                {
                    return Name;
                }
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                // The property grid honours this flag for editing, while SetValue below forwards
                // to the wrapped descriptor regardless of it.
                return readOnly;
            }
        }

        public override void SetValue(object component, object value)
        {
            baseDescriptor.SetValue(component, value);
        }

        public override void ResetValue(object component)
        {
            baseDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return baseDescriptor.ShouldSerializeValue(component);
        }
    }
}
