/*
 * Models one class of an FDO schema as a node in the schema editor tree, plus the providers,
 * geometry-type editor and type converters used by the editor's property grid. FeatureClass keeps
 * editable state in its own fields: name, base class, identity names, unique-constraint name
 * lists, and locking and long-transaction flags. Dialog edits land there through Update(params).
 * The explicit conversion to ClassDefinition lazily builds or refreshes a cached FDO feature class
 * or plain class, chosen by the class type, through the static Update overloads. Geometry types
 * are carried as a bitmask (1 point, 2 curve, 4 surface, 8 solid) that CompositeGeometryType
 * formats and GeometryTypesEditor edits.
 */
using System; 
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Autodesk.Gis.Fdo.Common;
using Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using Autodesk.GeoSpatialManager.GMBase;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Tree item for one schema class. Its children are Property items, its parent is the schema
    /// item, and the schema's parent is treated as the store when base classes are looked up by
    /// path.
    /// </summary>
    public class FeatureClass : Item
    {
        /// <summary>
        /// Logical name limit, checked in ValidateName only after the base validation has passed.
        /// </summary>
        public const int LOGICAL_MAX_NAME = 200;
        public const int PHYSICAL_MAX_NAME_Oracle = 30;
        public const int PHYSICAL_MAX_NAME_SqlServer = 128;
        public const int PHYSICAL_MAX_NAME_MySql = 64;
        /// <summary>
        /// Per-instance physical name limit chosen in the constructor from the provider type: 30
        /// for Oracle, 128 for SQL Server, 64 for MySQL.
        /// </summary>
        public Int32 PHYSICAL_MAX_NAME;

        /// <summary>
        /// An error from the base check is returned unchanged. Only a name that passes it is
        /// length-checked after trimming, so a 201-character name gives ErrTooLong, while
        /// surrounding spaces do not count toward the limit.
        /// </summary>
        public override NameValidatingError ValidateName(string input)
        {
            NameValidatingError error = base.ValidateName(input);
            if ((error == NameValidatingError.ErrNoError) && (input.Trim().Length > LOGICAL_MAX_NAME))
            { 
                return NameValidatingError.ErrTooLong; 
            }
            return error;
        }
        /// <summary>
        /// Same pattern as ValidateName but against the provider's physical limit; for example, a
        /// 31-character trimmed name under Oracle gives ErrTooLong.
        /// </summary>
        public override NameValidatingError ValidatePhysicalElementName(string input)
        {
            NameValidatingError error = base.ValidatePhysicalElementName(input);
            if ((error == NameValidatingError.ErrNoError) && (input.Trim().Length > PHYSICAL_MAX_NAME))
            {
                return NameValidatingError.ErrTooLong; 
            }
            return error;
        }
        /// <summary>
        /// Cached FDO objects. _type decides which one Update, UnchangedFdoClass, InternalClear and
        /// the explicit conversion use; the other one is kept but ignored.
        /// </summary>
        private Autodesk.Gis.Fdo.Schema.FeatureClass _feature = null;
        private OvClassDefinition _ovClassDefinition = null;
        private Autodesk.Gis.Fdo.Schema.Class _nonfeature = null;
        /// <summary>
        /// Physical mapping settings. Update(params) replaces them with a copy, and
        /// IsPhysicalMappingModified follows that copy.
        /// </summary>
        private ClassPhysicalSettings _classPhysicalSettings;
        public ClassPhysicalSettings ClassPhysicalSettings
        {
            get { return _classPhysicalSettings; }
            set { _classPhysicalSettings = value; }
        }
        public OvClassDefinition OvClassDefinition
        {
            get { return _ovClassDefinition; }
        }
        /// <summary>
        /// Defaults to a feature class until the loading constructor or an edit sets the real type.
        /// </summary>
        private Autodesk.Gis.Fdo.Schema.ClassType _type = Autodesk.Gis.Fdo.Schema.ClassType.ClassType_Feature;
        /// <summary>
        /// Either "Schema.Class" or a bare class name. In the static Update, a bare name is
        /// qualified with the parent schema's name.
        /// </summary>
        private string _baseClass = "";
        /// <summary>
        /// Identity property names. They are resolved to Property items by path each time the FDO
        /// definition is rebuilt.
        /// </summary>
        private List<string> _identifierProperties = new List<string>();
        public string BaseClass
        {
            get { return _baseClass; }
            set { _baseClass = value; }
        }
        public List<string> IdentifierProperties
        {
            get { return _identifierProperties; }
        }
        /// <summary>
        /// Each inner list holds the property names of one unique constraint.
        /// </summary>
        private List<List<string>> _uniqueConstraints = new List<List<string>>();
        public List<List<string>> UniqueConstraints
        {
            get { return _uniqueConstraints; }
        }
        private bool _isAbstract = false;
        /// <summary>
        /// Both flags are overwritten in the constructor with the provider's locking and
        /// long-transaction support.
        /// </summary>
        private bool _isLock = true;
        private bool _isLongTrans = true;

        /// <summary>
        /// New classes start with default physical settings and with locking and long transactions
        /// set to whatever the provider supports.
        /// </summary>
        public FeatureClass(Item parent, string name, string desc, bool created) : base(parent, name, desc, created)
        {
            if (SchemaEditorForm.ProviderType == GMSchemaEditor.SchemaEditorForm.FdoProviderType.Oracle)
                PHYSICAL_MAX_NAME = PHYSICAL_MAX_NAME_Oracle;
            else if (SchemaEditorForm.ProviderType == GMSchemaEditor.SchemaEditorForm.FdoProviderType.SqlServer)
                PHYSICAL_MAX_NAME = PHYSICAL_MAX_NAME_SqlServer;
            else if (SchemaEditorForm.ProviderType == GMSchemaEditor.SchemaEditorForm.FdoProviderType.MySql)
                PHYSICAL_MAX_NAME = PHYSICAL_MAX_NAME_MySql;
            _classPhysicalSettings = ClassPhysicalSettings.GetDefaultClassPhysicalSettings();
            _isLock = SchemaEditorForm.ProviderCapabilities.SupportLocking;
            _isLongTrans = SchemaEditorForm.ProviderCapabilities.SupportLongTransaction;
        }

        public override ItemTreeNode CreateTreeNode()
        {
            return new FeatureClassNode(this);
        }

        /// <summary>
        /// Positional arguments: 0 name, 1 description, 2 class type, 3 base class, 4 abstract, 5
        /// identity names, 6 unique constraints, 7 lock, 8 long transaction, and the last element
        /// physical settings. Setting Name first can cascade a rename through the store. The
        /// identity and constraint lists are copied element by element, so the caller's lists are
        /// not shared.
        /// </summary>
        public void Update(params object[] args)
        {
            string oldname = this.Name;
            this.Name = (string)args[0];
            this.Description = (string)args[1];
            this.Type = (Autodesk.Gis.Fdo.Schema.ClassType)args[2];
            this.BaseClass = (string)args[3];
            this.IsAbstract = (bool)args[4];
            this.IdentifierProperties.Clear();
            List<string> identifierName = (List<string>)args[5];
            foreach (string propertyname in identifierName)
                this.IdentifierProperties.Add(propertyname);

            // Syncs each data property's InternalIdentifier flag with the new identity list, and
            // refreshes the nullable attribute of properties that became identifiers. Every child
            // is cast to Property, so a child of another type would throw InvalidCastException.
            foreach (Item item in this.Children)
            {
                Property property = (Property)item;
                if (property.Properties is DataPropertyAttributesCollection)
                {
                    if (this.IdentifierProperties.Contains(property.Name))
                    {
                        (property.Properties as DataPropertyAttributesCollection).InternalIdentifier = true;
                        property.UpdateNullableAttribute();
                    }
                    else
                        (property.Properties as DataPropertyAttributesCollection).InternalIdentifier = false;
                }
            }
            this.UniqueConstraints.Clear();
            List<List<string>> uniqueConstraints = (List<List<string>>)args[6];
            foreach (List<string> uniqueconstraint in uniqueConstraints)
            {
                List<string> collection = new List<string>();
                foreach (string uniquename in uniqueconstraint)
                    collection.Add(uniquename);
                this.UniqueConstraints.Add(collection);
            }
            this.IsLock = (bool)args[7];
            this.IsLongTrans = (bool)args[8];
            this.IsModified = true;
            // Physical settings are read from the last argument, not from a fixed index, and are
            // copied rather than referenced. The physical-mapping flag is taken from the copy.
            _classPhysicalSettings = ClassPhysicalSettings.CopyFrom((ClassPhysicalSettings)args[args.Length - 1]);
            IsPhysicalMappingModified = _classPhysicalSettings.IsPhysicalMappingChanged;
        }
        /// <summary>
        /// Runs after Update(clsdef, cls) has synced the properties. For example, with children A
        /// (geometric), B (data) and C (geometric) and no current geometry property, C becomes the
        /// geometry property.
        /// </summary>
        public static void UpdateGeometric(Autodesk.Gis.Fdo.Schema.FeatureClass feature, 
            FeatureClass cls)
        {
            // The designated geometry property stays while it is one of the class's geometric
            // properties. Otherwise the last one in child order becomes the geometry property;
            // with none, it is cleared to null.
            Autodesk.Gis.Fdo.Schema.GeometricPropertyDefinition result = null;
            foreach (Item item in cls.Children)
            {
                Property property = (Property)item;
                Autodesk.Gis.Fdo.Schema.PropertyDefinition PropDef = (Autodesk.Gis.Fdo.Schema.PropertyDefinition)property;
                Autodesk.Gis.Fdo.Schema.GeometricPropertyDefinition geometricProp = PropDef as Autodesk.Gis.Fdo.Schema.GeometricPropertyDefinition;
                if (geometricProp != null)
                {
                    if (geometricProp == feature.GeometryProperty)
                        return;
                    result = geometricProp;
                }
            }
            feature.GeometryProperty = result;
        }
        /// <summary>
        /// Copies editor state into the FDO definition. The base class "Roads" in schema "S"
        /// becomes "S.Roads" and is split on '.' into schema and class. It is looked up under the
        /// store, and the explicit conversion can build that base class's definition in turn.
        /// </summary>
        public static void Update(Autodesk.Gis.Fdo.Schema.ClassDefinition clsdef, FeatureClass cls)
        {
            clsdef.Name = cls.Name;
            clsdef.Description = cls.Description;
            // Try to locate base class 
            string fullname, schemaname, classname;
            if (cls._baseClass.IndexOf(".") == -1)
            {
                fullname = cls.Parent.Name + "." + cls._baseClass;
            }
            else
            {
                fullname = cls._baseClass;
            }
            Schema.Split(fullname, '.', out schemaname, out classname);
                        
            clsdef.BaseClass = (Autodesk.Gis.Fdo.Schema.ClassDefinition)LocateClass (cls.Parent.Parent, schemaname,classname);
            clsdef.IsAbstract = cls._isAbstract;
            // Adds child properties that are not in the definition yet; the Contains check keeps
            // repeated updates from adding duplicates.
            foreach (Item item in cls.Children)
            {
                Property property = (Property)item;
                Autodesk.Gis.Fdo.Schema.PropertyDefinition proPropertyDef = (Autodesk.Gis.Fdo.Schema.PropertyDefinition)property;
                if (!clsdef.Properties.Contains(proPropertyDef))
                    clsdef.Properties.Add(proPropertyDef);
            }
            // FDO properties with no matching child are marked with Delete() rather than removed,
            // so the index loop is not shifted by removals.
            for (int i = 0; i < clsdef.Properties.Count; i++)
            {
                Autodesk.Gis.Fdo.Schema.PropertyDefinition req = null;
                foreach (Item item in cls.Children)
                {
                    Property property = (Property)item;
                    Autodesk.Gis.Fdo.Schema.PropertyDefinition proPropertyDef = (Autodesk.Gis.Fdo.Schema.PropertyDefinition)property;
                    if (proPropertyDef.Equals(clsdef.Properties[i]))
                    {
                        req = proPropertyDef;
                        break;
                    }
                }
                if (req == null)
                    clsdef.Properties[i].Delete(); 
            }
            // Identity properties and unique constraints are rebuilt from names on every update.
            // Each name is found by path under this class and cast to DataPropertyDefinition, so a
            // name that resolves to a non-data property throws InvalidCastException.
            clsdef.IdentityProperties.Clear(); 
            foreach (string Name in cls._identifierProperties)
            {
                Autodesk.Gis.Fdo.Schema.DataPropertyDefinition dpd = (Autodesk.Gis.Fdo.Schema.DataPropertyDefinition) (Autodesk.Gis.Fdo.Schema.PropertyDefinition) LocateProperty (cls, Name);
                clsdef.IdentityProperties.Add(dpd); 
            }
            clsdef.UniqueConstraints.Clear(); 
            foreach (List<string> uC in cls._uniqueConstraints)
            {
                    Autodesk.Gis.Fdo.Schema.UniqueConstraint newc = new Autodesk.Gis.Fdo.Schema.UniqueConstraint();
                    foreach (string Name in uC)
                    {
                        newc.Properties.Add ((Autodesk.Gis.Fdo.Schema.DataPropertyDefinition) (Autodesk.Gis.Fdo.Schema.PropertyDefinition) LocateProperty (cls, Name));
                    }
                    clsdef.UniqueConstraints.Add(newc);
            }
            // Capabilities must already exist here; Update(cls) creates them before calling this
            // overload.
            clsdef.Capabilities.SupportsLocking = cls._isLock;
            clsdef.Capabilities.SupportsLongTransactions = cls._isLongTrans;
        }

        /// <summary>
        /// Creates the wrapper matching _type on first use and ensures it has capabilities. It then
        /// syncs, and for feature classes fixes the geometry property after the properties are in
        /// place, because UpdateGeometric compares against them. IsModified is cleared afterwards.
        /// </summary>
        public static void Update(FeatureClass cls)
        {
            if (cls._type == Autodesk.Gis.Fdo.Schema.ClassType.ClassType_Feature)
            {
                if (cls._feature == null)
                {
                    cls._feature = new Autodesk.Gis.Fdo.Schema.FeatureClass(cls.Name, cls.Description);
                }
                if (cls._feature.Capabilities == null)
                    cls._feature.Capabilities = new Autodesk.Gis.Fdo.Schema.ClassCapabilities(cls._feature);

                Update(cls._feature,cls);
                UpdateGeometric(cls._feature,cls ); 
            }
            else
            {
                if (cls._nonfeature == null)
                    cls._nonfeature = new Autodesk.Gis.Fdo.Schema.Class(cls.Name, cls.Description);
                if (cls._nonfeature.Capabilities == null)
                    cls._nonfeature.Capabilities = new Autodesk.Gis.Fdo.Schema.ClassCapabilities(cls._nonfeature);
                Update(cls._nonfeature, cls); 
            }
            cls.IsModified = false; 
        }
        /// <summary>
        /// Returns the cached wrapper for the current type without syncing edits, and null if no
        /// wrapper has been built or loaded yet.
        /// </summary>
        public Autodesk.Gis.Fdo.Schema.ClassDefinition UnchangedFdoClass
        {
            get 
            {
                if (this._type == Autodesk.Gis.Fdo.Schema.ClassType.ClassType_Feature)
                {
                    return _feature;
                }
                else
                {
                    return _nonfeature;
                }
            }
        }
        /// <summary>
        /// Null converts to null. Otherwise the wrapper is rebuilt only when none exists yet or
        /// IsCascadModified is set; in all other cases the cached object is returned as it is.
        /// </summary>
        public static explicit operator Autodesk.Gis.Fdo.Schema.ClassDefinition(FeatureClass cls)
        {
            if (cls == null)
                return null; 
            if (cls._type == Autodesk.Gis.Fdo.Schema.ClassType.ClassType_Feature)
            {
                if (cls._feature == null || cls.IsCascadModified)
                {
                    Update(cls);
                }
                return cls._feature; 
            }
            if (cls._nonfeature == null || cls.IsCascadModified )
            {
                Update(cls);
            }
            return cls._nonfeature; 
        }

        /// <summary>
        /// Loads an existing FDO class. The chained constructor has already applied provider
        /// defaults, which the values read from the class and its override definition then replace.
        /// </summary>
        public FeatureClass(Item parent, Autodesk.Gis.Fdo.Schema.ClassDefinition cls, 
            OvClassDefinition ovClassDef, bool isCreated)
            : this (parent, cls.Name, cls.Description, isCreated )
        {
            if (SchemaEditorForm.ProviderType == GMSchemaEditor.SchemaEditorForm.FdoProviderType.Oracle)
                PHYSICAL_MAX_NAME = PHYSICAL_MAX_NAME_Oracle;
            else if (SchemaEditorForm.ProviderType == GMSchemaEditor.SchemaEditorForm.FdoProviderType.SqlServer)
                PHYSICAL_MAX_NAME = PHYSICAL_MAX_NAME_SqlServer;
            else if (SchemaEditorForm.ProviderType == GMSchemaEditor.SchemaEditorForm.FdoProviderType.MySql)
                PHYSICAL_MAX_NAME = PHYSICAL_MAX_NAME_MySql;
            _ovClassDefinition = ovClassDef;
            // Physical settings come from the override class definition, falling back to defaults
            // when none can be derived.
            _classPhysicalSettings = PhysicalMappingUI.GetClassPhysicalMappingSetting(ovClassDef);
            if (_classPhysicalSettings == null)
                _classPhysicalSettings = ClassPhysicalSettings.GetDefaultClassPhysicalSettings();
            
            // The loaded object is cached in whichever wrapper field its runtime type matches, so
            // later conversions return it instead of building a new one.
            if (cls is Autodesk.Gis.Fdo.Schema.Class)
                this._nonfeature = (Autodesk.Gis.Fdo.Schema.Class)cls;
            if (cls is Autodesk.Gis.Fdo.Schema.FeatureClass)
                this._feature = (Autodesk.Gis.Fdo.Schema.FeatureClass)cls;
            this._type = cls.ClassType;
            // Stored in the same "Schema.Class" or bare form that the static Update parses back.
            if (cls.BaseClass != null)
            {
                if (cls.BaseClass.Parent != null)
                    this._baseClass = cls.BaseClass.Parent.Name + "." + cls.BaseClass.Name;
                else
                    this._baseClass = cls.BaseClass.Name;
            }
            this._isAbstract = cls.IsAbstract;
            foreach (Autodesk.Gis.Fdo.Schema.DataPropertyDefinition identity in cls.IdentityProperties)
            {
                this.IdentifierProperties.Add(identity.Name);
            }
            
            foreach (Autodesk.Gis.Fdo.Schema.UniqueConstraint unique in cls.UniqueConstraints)
            {
                List<string> constraint = new List<string>();
                foreach (Autodesk.Gis.Fdo.Schema.DataPropertyDefinition property in unique.Properties)
                {
                    constraint.Add(property.Name);
                }
                _uniqueConstraints.Add(constraint);
            }
            // Each FDO property becomes a child Property with its matching override definition.
            // The new Property is not kept here; its constructor receives this class as parent.
            foreach (Autodesk.Gis.Fdo.Schema.PropertyDefinition def in cls.Properties)
            {
                IOvPropertyDefinition ovPropDef = PhysicalMappingUtil.GetOvPropertyDefinition(ovClassDef, def.Name);
                new Property(this, def, ovPropDef, isCreated);
            }
            // Adjust capabilities
            if (cls.Capabilities != null)
            {
                this._isLongTrans = cls.Capabilities.SupportsLongTransactions;
                this._isLock = cls.Capabilities.SupportsLocking;
            }
        }
        // Clone this class definition.
        public FeatureClass Clone(bool isDeepClone)
        {
            FeatureClass newClass = new FeatureClass(null ,
                this.Name, this.Description, false);
            newClass.Type = this.Type;
            newClass.BaseClass = this.BaseClass;
            newClass.IsAbstract = this.IsAbstract;
            newClass.IsLock = this.IsLock;
            newClass.IsLongTrans = this.IsLongTrans;
            if (isDeepClone)
            {
                foreach (Item item in this.Children)
                {
                    Property property = (Property)item;
                    Property cloneProperty = property.Clone();
                    cloneProperty.Attach(newClass);
                }
                // copy identifier properties
                foreach (string identifier in this.IdentifierProperties)
                    newClass._identifierProperties.Add(identifier);
                // copy unique constraints  
                foreach (
                    List<string> uniqueConstraint in this._uniqueConstraints)
                {
                    List<string> constraint = new List<string>();
                    foreach (string uniqueProperty in uniqueConstraint)
                        constraint.Add((string)uniqueProperty.Clone());
                    newClass._uniqueConstraints.Add(constraint);
                }
            }
            else
            {
                newClass._identifierProperties = _identifierProperties;
                newClass._uniqueConstraints = _uniqueConstraints;
                newClass._classPhysicalSettings = ClassPhysicalSettings.CopyFrom(this._classPhysicalSettings);
            }
            
            return newClass;
        }

        /// <summary>
        /// Copies scalar settings and takes the clone's lists by reference. Children and physical
        /// settings are left unchanged. Assigning Name can cascade a rename.
        /// </summary>
        public void CopyFrom(FeatureClass clone)
        {
            this.Name = clone.Name;
            this.Description = clone.Description;
            this.Type = clone.Type;
            this.BaseClass = clone.BaseClass;
            this.IsAbstract = clone.IsAbstract;
            this.IsLock = clone.IsLock;
            this.IsLongTrans = clone.IsLongTrans;
            this._identifierProperties = clone._identifierProperties;
            this._uniqueConstraints = clone._uniqueConstraints;
        }

        public Autodesk.Gis.Fdo.Schema.ClassType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public bool IsAbstract
        {
            get
            {
                return _isAbstract;
            }
            set
            {
                _isAbstract = value; 
            }
        }
        // The following 2 options only matter for Oracle and Sql Server
        public bool IsLock
        {
            get { return _isLock; }
            set { _isLock = value; }
        }
        public bool IsLongTrans
        {
            get { return _isLongTrans; }
            set { _isLongTrans = value; }
        }

        /// <summary>
        /// Resolves a class by appending its name to the given parent's dot-separated path.
        /// </summary>
        private FeatureClass LocateBaseClass(Item parent, Autodesk.Gis.Fdo.Schema.ClassDefinition cls)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(parent.GetPath('.'));
            sb.Append('.');
            sb.Append(cls.Name);
            return (FeatureClass)Item.LocateItem(sb.ToString());
        }

        /// <summary>
        /// A rename cascades through the store only when the class sits under a schema inside a
        /// store and the name actually changes; renaming "A" to "A" does nothing extra.
        /// </summary>
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                string oldName = base.Name;
                base.Name = value;
                if ((Parent != null) && (Parent.Parent != null) && oldName != value)
                {
                    Schema.UpdateClassCascade(Parent.Parent, Parent.Name, oldName, value );
                }
            }
        }
        // Detach this feature class from its parent.
        public override void Detach()
        {
                Item parent = this.Parent;
                string name = this.Name;
                if (IsCreated == false)
                {
                    if ((parent != null) && (parent is Schema))
                    {
                        Schema sch = (Schema)parent;
                        sch.InternalClear(name);
                    }
                }
                base.Detach();
                if (parent != null && parent.Parent != null)
                {
                     Schema.DeleteClassCascade(parent.Parent, parent.Name, name); 
                }
            
        }
        
        /// <summary>
        /// Clear this property's attributes and references. In OO, it is  called destructor.
        /// </summary>
        public void InternalClear(Property property)
        {
            Autodesk.Gis.Fdo.Schema.ClassDefinition wrapper = null;
            if (_type == Autodesk.Gis.Fdo.Schema.ClassType.ClassType_Feature)
                wrapper = _feature;
            else
                wrapper = _nonfeature;
            // cut off relationship with wrapper
            if (wrapper != null)
            {
                Autodesk.Gis.Fdo.Schema.PropertyDefinition pd = (Autodesk.Gis.Fdo.Schema.PropertyDefinition)property;
                if (pd is Autodesk.Gis.Fdo.Schema.DataPropertyDefinition)
                {
                    Autodesk.Gis.Fdo.Schema.DataPropertyDefinition dpd = (Autodesk.Gis.Fdo.Schema.DataPropertyDefinition)pd;
                    foreach (Autodesk.Gis.Fdo.Schema.UniqueConstraint unique in wrapper.UniqueConstraints)
                    {
                        if (unique.Properties.Contains(dpd))
                        {
                            unique.Properties.Remove(dpd);
                        }
                    }
                    if (wrapper.IdentityProperties.Contains(dpd))
                    {
                        wrapper.IdentityProperties.Remove(dpd);
                    }
                }
                if (pd is Autodesk.Gis.Fdo.Schema.GeometricPropertyDefinition && wrapper is Autodesk.Gis.Fdo.Schema.FeatureClass)
                {
                    Autodesk.Gis.Fdo.Schema.FeatureClass gpd = (Autodesk.Gis.Fdo.Schema.FeatureClass)wrapper;
                    Autodesk.Gis.Fdo.Schema.GeometricPropertyDefinition childProperty = (Autodesk.Gis.Fdo.Schema.GeometricPropertyDefinition)pd;
                    if (childProperty.Equals(gpd.GeometryProperty))
                    {
                        gpd.GeometryProperty = null;
                    }
                }
                if (wrapper.Properties.Contains(pd))
                {
                    wrapper.Properties.Remove(pd);
                }
            }
        }

        /// <summary>
        /// Call back of visitor design pattern
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return visitor.VisitFeatureClass(this, mode, args);
        }
        
        /// <summary>
        /// Returns possible commands for Context menu.
        /// </summary>
        /// <returns></returns>
        public override string[] EnumerateCommands()
        {
            return new string[]{"Property.New",
						"Class.Delete",
						"Class.Edit"};
        }
        public override string ChildTypeName
        {
            get
            {
                return LocalizedStrings.GetString("Default.PropertyName");
            }
        }
        /// <summary>
        /// Builds the class's dot-separated path plus "." plus the property name, and looks the
        /// item up globally. The result is cast to Property, so a non-Property item at that path
        /// throws.
        /// </summary>
        public static Property LocateProperty(FeatureClass feature, string name)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(feature.GetPath('.'));
            sb.Append('.');
            sb.Append(name);
            return (Property)Item.LocateItem(sb.ToString()); 
        }
        /// <summary>
        /// Path is the store path, then the schema name, then the class name, joined by '.'; a
        /// match is cast to FeatureClass.
        /// </summary>
        public static FeatureClass LocateClass(Item store, string parentSchema, string cls)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(store.GetPath('.'));
            sb.Append('.');
            sb.Append(parentSchema);
            sb.Append('.');
            sb.Append(cls);
            return (FeatureClass)Item.LocateItem(sb.ToString()); 
        }
    }

    /// <summary>
    /// Base for provider items. Providers are always created with created set to true and only add
    /// a changeable driver string.
    /// </summary>
    public abstract class Provider : Item
    {
        private string driver;
        protected Provider(Item parent, string name, string desc, string driver)
            : base(parent,name,desc, true)
        {
            this.driver = driver;
        }
        public string DriverString
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
            }
        }
    }

    /// <summary>
    /// Provider item for file-based data. Its format string is shown as the child type name, and it
    /// offers only the connect command.
    /// </summary>
    public class FileBasedProvider : Provider
    {
        private string m_format;

        public override ItemTreeNode CreateTreeNode()
        {
            return new FileBasedProviderNode(this);
        }

        public FileBasedProvider(Item parent, 
            string name,
            string desc,
            string format,
            string driver)
            : base(parent,name,desc, driver)
        {
            m_format = format;
        }
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return visitor.VisitFileBasedProvider(this, mode, args);
        }
        public override string [] EnumerateCommands()
        {
            return new string [] {"DataResource.Connect"}; 
        }
        public override string ChildTypeName
        {
            get
            {
                return this.Format;
            }
        }
        public string Format
        {
            get
            {
                return m_format;
            }
        }
    }

    #region Editor and TypeConvertor about geometry type of GeomertyProperty, SRID of GeometryProperty

    // Compared with enum editor, a style in PropertyGrid, this geometry editor allows combinations of types, not only a single type is accepted.
    public class GeometryTypesEditor : UITypeEditor
    {
        /// <summary>
        /// Opens as a drop-down under the property grid cell.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Acts only when the editor service exists and the value is exactly CompositeGeometryType;
        /// anything else is returned untouched.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (wfes != null && value != null && value.GetType() == typeof(CompositeGeometryType))
            {
                // each geometry type is mapped to its bit position in the type mask
                List<string> contents = new List<string>();
                Dictionary<string, int> dictionary = new Dictionary<string, int>();
                if (SchemaEditorForm.ProviderCapabilities.SupportPoint)
                {
                    string res = LocalizedStrings.GetString("GeomList.Point");
                    contents.Add(res);
                    dictionary.Add(res, 0);
                }
                if (SchemaEditorForm.ProviderCapabilities.SupportCurve)
                {
                    string res = LocalizedStrings.GetString("GeomList.Curve");
                    contents.Add(res);
                    dictionary.Add(res, 1);
                }
                if (SchemaEditorForm.ProviderCapabilities.SupportSurface)
                {
                    string res = LocalizedStrings.GetString("GeomList.Surface");
                    contents.Add(res);
                    dictionary.Add(res, 2);
                }
                // Preselects supported types whose bit is set. For example, mask 5 with all three
                // types supported preselects Point and Surface; bits for unlisted types, such as
                // solid (8), are not carried into the new mask.
                CompositeGeometryType origin = (CompositeGeometryType)value;
                Int32 oldType = origin.Types;

                List<string> originTypes = new List<string>();
                foreach (string i in contents)
                {
                    if (((oldType & (Int32)Math.Pow(2, dictionary[i])) != 0))
                    {
                        originTypes.Add(i);
                    }
                }

                StringsPickerEditorControl editorControl = new StringsPickerEditorControl();
                editorControl.SetContent(contents, originTypes);
                wfes.DropDownControl(editorControl);
                List<string> selected = editorControl.SelectedStrings;
                
                // build type number
                Int32 newType = 0;
                foreach (string i in selected)
                {
                    int temp = dictionary[i];
                    newType += (Int32)Math.Pow(2, temp);
                }
                // An empty selection, or several types on a provider without combination support,
                // reports an error and keeps the original value.
                if (newType == 0)
                { 
                    GMErrorHandler.Instance().HandleError(this, LocalizedStrings.GetString("GeomProperty.EmptyGeomType"));
                    return value; 
                }
                if (!SchemaEditorForm.ProviderCapabilities.SupportGeometryTypeCombination && selected.Count > 1)
                { 
                    GMErrorHandler.Instance().HandleError(this, LocalizedStrings.GetString("GeomProperty.NotSupportGeometryTypeCombination"));
                    return value; 
                }
                // On a change the original object is updated as well, and a new instance is
                // returned so the grid sees a different value; otherwise the same object comes
                // back.
                if (origin.Types != newType)
                {
                    origin.Types = newType;
                    return new CompositeGeometryType (newType); 
                }
                    return value;
            }
            return value;
        }
    }

    // type convertor of SRID parameter.
        public class SpatialContextTypeConverter : CustomTypeConverter
        {
            public SpatialContextTypeConverter()
            {
                customType = typeof(String);
                stringList = new List<string>(SchemaEditorForm.Instance().SpatialContext);
                valueList = new List<object>();
                foreach (string it in stringList)
                {
                    valueList.Add(it);
                }
            }
        }

        /// <summary>
        /// Holder for a geometry-type bitmask with the bits 1 point, 2 curve, 4 surface and 8
        /// solid.
        /// </summary>
        public class CompositeGeometryType
        {
            private Int32 types;
            public CompositeGeometryType()
            {
                // point, curve and surface together, or curve only
                types = SchemaEditorForm.ProviderCapabilities.SupportMultipleGeometryProperty ? 7 : 2;
            }
            public CompositeGeometryType(Int32 types)
            {
                this.types = types;
            }
            public Int32 Types 
            {
                get { return types; }
                set { types = value; }
            }
            /// <summary>
            /// Masks 1 to 15 render as the number followed by the type names joined by '+', for
            /// example 6 as "6 (Curve+Surface)" with localized names. The range check guarantees at
            /// least one bit is set, so valueStrings[0] exists; any other value renders as invalid.
            /// </summary>
            public override string ToString()
            {
                if (types >= 1 && types <= 15)
                {
                    List<string> geomList = new List<string>(new string[] { LocalizedStrings.GetString("GeomList.Point"), LocalizedStrings.GetString("GeomList.Curve"), LocalizedStrings.GetString("GeomList.Surface"), LocalizedStrings.GetString("GeomList.Solid") });
                    List<string> valueStrings = new List<string>();
                    for (int i = 0; i < geomList.Count; i++)
                    {
                        if ((types & (Int32)Math.Pow(2, i)) != 0)
                        {
                            valueStrings.Add(geomList[i]);
                        }
                    }
                    string s = valueStrings[0];
                    for (int i = 1; i < valueStrings.Count; i++)
                    {
                        s +=  '+' + valueStrings[i];
                    }
                    return string.Format ("{0} ({1})", types, s);
                }
                return string.Format("{0} (Invalid Types)", types);
            }
        }

  /// <summary>
  /// The label and value lists are index-aligned: the first label maps to Ascending and the second
  /// to Descending.
  /// </summary>
  internal class OrderTypeTypeConverter : CustomTypeConverter
    {
        public OrderTypeTypeConverter()
        {
            customType = typeof(Autodesk.Gis.Fdo.Schema.OrderType);
            stringList = new List<string>();
            stringList.Add(LocalizedStrings.GetString("OrderType.Ascending"));
            stringList.Add(LocalizedStrings.GetString("OrderType.Descending"));
            valueList = new List<object>();
            valueList.Add(Autodesk.Gis.Fdo.Schema.OrderType.OrderType_Ascending );
            valueList.Add(Autodesk.Gis.Fdo.Schema.OrderType.OrderType_Descending);
        }

        /// <summary>
        /// Equality is decided by casting both values to OrderType, so non-OrderType arguments
        /// throw.
        /// </summary>
        public override bool compare(object object1, object object2)
        {
            return (Autodesk.Gis.Fdo.Schema.OrderType)object1 == (Autodesk.Gis.Fdo.Schema.OrderType)object2;
        }
    }

    /// <summary>
    /// Value-type list settings for an object property: a sort order and an identity property. All
    /// of them are hidden from the property grid.
    /// </summary>
    public class ValueListTypeForObjectProperty : IListTypeForObjectProperty, ICloneable
    {
        private ObjectPropertyAttributesCollection owner;
        private Autodesk.Gis.Fdo.Schema.OrderType order;
        private Autodesk.Gis.Fdo.Schema.DataPropertyDefinition identityPropertys;
        
		/// <summary>
		/// The localized label is read once, when the type is initialized, not on each access.
		/// </summary>
		public static string typeText = LocalizedStrings.GetString("ListType.Value");

		/// <summary>
		/// The clone keeps the same owner and references the same identity property object; only
		/// the order value is copied by value.
		/// </summary>
		public object Clone()
		{
			ValueListTypeForObjectProperty listType = new ValueListTypeForObjectProperty(owner);
            listType.IdentityProperty = this.IdentityProperty;
            listType.Order = this.Order;
			return listType;
		}
        
        [BrowsableAttribute(false)]
		public ObjectPropertyAttributesCollection Owner
		{
			get{return owner;}
			set{owner=value;}
		}

        public ValueListTypeForObjectProperty(ObjectPropertyAttributesCollection owner)
		{
			this.owner =owner;
		}

        [BrowsableAttribute(false)]
        public string TypeText
		{
			get{return typeText;}
		}

        public Autodesk.Gis.Fdo.Schema.ObjectType GetListType()
        {
            return Autodesk.Gis.Fdo.Schema.ObjectType.ObjectType_Value;
        }

        [BrowsableAttribute(false)]
        public Autodesk.Gis.Fdo.Schema.OrderType Order
        {
            get { return order; }
            set { order = value; }
        }
        [BrowsableAttribute(false)]
        public Autodesk.Gis.Fdo.Schema.DataPropertyDefinition IdentityProperty
        {
            get { return identityPropertys; }
            set { identityPropertys = value; }
        }
    }

    #endregion
}
