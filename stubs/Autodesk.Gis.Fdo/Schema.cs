// Stand-in for the data-access library's schema model (Autodesk.Gis.Fdo.Schema): schemas, classes, properties, constraints, collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Gis.Fdo.Expression;

namespace Autodesk.Gis.Fdo.Schema
{
    public enum SchemaElementState
    {
        Added = 0, SchemaElementState_Added = 0,
        Deleted = 1, SchemaElementState_Deleted = 1,
        Detached = 2, SchemaElementState_Detached = 2,
        Modified = 3, SchemaElementState_Modified = 3,
        Unchanged = 4, SchemaElementState_Unchanged = 4,
    }

    public enum ClassType
    {
        Class = 0, ClassType_Class = 0, NonFeatureClass = 0,
        FeatureClass = 1, ClassType_Feature = 1, ClassType_FeatureClass = 1,
        Object = 2,
    }

    public enum PropertyType
    {
        PropertyType_DataProperty = 0, Pt_DataProperty = 0,
        PropertyType_ObjectProperty = 1, ObjectProperty = 1,
        PropertyType_GeometricProperty = 2,
        PropertyType_AssociationProperty = 3,
        PropertyType_RasterProperty = 4,
    }

    public enum DataType
    {
        DataType_Boolean = 0, Boolean = 0,
        DataType_Byte = 1, Byte = 1,
        DataType_DateTime = 2, DateTime = 2,
        DataType_Decimal = 3, Decimal = 3,
        DataType_Double = 4, Double = 4,
        DataType_Int16 = 5, Int16 = 5,
        DataType_Int32 = 6, Int32 = 6,
        DataType_Int64 = 7, Int64 = 7,
        DataType_Single = 8, Single = 8,
        DataType_String = 9, String = 9,
        DataType_Blob = 10, Blob = 10,
        DataType_Clob = 11, Clob = 11,
    }

    public enum ObjectType
    {
        ObjectType_Value = 0, Value = 0,
        ObjectType_Collection = 1, Collection = 1,
        ObjectType_OrderedCollection = 2, OrderedCollection = 2,
    }

    public enum OrderType
    {
        OrderType_Ascending = 0, Ascending = 0,
        OrderType_Descending = 1, Descending = 1,
    }

    public enum DeleteRule
    {
        DeleteRule_Cascade = 0, Cascade = 0,
        DeleteRule_Prevent = 1, Prevent = 1,
        DeleteRule_Break = 2, Break = 2,
    }

    /// <summary>Geometry type values; GeometricPropertyDefinition.GeometryTypes holds a bit set of them.</summary>
    public enum GeometryType
    {
        None = 0, Point = 1, LineString = 2, Polygon = 3, MultiPoint = 4, MultiLineString = 5, MultiPolygon = 6,
        MultiGeometry = 7, CurveString = 10, CurvePolygon = 11, MultiCurveString = 12, MultiCurvePolygon = 13,
    }

    /// <summary>Bit set of geometric types (GeometricPropertyDefinition.GeometryTypes).</summary>
    [Flags]
    public enum GeometricType { Point = 1, Curve = 2, Surface = 4, Solid = 8 }

    [Flags]
    public enum GeometricDimension { XY = 0, Elevation = 1, Measure = 2 }

    public enum PropertyValueConstraintType { Range = 1, List = 2 }

    /// <summary>Outcome of checking schemas to import against a provider's capabilities.</summary>
    public enum ImportSchemasErrorCode { eOk = 0, eNoAllowMultipleSchemas = 1 }

    /// <summary>Base of every schema object.</summary>
    public abstract class SchemaElement : IDisposable
    {
        private string _name;
        private string _description;

        protected SchemaElement(string name, string description)
        {
            _name = name;
            _description = description;
            ElementState = SchemaElementState.Added;
        }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; SetChanged(); }
        }

        public virtual string Description
        {
            get { return _description; }
            set { _description = value; SetChanged(); }
        }

        public SchemaElement Parent { get; internal set; }

        public SchemaElementState ElementState { get; internal set; }

        public virtual string QualifiedName
        {
            get { return Parent == null ? Name : Parent.QualifiedName + (Parent is FeatureSchema ? ":" : ".") + Name; }
        }

        /// <summary>Marks the element for deletion; AcceptChanges removes it from its collection.</summary>
        public virtual void Delete()
        {
            ElementState = SchemaElementState.Deleted;
            if (Parent != null) Parent.SetChanged();
        }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            SetChanged();
        }

        internal void SetChanged()
        {
            if (ElementState == SchemaElementState.Unchanged)
            {
                ElementState = SchemaElementState.Modified;
                if (Parent != null) Parent.SetChanged();
            }
        }

        /// <summary>After a successful apply: added/modified become unchanged, deleted ones are dropped.</summary>
        public virtual void AcceptChanges()
        {
            ElementState = SchemaElementState.Unchanged;
        }

        public void Dispose() { }

        public override string ToString() { return Name; }
    }

    /// <summary>A list of schema elements; adding an element gives it the collection's owner as parent.</summary>
    public class SchemaElementCollection<T> : IEnumerable<T>, IEnumerable where T : SchemaElement
    {
        private readonly List<T> _items = new List<T>();
        private readonly SchemaElement _owner;
        private readonly bool _ownsItems;

        internal SchemaElementCollection(SchemaElement owner, bool ownsItems)
        {
            _owner = owner;
            _ownsItems = ownsItems;
        }

        public int Count { get { return _items.Count; } }

        public T this[int index] { get { return _items[index]; } set { _items[index] = value; Adopt(value); } }

        public T get_RealTypeItem(int index) { return _items[index]; }
        public T get_RealTypeItem(string name) { return FindItem(name); }
        public T GetItem(int index) { return _items[index]; }

        public T FindItem(string name)
        {
            foreach (T item in _items)
                if (item.Name == name) return item;
            return null;
        }

        public int Add(T item)
        {
            _items.Add(item);
            Adopt(item);
            return _items.Count - 1;
        }

        public void Remove(T item)
        {
            if (_items.Remove(item) && _owner != null) _owner.SetChanged();
        }

        public bool Contains(T item) { return _items.Contains(item); }

        public bool Contains(string name) { return FindItem(name) != null; }

        public int IndexOf(T item) { return _items.IndexOf(item); }

        public int IndexOf(string name) { return _items.FindIndex(i => i.Name == name); }

        public void Clear()
        {
            if (_items.Count > 0 && _owner != null) _owner.SetChanged();
            _items.Clear();
        }

        private void Adopt(T item)
        {
            if (_ownsItems && item != null) item.Parent = _owner;
            if (_owner != null) _owner.SetChanged();
        }

        internal void AcceptChanges()
        {
            _items.RemoveAll(i => i.ElementState == SchemaElementState.Deleted);
            foreach (T item in _items) item.AcceptChanges();
        }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class FeatureSchemaCollection : SchemaElementCollection<FeatureSchema>, IDisposable
    {
        private GCHandle _handle;

        public FeatureSchemaCollection(SchemaElement parent) : base(parent, false) { }

        public IntPtr UnmanagedObject
        {
            get
            {
                if (!_handle.IsAllocated) _handle = GCHandle.Alloc(this);
                return GCHandle.ToIntPtr(_handle);
            }
        }

        /// <summary>Reads the schemas of a schema XML file and adds them to this collection.</summary>
        public void ReadXml(string path)
        {
            foreach (FeatureSchema schema in SchemaXml.ReadFile(path))
                Add(schema);
        }

        public void WriteXml(string path)
        {
            SchemaXml.WriteFile(path, this);
        }

        public void Dispose() { if (_handle.IsAllocated) _handle.Free(); }
    }

    public class FeatureSchema : SchemaElement
    {
        public FeatureSchema(string name, string description) : base(name, description)
        {
            Classes = new ClassCollection(this);
        }

        public ClassCollection Classes { get; private set; }

        public override string QualifiedName { get { return Name; } }

        public void WriteXml(string path)
        {
            SchemaXml.WriteFile(path, new[] { this });
        }

        public override void AcceptChanges()
        {
            if (ElementState == SchemaElementState.Deleted) return;
            Classes.AcceptChanges();
            base.AcceptChanges();
        }
    }

    public class ClassCollection : SchemaElementCollection<ClassDefinition>
    {
        public ClassCollection(SchemaElement parent) : base(parent, true) { }
    }

    public class ClassCapabilities
    {
        public ClassCapabilities(ClassDefinition owner) { }
        public bool SupportsLocking { get; set; }
        public bool SupportsLongTransactions { get; set; }
    }

    public abstract class ClassDefinition : SchemaElement
    {
        private ClassDefinition _baseClass;
        private bool _isAbstract;

        protected ClassDefinition(string name, string description) : base(name, description)
        {
            Properties = new PropertyDefinitionCollection(this);
            IdentityProperties = new DataPropertyDefinitionCollection(this);
            UniqueConstraints = new UniqueConstraintCollection();
        }

        public abstract ClassType ClassType { get; }

        public ClassDefinition BaseClass
        {
            get { return _baseClass; }
            set { _baseClass = value; SetChanged(); }
        }

        public bool IsAbstract
        {
            get { return _isAbstract; }
            set { _isAbstract = value; SetChanged(); }
        }

        public PropertyDefinitionCollection Properties { get; private set; }

        public DataPropertyDefinitionCollection IdentityProperties { get; private set; }

        public UniqueConstraintCollection UniqueConstraints { get; private set; }

        public ClassCapabilities Capabilities { get; set; }

        /// <summary>The properties inherited from the base classes, base-most first.</summary>
        public List<PropertyDefinition> BaseProperties
        {
            get
            {
                var list = new List<PropertyDefinition>();
                if (_baseClass != null)
                {
                    list.AddRange(_baseClass.BaseProperties);
                    list.AddRange(_baseClass.Properties);
                }
                return list;
            }
        }

        /// <summary>Own and inherited properties.</summary>
        public List<PropertyDefinition> AllProperties
        {
            get
            {
                var list = BaseProperties;
                list.AddRange(Properties);
                return list;
            }
        }

        public override void AcceptChanges()
        {
            if (ElementState == SchemaElementState.Deleted) return;
            Properties.AcceptChanges();
            base.AcceptChanges();
        }
    }

    public class Class : ClassDefinition
    {
        public Class(string name, string description) : base(name, description) { }
        public override ClassType ClassType { get { return ClassType.NonFeatureClass; } }
    }

    public class FeatureClass : ClassDefinition
    {
        private GeometricPropertyDefinition _geometry;

        public FeatureClass(string name, string description) : base(name, description) { }

        public override ClassType ClassType { get { return ClassType.FeatureClass; } }

        public GeometricPropertyDefinition GeometryProperty
        {
            get
            {
                if (_geometry == null && BaseClass is FeatureClass) return ((FeatureClass)BaseClass).GeometryProperty;
                return _geometry;
            }
            set { _geometry = value; SetChanged(); }
        }
    }

    public class PropertyDefinitionCollection : SchemaElementCollection<PropertyDefinition>
    {
        public PropertyDefinitionCollection(SchemaElement parent) : base(parent, true) { }
    }

    /// <summary>References to data properties held elsewhere (identity, unique constraint); it does not re-parent them.</summary>
    public class DataPropertyDefinitionCollection : SchemaElementCollection<DataPropertyDefinition>
    {
        public DataPropertyDefinitionCollection(SchemaElement parent) : base(parent, false) { }
    }

    public abstract class PropertyDefinition : SchemaElement
    {
        private bool _isSystem;

        protected PropertyDefinition(string name, string description) : base(name, description) { }

        public abstract PropertyType PropertyType { get; }

        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem = value; SetChanged(); }
        }
    }

    public class DataPropertyDefinition : PropertyDefinition
    {
        public DataPropertyDefinition(string name, string description) : base(name, description)
        {
            DataType = DataType.DataType_String;
            Nullable = true;
            DefaultValue = "";
        }

        public override PropertyType PropertyType { get { return PropertyType.PropertyType_DataProperty; } }
        private DataType _dataType;
        public DataType DataType { get { return _dataType; } set { Set(ref _dataType, value); } }
        private int _length;
        public int Length { get { return _length; } set { Set(ref _length, value); } }
        private int _precision;
        public int Precision { get { return _precision; } set { Set(ref _precision, value); } }
        private int _scale;
        public int Scale { get { return _scale; } set { Set(ref _scale, value); } }
        private bool _nullable;
        public bool Nullable { get { return _nullable; } set { Set(ref _nullable, value); } }
        private bool _readOnly;
        public bool ReadOnly { get { return _readOnly; } set { Set(ref _readOnly, value); } }
        private bool _isAutoGenerated;
        public bool IsAutoGenerated { get { return _isAutoGenerated; } set { Set(ref _isAutoGenerated, value); } }
        private string _defaultValue;
        public string DefaultValue { get { return _defaultValue; } set { Set(ref _defaultValue, value); } }
        private PropertyValueConstraint _valueConstraint;
        public PropertyValueConstraint ValueConstraint { get { return _valueConstraint; } set { Set(ref _valueConstraint, value); } }
    }

    public class GeometricPropertyDefinition : PropertyDefinition
    {
        public GeometricPropertyDefinition(string name, string description) : base(name, description)
        {
            GeometryTypes = (int)(GeometricType.Point | GeometricType.Curve | GeometricType.Surface);
            SpatialContextAssociation = "";
        }

        public override PropertyType PropertyType { get { return PropertyType.PropertyType_GeometricProperty; } }
        /// <summary>Bit set of GeometricType values.</summary>
        private int _geometryTypes;
        public int GeometryTypes { get { return _geometryTypes; } set { Set(ref _geometryTypes, value); } }
        private bool _hasElevation;
        public bool HasElevation { get { return _hasElevation; } set { Set(ref _hasElevation, value); } }
        private bool _hasMeasure;
        public bool HasMeasure { get { return _hasMeasure; } set { Set(ref _hasMeasure, value); } }
        private bool _readOnly;
        public bool ReadOnly { get { return _readOnly; } set { Set(ref _readOnly, value); } }
        private string _spatialContextAssociation;
        public string SpatialContextAssociation { get { return _spatialContextAssociation; } set { Set(ref _spatialContextAssociation, value); } }
    }

    public class ObjectPropertyDefinition : PropertyDefinition
    {
        public ObjectPropertyDefinition(string name, string description) : base(name, description) { }

        public override PropertyType PropertyType { get { return PropertyType.PropertyType_ObjectProperty; } }
        private ClassDefinition _class;
        public ClassDefinition Class { get { return _class; } set { Set(ref _class, value); } }
        private DataPropertyDefinition _identityProperty;
        public DataPropertyDefinition IdentityProperty { get { return _identityProperty; } set { Set(ref _identityProperty, value); } }
        private ObjectType _objectType;
        public ObjectType ObjectType { get { return _objectType; } set { Set(ref _objectType, value); } }
        private OrderType _orderType;
        public OrderType OrderType { get { return _orderType; } set { Set(ref _orderType, value); } }
    }

    public class AssociationPropertyDefinition : PropertyDefinition
    {
        public AssociationPropertyDefinition(string name, string description) : base(name, description)
        {
            IdentityProperties = new DataPropertyDefinitionCollection(null);
            ReverseIdentityProperties = new DataPropertyDefinitionCollection(null);
            DeleteRule = DeleteRule.DeleteRule_Break;
            Multiplicity = "m";
            ReverseMultiplicity = "0";
            ReverseName = "";
        }

        public override PropertyType PropertyType { get { return PropertyType.PropertyType_AssociationProperty; } }
        private ClassDefinition _associatedClass;
        public ClassDefinition AssociatedClass { get { return _associatedClass; } set { Set(ref _associatedClass, value); } }
        public DataPropertyDefinitionCollection IdentityProperties { get; private set; }
        public DataPropertyDefinitionCollection ReverseIdentityProperties { get; private set; }
        private string _reverseName;
        public string ReverseName { get { return _reverseName; } set { Set(ref _reverseName, value); } }
        private DeleteRule _deleteRule;
        public DeleteRule DeleteRule { get { return _deleteRule; } set { Set(ref _deleteRule, value); } }
        private bool _lockCascade;
        public bool LockCascade { get { return _lockCascade; } set { Set(ref _lockCascade, value); } }
        private bool _isReadOnly;
        public bool IsReadOnly { get { return _isReadOnly; } set { Set(ref _isReadOnly, value); } }
        private string _multiplicity;
        public string Multiplicity { get { return _multiplicity; } set { Set(ref _multiplicity, value); } }
        private string _reverseMultiplicity;
        public string ReverseMultiplicity { get { return _reverseMultiplicity; } set { Set(ref _reverseMultiplicity, value); } }
    }

    public class UniqueConstraint
    {
        public UniqueConstraint() { Properties = new DataPropertyDefinitionCollection(null); }
        public DataPropertyDefinitionCollection Properties { get; private set; }
    }

    public class UniqueConstraintCollection : IEnumerable<UniqueConstraint>, IEnumerable
    {
        private readonly List<UniqueConstraint> _items = new List<UniqueConstraint>();
        public int Count { get { return _items.Count; } }
        public int Add(UniqueConstraint item) { _items.Add(item); return _items.Count - 1; }
        public void Clear() { _items.Clear(); }
        public IEnumerator<UniqueConstraint> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public abstract class PropertyValueConstraint
    {
        public abstract PropertyValueConstraintType ConstraintType { get; }
    }

    public class PropertyValueConstraintRange : PropertyValueConstraint
    {
        public PropertyValueConstraintRange() { MinInclusive = true; MaxInclusive = true; }
        public override PropertyValueConstraintType ConstraintType { get { return PropertyValueConstraintType.Range; } }
        public DataValue MinValue { get; set; }
        public DataValue MaxValue { get; set; }
        public bool MinInclusive { get; set; }
        public bool MaxInclusive { get; set; }
    }

    public class DataValueCollection : List<DataValue> { }

    public class PropertyValueConstraintList : PropertyValueConstraint
    {
        public PropertyValueConstraintList() { ConstraintList = new DataValueCollection(); }
        public override PropertyValueConstraintType ConstraintType { get { return PropertyValueConstraintType.List; } }
        public DataValueCollection ConstraintList { get; private set; }
    }
}
