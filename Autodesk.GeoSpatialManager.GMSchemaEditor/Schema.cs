/*
 * Wraps an FDO feature schema as a tree item whose children are feature classes. It keeps the
 * wrapped FeatureSchema in step with those children and carries renames and deletions of schemas,
 * classes and properties to every reference in the owning data store. One constructor builds
 * FeatureClass children from an existing schema and its physical override mapping, and the other
 * starts an empty schema. The static Get...Dependants methods list the qualified names of items
 * that refer to a target, and the matching ...Cascade methods rewrite or clear those references
 * and mark the changed items modified. Base-class and object-property references are matched as
 * "schema.class" strings, while association properties hold bare class names and are matched only
 * within the same schema.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using Autodesk.GeoSpatialManager.GMSchemaInterface;
using Autodesk.Gis.Map.Platform;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class Schema : Item
    {
        /// <summary>
        /// ValidateName compares this limit with the trimmed name, so a 31-character name fails
        /// even when it has surrounding spaces removed.
        /// </summary>
        public const int MAX_NAME = 30;

        /// <summary>
        /// The FDO schema this item wraps. Update, InternalClear and UpdateFeatureSchema edit it in
        /// place, and the explicit conversion hands it out.
        /// </summary>
        Autodesk.Gis.Fdo.Schema.FeatureSchema _schema;
        /// <summary>
        /// Set only by the constructor that takes an existing schema; the name-and-description
        /// constructor leaves it null.
        /// </summary>
        Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvPhysicalSchemaMapping _ovPhysicalMapping;
        /// <summary>
        /// Created by both constructors and returned unchanged by GetCommandStatck.
        /// </summary>
        CommandStack m_commandstack;

        #region override
        public override NameValidatingError ValidateName(string input)
        {
            NameValidatingError err = base.ValidateName(input);
            // The length check runs only when the base validation succeeded, so any base error is
            // returned instead of ErrTooLong.
            if (err == NameValidatingError.Success && input.Trim().Length > MAX_NAME)
                return NameValidatingError.ErrTooLong;
            return err;
        }

        public override ItemTreeNode CreateTreeNode()
        {
            return new SchemaNode(this);
        }
        #endregion

        #region constructor & initialize
        /// <summary>
        /// Takes the item's name and description from the FDO schema and creates one FeatureClass
        /// per class definition, each with this schema as its parent. The new FeatureClass objects
        /// are not kept in a field here.
        /// </summary>
        public Schema(Item parent, Autodesk.Gis.Fdo.Schema.FeatureSchema schema, 
            Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvPhysicalSchemaMapping ovPhysicalMapping,
            bool isCreated)
            : base(parent, schema.Name, schema.Description, isCreated)
        {
            _schema = schema;
            _ovPhysicalMapping = ovPhysicalMapping;

            m_commandstack = new CommandStack();

            OvClassDefinition ovClass;
            foreach (Autodesk.Gis.Fdo.Schema.ClassDefinition classDef in schema.Classes)
            {
                // Pairs each class definition with its override definition by class name.
                ovClass = PhysicalMappingUtil.GetOvClassDefintion(ovPhysicalMapping, classDef.Name);
                new FeatureClass(this, classDef, ovClass, isCreated); 
            }
        }

        /// <summary>
        /// Starts a new, empty schema with a fresh FDO FeatureSchema of the same name and
        /// description. No physical mapping is set, so OvPhysicalMapping returns null.
        /// </summary>
        public Schema(Item parent, string name, string desc, bool isCreated)
            : base(parent, name, desc, isCreated)
        {
            _schema = new Autodesk.Gis.Fdo.Schema.FeatureSchema(name, desc);
            m_commandstack = new CommandStack();
        }
        #endregion

        #region property
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // The old name is captured before assignment because the cascade needs it. With a
                // parent and a real change, every "old." prefix in base classes and
                // object-property classes is rewritten; renaming "Roads" to "Streets" turns base
                // class "Roads.Lane" into "Streets.Lane".
                string orgname = base.Name;
                base.Name = value;
                if (Parent != null && orgname != value)
                    UpdateSchemaCascade(Parent, orgname, value);
            }
        }
        #endregion

        #region internal behavior
        /// <summary>
        /// Removes the schema from its parent and then clears references to it. If the schema was
        /// not newly created and the parent is a DataStore, the data store is first told to drop it
        /// by name. After base.Detach, every base class and object property that pointed into this
        /// schema is cleared.
        /// </summary>
        public override void Detach()
        {
            // Parent and Name are read before base.Detach so the cascade afterward still has the
            // data store and the old name to work with.
            Item parent = Parent;
            string orgname = Name;
            if (!IsCreated && parent != null && Parent is DataStore)
            {
                DataStore datastore = (DataStore)parent;
                datastore.InternalClear(orgname);
            }

            base.Detach();

            if (parent != null)
                DeleteSchemaCascade(parent, orgname);
        }

        /// <summary>
        /// Removes the first class named clsname from the wrapped FDO schema and does nothing if no
        /// class has that name. The loop breaks right after Remove so enumeration does not continue
        /// over the changed collection.
        /// </summary>
        public void InternalClear(string clsname)
        {
            if(_schema != null)
                foreach(Autodesk.Gis.Fdo.Schema.ClassDefinition cls in _schema.Classes)
                    if (cls.Name.Equals(clsname))
                    {
                        _schema.Classes.Remove(cls);
                        break;
                    }
        }
        #endregion

        #region IVisitable Methods
        /// <summary>
        /// Sends the call to the visitor's schema handler with the mode and arguments unchanged.
        /// </summary>
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return visitor.VisitSchema(this, mode, args);
        }
        #endregion

        /// <summary>
        /// Applies an edit in which args[0] is the new name and args[1] the new description.
        /// Setting Name runs the rename cascade first, then the FDO schema is made to match and the
        /// item is marked modified.
        /// </summary>
        public void Update(params object[] args)
        {
            string orgname = Name;
            // Both casts expect two strings in this order; fewer arguments throw
            // IndexOutOfRangeException.
            Name = (string)args[0];
            Description = (string)args[1];

            _schema.Name = Name;
            _schema.Description = Description;

            IsModified = true;
        }

        /// <summary>
        /// Brings the FDO class collection in line with the FeatureClass children in two passes.
        /// The first adds each child's class definition that the collection lacks, and the second
        /// deletes collection entries that match no child. Each child is converted with its
        /// explicit ClassDefinition cast.
        /// </summary>
        static public void UpdateFeatureSchema(Autodesk.Gis.Fdo.Schema.FeatureSchema fdoschema, Schema schema)
        {    
            //类修改操作
            foreach (Item item in schema.Children)
            {
                FeatureClass featureClass = (FeatureClass)item;
                Autodesk.Gis.Fdo.Schema.ClassDefinition cls = (Autodesk.Gis.Fdo.Schema.ClassDefinition)featureClass;
                if (!fdoschema.Classes.Contains(cls))
                    fdoschema.Classes.Add(cls);
            }

            //类删除操作
            for (int i = 0; i < fdoschema.Classes.Count; i++)
            {
                // Stays null unless a child's class definition equals the entry at index i.
                Autodesk.Gis.Fdo.Schema.ClassDefinition findClass = null;
                foreach (Item item in schema.Children)
                {
                    FeatureClass featureClass = (FeatureClass)item;
                    Autodesk.Gis.Fdo.Schema.ClassDefinition cls = (Autodesk.Gis.Fdo.Schema.ClassDefinition)featureClass;
                    //由于类与类之间存在继承关系，所以在对改类与基类进行也会改变继承类的定义，只需要对fdoschema中的类进行匹配调用就可以，可以避免重复定义类。
                    //继承关系的改变仍然可以保持
                    if (cls.Equals(fdoschema.Classes.GetItem(i)))
                    {
                        findClass = cls;
                        break;
                    }
                }
                // An unmatched entry is removed through the class definition's own Delete call,
                // not by removing it from the collection.
                if (findClass == null)
                    fdoschema.Classes.GetItem(i).Delete();
            }

            // Cleared only after both passes, once the FDO schema reflects the children.
            schema.IsModified = false;
        }

        /// <summary>
        /// Returns null for a null item. Otherwise it returns the wrapped FDO schema, first running
        /// UpdateFeatureSchema when IsCascadModified is set, so callers receive classes that match
        /// the tree.
        /// </summary>
        static public explicit operator Autodesk.Gis.Fdo.Schema.FeatureSchema(Schema schema)
        {
            if (schema == null) return null;
            if (schema.IsCascadModified) UpdateFeatureSchema(schema._schema, schema);
            return schema._schema;
        }

        /// <summary>
        /// Command ids shown for a schema node: add a class, delete the schema, or edit it.
        /// </summary>
        public override string[] EnumerateCommands()
        {
            return new string[] { "Class.New",
                                    "Schema.Delete", "Schema.Edit" };
        }

        /// <summary>
        /// Returns the same CommandStack instance for the life of this item.
        /// </summary>
        public override CommandStack GetCommandStatck()
        {
            return m_commandstack;
        }

        public Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvPhysicalSchemaMapping OvPhysicalMapping
        {
            get
            {
                return _ovPhysicalMapping;
            }
        }

        public override string ChildTypeName
        {
            get
            {
                // Default label for new child classes; it is empty if the resource is missing.
                return LocalizedStrings.GetString("Default.FeatureClassName");
            }
        }

        /// <summary>
        /// Replaces a leading orgPrefix in input with curPrefix and returns true; otherwise it
        /// leaves input unchanged and returns false. For example, "Roads.Lane" with "Roads." and
        /// "Streets." becomes "Streets.Lane". The comparison is ordinal and case-sensitive, and an
        /// empty orgPrefix always matches and simply prepends curPrefix.
        /// </summary>
        static public bool TestAndReplacePrefix(ref string input, string orgPrefix, string curPrefix)
        {
            int prefixLen = orgPrefix.Length;
            if (input.Length >= prefixLen && input.Substring(0, prefixLen).Equals(orgPrefix))
            {
                input = curPrefix + input.Substring(prefixLen);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits input at the first delimiter: "Roads.Lane" with '.' gives "Roads" and "Lane". If
        /// the delimiter is missing or is the first character (pos 0), both outputs are empty
        /// strings; a trailing delimiter gives an empty subfix.
        /// </summary>
        static public void Split(string input, char delimiter, out string prefix, out string subfix)
        {
            int pos = input.IndexOf(delimiter);
            if (pos > 0)
            {
                prefix = input.Substring(0, pos);
                subfix = input.Substring(pos + 1);
            }
            else
            {
                prefix = "";
                subfix = "";
            }
        }

        static public bool IsCircularDependency(DataStore store)
        {
            // The check is delegated to the shared resolver instance returned by Instance().
            ClassDependencyResolver resolver = ClassDependencyResolver.Instance();
            return resolver.IsCircularDependency(store);
        }

        #region internal behavior
        /// <summary>
        /// Lists references into schema orgname held by other schemas of the data store. It reports
        /// "schema.class" for each base class starting with "orgname." and "schema.class.property"
        /// for each object property whose class starts with it. The schema itself is skipped.
        /// Including the dot in the prefix keeps "Roads" from matching "RoadsOld.Lane".
        /// </summary>
        static public List<string> GetSchemaDependants(Item datastore, string orgname)
        {
            List<string> result = new List<string>();
            foreach (Item schemaItem in datastore.Children)
            {
                if (schemaItem.Name.Equals(orgname)) continue;
                foreach (Item clsItem in schemaItem.Children)
                {
                    // Every child of a schema must be a FeatureClass, and every child of a class a
                    // Property; any other child throws InvalidCastException.
                    FeatureClass cls = (FeatureClass)(clsItem);

                    if (cls.BaseClass.IndexOf(orgname + '.') == 0) result.Add(schemaItem.Name + '.' + cls.Name);
                    foreach (Item itemProperty in clsItem.Children)
                    {
                        Property prop = (Property)(itemProperty);
                        // ObjectClass is read only for object properties, because the type test
                        // comes first.
                        if (prop.PropertyType == PropertyType.PropertyType_ObjectProperty
                            && prop.ObjectClass.IndexOf(orgname + '.') == 0)
                            result.Add(schemaItem.Name + '.' + clsItem.Name + '.' + itemProperty.Name);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Clears every base class and every object-property class starting with "orgname." in each
        /// schema still under the data store, and marks each cleared item modified. The object
        /// property's attribute collection ClassName is cleared too so the two stay in step.
        /// </summary>
        static public void DeleteSchemaCascade(Item datastore, string orgname)
        {
            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    FeatureClass cls = (FeatureClass)(clsItem);

                    if (cls.BaseClass.IndexOf(orgname + '.') == 0)
                    {
                        cls.BaseClass = "";
                        cls.IsModified = true;
                    }

                    foreach (Item itemProperty in clsItem.Children)
                    {
                        Property prop = (Property)(itemProperty);
                        if (prop.PropertyType == PropertyType.PropertyType_ObjectProperty
                            && prop.ObjectClass.IndexOf(orgname + '.') == 0)
                        {
                            prop.ObjectClass = "";
                            ((ObjectPropertyAttributesCollection)prop.Properties).ClassName = "";
                            prop.IsModified = true;
                        }
                    }
                }
            }

            {
                // The data store is marked modified after the loop; the cast requires the argument
                // to be a DataStore.
                DataStore parentDatastore = (DataStore)(datastore);
                parentDatastore.IsModified = true;
            }
        }

        /// <summary>
        /// Rewrites the "orgname." prefix to "curname." in every base class and object-property
        /// class, writes the same value to the attribute collection's ClassName, and marks each
        /// changed item modified. Association properties are not touched, and unlike
        /// DeleteSchemaCascade the data store's own flag is not set.
        /// </summary>
        static public void UpdateSchemaCascade(Item datastore, string orgname, string curname)
        {
            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    FeatureClass cls = (FeatureClass)(clsItem);

                    string temp = cls.BaseClass;
                    // With "Roads" renamed to "Streets", "Roads.Lane" becomes "Streets.Lane" and
                    // "RoadsOld.Lane" is left alone, because the dot is part of the prefix.
                    if (TestAndReplacePrefix(ref temp, orgname + '.', curname + '.'))
                    {
                        cls.BaseClass = temp;
                        cls.IsModified = true;
                    }

                    foreach (Item itemProperty in clsItem.Children)
                    {
                        Property prop = (Property)(itemProperty);
                        if (prop.PropertyType == PropertyType.PropertyType_ObjectProperty)
                        {
                            temp = prop.ObjectClass;
                            if (TestAndReplacePrefix(ref temp, orgname + '.', curname + '.'))
                            {
                                prop.ObjectClass = temp;
                                ((ObjectPropertyAttributesCollection)prop.Properties).ClassName = temp;
                                prop.IsModified = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists items that reference class orgname of schema schemaname. These are classes whose
        /// base class is exactly the qualified name, object properties with exactly that class, and
        /// association properties in the same schema whose associated class is orgname. Association
        /// entries are added only if not already in the list.
        /// </summary>
        static public List<string> GetClassDependants(Item datastore, string schemaname, string orgname)
        {
            List<string> result = new List<string>();
            // The qualified form used by base-class and object-property references; "Roads" and
            // "Lane" give "Roads.Lane".
            string clsname = schemaname + '.' + orgname;

            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    // Skips the class itself, so references it holds to itself are not reported.
                    if (schemaItem.Name.Equals(schemaname) && clsItem.Name.Equals(orgname)) continue;
                    FeatureClass cls = (FeatureClass)(clsItem);

                    if (cls.BaseClass.Equals(clsname)) result.Add(schemaItem.Name + '.' + clsItem.Name);
                    foreach (Item itemProperty in clsItem.Children)
                    {
                        Property prop = (Property)(itemProperty);
                        if (prop.PropertyType == PropertyType.PropertyType_ObjectProperty
                            && prop.ObjectClass.Equals(clsname))
                            result.Add(schemaItem.Name + '.' + clsItem.Name + '.' + itemProperty.Name);

                        // Association properties store the bare class name, so the owning schema
                        // must also be schemaname to count as a match.
                        if (prop.PropertyType == PropertyType.PropertyType_AssociationProperty
                            && schemaItem.Name.Equals(schemaname) && prop.AssociatedClass.Equals(orgname))
                        {
                            string identifity = schemaItem.Name + '.' + clsItem.Name + '.' + itemProperty.Name;
                            if (!result.Contains(identifity))
                                result.Add(identifity);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Clears references to the deleted class schemaname.orgname. Base classes and
        /// object-property classes equal to the qualified name become empty. Association properties
        /// in the same schema that point at orgname lose their associated class and identity
        /// properties in both the property and its attribute collection. Each changed class or
        /// property is marked modified.
        /// </summary>
        static public void DeleteClassCascade(Item datastore, string schemaname, string orgname)
        {
            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    FeatureClass cls = (FeatureClass)(clsItem);

                    string temp = cls.BaseClass;
                    // Only a reference to exactly "schema.class" is cleared, so a class named
                    // "schema.classX" is left intact.
                    if (temp.Equals(schemaname + '.' + orgname) && TestAndReplacePrefix(ref temp, schemaname + '.' + orgname, ""))
                    {
                        // temp is "" here, because the whole string was the replaced prefix.
                        cls.BaseClass = temp;
                        cls.IsModified = true;
                    }

                    foreach (Item itemProperty in clsItem.Children)
                    {
                        Property prop = (Property)(itemProperty);
                        if (prop.PropertyType == PropertyType.PropertyType_ObjectProperty)
                        {
                            temp = prop.ObjectClass;
                            if (temp.Equals(schemaname + '.' + orgname) && TestAndReplacePrefix(ref temp, schemaname + '.' + orgname, ""))
                            {
                                prop.ObjectClass = temp;
                                ((ObjectPropertyAttributesCollection)prop.Properties).ClassName = temp;
                                prop.IsModified = true;
                            }
                        }

                        if (prop.PropertyType == PropertyType.PropertyType_AssociationProperty
                            && schemaItem.Name.Equals(schemaname) && prop.AssociatedClass.Equals(orgname))
                        {
                            // Identity properties name properties of the deleted class, so they
                            // are cleared together with the class reference.
                            prop.AssociatedClass = "";
                            prop.IdentityProperties.Clear();
                            ((AssociationPropertyAttributesCollection)prop.Properties).AssociatedClass = "";
                            ((AssociationPropertyAttributesCollection)prop.Properties).IdentityProperty.Clear();
                            prop.IsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames references from schemaname.orgname to schemaname.curname in base classes and
        /// object-property classes, and from orgname to curname in association properties of the
        /// same schema. The attribute collections are kept in step and each changed item is marked
        /// modified. Identity property lists are left unchanged.
        /// </summary>
        static public void UpdateClassCascade(Item datastore, string schemaname, string orgname, string curname)
        {
            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    FeatureClass cls = (FeatureClass)(clsItem);

                    string temp = cls.BaseClass;
                    // Only an exact match is renamed, so "S.Road" renamed to "S.Street" leaves
                    // "S.RoadEdge" as it is.
                    if (temp.Equals(schemaname + '.' + orgname) && TestAndReplacePrefix(ref temp, schemaname + '.' + orgname, schemaname + '.' + curname))
                    {
                        cls.BaseClass = temp;
                        cls.IsModified = true;
                    }

                    foreach (Item itemProperty in clsItem.Children)
                    {
                        Property prop = (Property)(itemProperty);
                        if (prop.PropertyType == PropertyType.PropertyType_ObjectProperty)
                        {
                            temp = prop.ObjectClass;
                            if (temp.Equals(schemaname + '.' + orgname) && TestAndReplacePrefix(ref temp, schemaname + '.' + orgname, schemaname + '.' + curname))
                            {
                                prop.ObjectClass = temp;
                                ((ObjectPropertyAttributesCollection)prop.Properties).ClassName = temp;
                                prop.IsModified = true;
                            }
                        }

                        // Only associations inside schemaname are renamed, so an association in
                        // another schema naming a class "Road" stays as it is.
                        if (prop.PropertyType == PropertyType.PropertyType_AssociationProperty
                            && schemaItem.Name.Equals(schemaname) && prop.AssociatedClass.Equals(orgname))
                        {
                            prop.AssociatedClass = curname;
                            ((AssociationPropertyAttributesCollection)prop.Properties).AssociatedClass = curname;
                            prop.IsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists association properties that use property orgname of class clsname in schema
        /// schemaname. Same-schema associations targeting clsname are reported when orgname is
        /// among their identity properties. Associations owned by clsname are reported when orgname
        /// is among their reverse identity properties. Each is reported once as
        /// "schema.class.property", and the property itself is skipped.
        /// </summary>
        static public List<string> GetPropertyDependants(Item datastore, string schemaname, string clsname, string orgname)
        {
            List<string> result = new List<string>();
            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    foreach (Item propItem in clsItem.Children)
                    {
                        if (schemaItem.Name.Equals(schemaname) 
                            && clsItem.Name.Equals(clsname) 
                            && propItem.Name.Equals(orgname)) continue;

                        Property prop = (Property)(propItem);

                        // Association targets are bare class names, so only properties in the same
                        // schema are compared.
                        if (schemaItem.Name.Equals(schemaname)
                            && prop.AssociatedClass.Equals(clsname) 
                            && prop.PropertyType == PropertyType.PropertyType_AssociationProperty)
                        {
                            for (int i = 0; i < prop.IdentityProperties.Count; i++)
                                if (prop.IdentityProperties[i] == orgname)
                                {
                                    // The break ends the scan at the first match, so this check
                                    // adds a property at most once.
                                    result.Add(schemaItem.Name + '.' + clsItem.Name + '.' + propItem.Name);
                                    break;
                                }
                        }

                        if (schemaItem.Name.Equals(schemaname) 
                            && clsItem.Name.Equals(clsname) 
                            && prop.PropertyType == PropertyType.PropertyType_AssociationProperty)
                        {
                            // Reverse identity properties are checked only on associations owned
                            // by clsname itself.
                            for (int i = 0; i < prop.ReverseIdentityProperties.Count; i++)
                                if (prop.ReverseIdentityProperties[i] == orgname)
                                {
                                    string res = schemaItem.Name + '.' + clsItem.Name + '.' + propItem.Name;
                                    if(!result.Contains(res)) result.Add(res);
                                    break;
                                }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Removes the first occurrence of property orgname from several places. These are the
        /// identifier list and each unique constraint of class clsname, identity properties of
        /// same-schema associations targeting clsname, and reverse identity properties of
        /// associations on clsname. Association lists are updated in both the property and its
        /// attribute collection.
        /// </summary>
        static public void DeletePropertyCascade(Item datastore, string schemaname, string clsname, string orgname)
        {
            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    if (schemaItem.Name.Equals(schemaname) && clsItem.Name.Equals(clsname))
                    {
                        FeatureClass cls = (FeatureClass)(clsItem);
                     
                        // The owning class is marked modified even when none of its lists contain
                        // the property.
                        cls.IsModified = true;

                        for (int i = 0; i < cls.IdentifierProperties.Count; i++)
                            if (cls.IdentifierProperties[i] == orgname)
                            {
                                cls.IdentifierProperties.RemoveAt(i);
                                cls.IsModified = true;
                                break;
                            }

                        // Removes the name from each unique constraint; a constraint left empty is
                        // dropped by the loop below.
                        foreach (List<string> list in cls.UniqueConstraints)
                        {
                            for (int i = 0; i < list.Count; i++)
                                if (list[i] == orgname)
                                {
                                    list.RemoveAt(i);
                                    cls.IsModified = true;
                                    break;
                                }
                        }

                        bool hasChanged;
                        // Removes empty constraints one at a time and restarts the scan after each
                        // RemoveAt, so shifted indices never skip an entry. For example, [[],
                        // ["A"], []] takes two removals, then a third pass finds nothing and the
                        // loop ends.
                        do
                        {
                            hasChanged = false;
                            for (int i = 0; i < cls.UniqueConstraints.Count; i++)
                                if (cls.UniqueConstraints[i].Count == 0)
                                {
                                    cls.UniqueConstraints.RemoveAt(i);
                                    hasChanged = true;
                                    break;
                                }
                        } while (hasChanged) ;
                    }

                    foreach (Item propItem in clsItem.Children)
                    {
                        Property prop = (Property)(propItem);

                        if (schemaItem.Name.Equals(schemaname)
                            && prop.AssociatedClass.Equals(clsname)
                            && prop.PropertyType == PropertyType.PropertyType_AssociationProperty)
                        {
                            for (int i = 0; i < prop.IdentityProperties.Count; i++)
                                if (prop.IdentityProperties[i] == orgname)
                                {
                                    prop.IdentityProperties.RemoveAt(i);
                                    prop.IsModified = true;
                                    break;
                                }

                            // The attribute collection's list is edited separately, and that edit
                            // alone does not set IsModified.
                            AssociationPropertyAttributesCollection attrs = (AssociationPropertyAttributesCollection)(prop.Properties);
                            for (int i = 0; i < attrs.IdentityProperty.Count; i++)
                                if (attrs.IdentityProperty[i] == orgname)
                                {
                                    attrs.IdentityProperty.RemoveAt(i);
                                    break;
                                }
                        }

                        if (schemaItem.Name.Equals(schemaname)
                            && clsItem.Name.Equals(clsname) 
                            && prop.PropertyType == PropertyType.PropertyType_AssociationProperty)
                        {
                            for (int i = 0; i < prop.ReverseIdentityProperties.Count; i++)
                                if (prop.ReverseIdentityProperties[i] == orgname)
                                {
                                    prop.ReverseIdentityProperties.RemoveAt(i);
                                    prop.IsModified = true;
                                    break;
                                }

                            // Kept in step with the property's own reverse identity list just
                            // above.
                            AssociationPropertyAttributesCollection attrs = (AssociationPropertyAttributesCollection)(prop.Properties);
                            for (int i = 0; i < attrs.ReverseIdentityProperties.Count; i++)
                                if (attrs.ReverseIdentityProperties[i] == orgname)
                                {
                                    attrs.ReverseIdentityProperties.RemoveAt(i);
                                    break;
                                }
                        }                    
                    }
                }
            }
        }

        /// <summary>
        /// Renames property orgname to curname in the same places DeletePropertyCascade removes it
        /// from, replacing only the first match in each list. The owning class is marked modified
        /// only when one of its lists actually changes, and no constraint is removed.
        /// </summary>
        static public void UpdatePropertyCascade(Item datastore, string schemaname, string clsname, string orgname, string curname)
        {
            foreach (Item schemaItem in datastore.Children)
            {
                foreach (Item clsItem in schemaItem.Children)
                {
                    if (schemaItem.Name.Equals(schemaname) && clsItem.Name.Equals(clsname))
                    {
                        FeatureClass cls = (FeatureClass)(clsItem);

                        for (int i = 0; i < cls.IdentifierProperties.Count; i++)
                            if (cls.IdentifierProperties[i] == orgname)
                            {
                                // The entry is replaced in place, so its position in the
                                // identifier list is kept.
                                cls.IdentifierProperties[i] = curname;
                                cls.IsModified = true;
                                break;
                            }

                        foreach (List<string> list in cls.UniqueConstraints)
                        {
                            for (int i = 0; i < list.Count; i++)
                                if (list[i] == orgname)
                                {
                                    list[i] = curname;
                                    cls.IsModified = true;
                                    break;
                                }
                        }
                    }

                    foreach (Item propItem in clsItem.Children)
                    {
                        Property prop = (Property)(propItem);

                        if (schemaItem.Name.Equals(schemaname)
                            && prop.AssociatedClass.Equals(clsname)
                            && prop.PropertyType == PropertyType.PropertyType_AssociationProperty)
                        {
                            for (int i = 0; i < prop.IdentityProperties.Count; i++)
                                if (prop.IdentityProperties[i] == orgname)
                                {
                                    prop.IdentityProperties[i] = curname;
                                    prop.IsModified = true;
                                    break;
                                }

                            // The attribute collection's entry is renamed separately and does not
                            // set IsModified by itself.
                            AssociationPropertyAttributesCollection attrs = (AssociationPropertyAttributesCollection)(prop.Properties);
                            for (int i = 0; i < attrs.IdentityProperty.Count; i++)
                                if (attrs.IdentityProperty[i] == orgname)
                                {
                                    attrs.IdentityProperty[i] = curname;
                                    break;
                                }
                        }

                        if (schemaItem.Name.Equals(schemaname)
                            && clsItem.Name.Equals(clsname)
                            && prop.PropertyType == PropertyType.PropertyType_AssociationProperty)
                        {
                            for (int i = 0; i < prop.ReverseIdentityProperties.Count; i++)
                                if (prop.ReverseIdentityProperties[i] == orgname)
                                {
                                    prop.ReverseIdentityProperties[i] = curname;
                                    prop.IsModified = true;
                                    break;
                                }

                            AssociationPropertyAttributesCollection attrs = (AssociationPropertyAttributesCollection)(prop.Properties);
                            for (int i = 0; i < attrs.ReverseIdentityProperties.Count; i++)
                                if (attrs.ReverseIdentityProperties[i] == orgname)
                                {
                                    attrs.ReverseIdentityProperties[i] = curname;
                                    break;
                                }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Copies the name and description into a new, unattached schema built with isCreated
        /// false, a fresh FDO schema, a fresh command stack and no physical mapping. Only a deep
        /// clone copies the classes: each FeatureClass child is deep-cloned and attached to the
        /// copy, so a shallow clone has no classes.
        /// </summary>
        public Schema Clone(bool isDeepClone)
        {
            Schema schema = new Schema(null, this.Name, this.Description, false);

            if (isDeepClone)
            {
                foreach (Item itemClass in this.Children)
                {
                    FeatureClass cls = (FeatureClass)(itemClass);
                    FeatureClass new_cls = cls.Clone(isDeepClone);
                    // Each cloned class is attached to the copy, not to this schema.
                    new_cls.Attach(schema);
                }
            }

            return schema;
        }
    }
}
