using System;
using System.Text;
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Connections.Providers;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Extensibility;
using Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using Autodesk.Gis.Fdo.ExceptionServices;
using Geometry = Autodesk.Gis.Fdo.Geometries.Geometry;
using OracleOvPhysicalSchemaMapping = Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvPhysicalSchemaMapping;
using OracleOvClassDefinition = Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvClassDefinition;
using OracleOvPropertyDefinition = Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.IOvPropertyDefinition;
using SSOvPhysicalSchemaMapping = Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvPhysicalSchemaMapping;
using SSOvClassDefinition = Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvClassDefinition;
using SSOvPropertyDefinition = Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.IOvPropertyDefinition;
using MySqlOvPhysicalSchemaMapping = Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvPhysicalSchemaMapping;
using MySqlOvClassDefinition = Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvClassDefinition;
using MySqlOvPropertyDefinition = Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.IOvPropertyDefinition;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    #region DataStore class
    /// <summary>
    /// This class is used to describe DataStore schema
    /// </summary>
    public class DataStore : Item
    {
        /// <summary>
        /// the schema's max length
        /// </summary>
        public const int MAX_NAME = 30;

        #region member variables
        /// <summary>
        /// DataStore's password if it exist
        /// </summary>
        private string password;

        /// <summary>
        /// Strings used to describe DataStore's coordinate system
        /// </summary>
        private string coordinateSystem;

        /// <summary>
        /// Smallest valid value of DataStore's location on X axes
        /// </summary>
        private int minX;

        /// <summary>
        /// Smallest valid value of DataStore's location on Y axes
        /// </summary>
        private int minY;

        /// <summary>
        /// Biggest valid value of DataStore's location on X axes
        /// </summary>
        private int maxX;

        /// <summary>
        /// Biggest valid value of DataStore's location on Y axes
        /// </summary>
        private int maxY;

        /// <summary>
        /// DataStore's resolution
        /// </summary>
        private double resolution;

        /// <summary>
        /// DataStore's tablespace
        /// </summary>
        private string tableSpace;


        /// <summary>
        /// the flag to indicate whether the DataStore is connected with the server
        /// </summary>
        private bool m_isConnected;

        /// <summary>
        /// the connection to DataStaore
        /// </summary>
        private IConnection m_conn;

        /// <summary>
        /// indicate if the ds is lined rather than created new
        /// </summary>
        private bool m_isForeign;

        /// <summary>
        /// Schema's info used to initialize
        /// </summary>
        private FeatureSchemaCollection _schemaCollection = new FeatureSchemaCollection((SchemaElement)null);
        

        /// <summary>
        /// physical schema mapping's info
        /// </summary>
        private PhysicalSchemaMappingCollection _schemaMappingCollection;

        #endregion member variables

        /// <summary>
        /// check whether the input meets the internal rule
        /// </summary>
        /// <param name="input">the input name</param>
        /// <returns>true if the input meets the rule, otherwise false</returns>
        public override NameValidatingError ValidateName(string input)
        {
            // Base rules run first, so the length check uses the trimmed name and only reports
            // ErrTooLong when the characters are valid.
            var retVal = base.ValidateName(input);
            if ((retVal == NameValidatingError.ErrNone) && (input.Trim().Length > MAX_NAME))
            {
                return NameValidatingError.ErrTooLong;
            }
            return retVal;
        }

        /// <summary>
        /// remove the specified schema from the feature schema collection
        /// </summary>
        /// <param name="schema"></param>
        public void InternalClear(string schema)
        {
            if (_schemaCollection != null)
            {
                foreach (FeatureSchema featureSchema in _schemaCollection)
                {
                    // Only the first schema with this exact, case-sensitive name is removed; the
                    // loop stops right away because removing from the collection while enumerating
                    // it would break the enumerator.
                    if (featureSchema.Name.Equals(schema))
                    {
                        _schemaCollection.Remove(featureSchema);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This method will associate children (feature schema) with there parent (datastore).
        /// </summary>
        /// <param name="store">this is the parent which should be datastore</param>
        /// <returns>a featureschemacollection associating with leaf node children.</returns>
        public static explicit operator FeatureSchemaCollection(DataStore store)
        {
            // When nothing in the tree changed, the cached collection is returned as is.
            if (store.IsCascadModified)
            {
                // Every child must be a Schema; any other child type makes the cast throw.
                foreach (Item item in store.Children)
                {
                    Schema schema = (Schema)item;
                    FeatureSchema featureSchema = (FeatureSchema)schema;
                    if (!store._schemaCollection.Contains(featureSchema))
                    {
                        store._schemaCollection.Add(featureSchema);
                    }
                }
                // Schemas in the collection that no longer have a child node are marked deleted,
                // not removed, so the deletion can be applied to the store.
                for (int index = 0; index < store._schemaCollection.Count; index++)
                {
                    FeatureSchema existingSchema = null;
                    foreach (Item item in store.Children)
                    {
                        Schema schema = (Schema)item;
                        FeatureSchema featureSchema = (FeatureSchema)schema;
                        if (featureSchema.Equals(store._schemaCollection.get_RealTypeItem(index)))
                        {
                            existingSchema = featureSchema;
                            break;
                        }
                    }
                    if (existingSchema == null)
                    {
                        store._schemaCollection.get_RealTypeItem(index).Delete();
                    }
                }
                // Only the store's own flag is cleared; children keep theirs.
                store.IsModified = false;
            }

            return store._schemaCollection;
        }


        /// <summary>
        /// This method will collect the physical schema mappings of the children (feature schema).
        /// </summary>
        /// <param name="store">this is the parent which should be datastore</param>
        /// <returns>a physical schema mapping collection, or null when not in edit mode.</returns>
        public static explicit operator PhysicalSchemaMappingCollection(DataStore store)
        {
            PhysicalSchemaMappingCollection schemaMappingCollection = null;
            // Outside edit mode this returns null.
            if (SchemaEditorForm.Instance().EditorMode == SchemaEditorMode.Edit_Schema_Mode)
            {
                // no need to check this modified. for client & server switching support.
                schemaMappingCollection = GetPhyscialSchemaMappingForEditSchema(store);
            }

            return schemaMappingCollection;
        }

        protected static PhysicalSchemaMappingCollection GetPhyscialSchemaMappingForEditSchema(DataStore store)
        {
            var schemaMappingCollection = new PhysicalSchemaMappingCollection();

            foreach (Item item in store.Children)
            {
                var schemaNode = (Schema)item;
                OvPhysicalSchemaMapping schemaMapping = schemaNode.OvPhysicalMapping;
                // Untouched schemas still go into the result with their existing mapping, so the
                // full set of mappings stays together.
                if (!schemaNode.IsPhysicalMappingCascadeModified)
                {
                    // if this node or its descendants is not modified, we still need to return it
                    if (schemaMapping != null)
                    {
                        schemaMappingCollection.Add(schemaMapping);
                    }
                    continue;
                }

                // A mapping is made only for Oracle, SQL Server or MySQL; for other providers it
                // stays null and the schema is skipped.
                if (schemaMapping == null)
                {
                    if (SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.Oracle)
                    {
                        schemaMapping = new OracleOvPhysicalSchemaMapping(schemaNode.Name);
                    }
                    else if (SchemaEditorForm.FdoProviderType.SqlServer == SchemaEditorForm.ProviderType)
                    {
                        schemaMapping = new SSOvPhysicalSchemaMapping(schemaNode.Name);
                    }
                    else if (SchemaEditorForm.FdoProviderType.MySql == SchemaEditorForm.ProviderType)
                    {
                        schemaMapping = new MySqlOvPhysicalSchemaMapping(schemaNode.Name);
                    }
                }
                if (schemaMapping != null)
                {
                    schemaMappingCollection.Add(schemaMapping);

                    foreach (Item item2 in schemaNode.Children)
                    {
                        var classNode = (FeatureClass)item2;
                        ClassPhysicalSettings physicalSettings = classNode.ClassPhysicalSettings;
                        // first see if we can re-use original physical mapping
                        OvClassDefinition classDefinition = classNode.OvClassDefinition;

                        // An unchanged class keeps its existing class definition inside the schema
                        // mapping as it is.
                        if (!classNode.IsPhysicalMappingCascadeModified)
                        {
                            // no need to create new one, re-use old one
                            continue;
                        }

                        if (classDefinition == null)
                        {
                            // create classDefinition
                            classDefinition = PhysicalMappingUI.CreateClassPhysicalMapping(physicalSettings, classNode.Name);

                            // add class definition to schema mapping
                            if (classDefinition is OracleOvClassDefinition)
                            {
                                var ovSchemaMapping = (OracleOvPhysicalSchemaMapping)schemaMapping;
                                ovSchemaMapping.Classes.Add((OracleOvClassDefinition)classDefinition);
                            }
                            else if (classDefinition is SSOvClassDefinition)
                            {
                                var ssSchemaMapping = (SSOvPhysicalSchemaMapping)schemaMapping;
                                ssSchemaMapping.Classes.Add((SSOvClassDefinition)classDefinition);
                            }
                            else if (classDefinition is MySqlOvClassDefinition)
                            {
                                var myschemaMapping = (MySqlOvPhysicalSchemaMapping)schemaMapping;
                                myschemaMapping.Classes.Add((MySqlOvClassDefinition)classDefinition);
                            }
                        }

                        foreach (Item item3 in classNode.Children)
                        {
                            var propertyNode = (Property)item3;
                            IOvPropertyDefinition propertyDefinition = propertyNode.IOvPropertyDefinition;
                            PropertyPhysicalSettings propertyPhysicalSettings = propertyNode.PropertyPhysicalSettings;

                            // This checks only the property's own flag, since properties have no
                            // children to cascade.
                            if (!propertyNode.IsPhysicalMappingModified) continue;

                            // For an object property with a referenced class and a column name,
                            // the column becomes prefixed unless RemovePrefix is set, e.g. class
                            // "Addr" and column "Street" give "Addr_Street". The settings object
                            // itself changes, so a column that already carries the prefix is left as is.
                            if ((propertyPhysicalSettings.PropertyType == PropertyType.PropertyType_ObjectProperty) &&
                            (!propertyPhysicalSettings.RemovePrefix) &&
                            (propertyPhysicalSettings.ObjectReferencedClassName.Length > 0) &&
                            (propertyPhysicalSettings.ColumnName.Length > 0) &&
                            (!propertyPhysicalSettings.ColumnName.StartsWith(propertyPhysicalSettings.ObjectReferencedClassName + "_", StringComparison.Ordinal)))
                            {
                                // add prefix automatically for this case
                                propertyPhysicalSettings.ColumnName = propertyPhysicalSettings.ObjectReferencedClassName + "_" + propertyPhysicalSettings.ColumnName;
                            }

                            if (propertyDefinition == null)
                            {
                                // create propertyDefinition
                                propertyDefinition = PhysicalMappingUI.CreatePropertyPhysicalMapping(propertyPhysicalSettings, propertyNode.Name);

                                //add to classMapping
                                if (propertyDefinition is OracleOvPropertyDefinition)
                                {
                                    var ovClassDefinition = (OracleOvClassDefinition)classDefinition;
                                    ovClassDefinition.Properties.Add((OracleOvPropertyDefinition)propertyDefinition);
                                }
                                else if (propertyDefinition is SSOvPropertyDefinition)
                                {
                                    var ovClassDefinition = (SSOvClassDefinition)classDefinition;
                                    ovClassDefinition.Properties.Add((SSOvPropertyDefinition)propertyDefinition);
                                }
                                else if (propertyDefinition is MySqlOvPropertyDefinition)
                                {
                                    var ovClassDefinition = (MySqlOvClassDefinition)classDefinition;
                                    ovClassDefinition.Properties.Add((MySqlOvPropertyDefinition)propertyDefinition);
                                }
                            }

                            // NOW, special handling for sqlserver identity property
                            if (SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.SqlServer &&
                            classNode.IdentifierProperties.Contains(propertyNode.Name))
                            {
                                // this property has to be a fdo identity property; its identity settings
                                // are copied to the class definition
                                PropertyPhysicalSettings4SqlServer ppsForIdentityProperty = (PropertyPhysicalSettings4SqlServer)propertyPhysicalSettings;

                                ppsForIdentityProperty.IsIdentityProperty = true;
                                var ssClassDef = (SSOvClassDefinition)classDefinition;

                                ssClassDef.IdentityIsGloballyUnique = ppsForIdentityProperty.GloballyUnique;
                                ssClassDef.IdentityIncrement = ppsForIdentityProperty.IdentityIncrement;
                                ssClassDef.IdentitySeed = ppsForIdentityProperty.IdentitySeed;
                            }
                        }
                    }
                }
            }

            return schemaMappingCollection;
        }

        public override ItemTreeNode CreateTreeNode()
        {
            return new DataStoreNode(this);
        }

        /// <summary>
        /// get schema mappings for this data element
        /// </summary>
        public PhysicalSchemaMappingCollection SchemaMappings
        {
            get
            {
                return _schemaMappingCollection;
            }
        }

        public IConnection FDOConnection
        {
            get { return m_conn; }
            set { m_conn = value; }
        }

        public DataStore(Item parent,
            string name, string desc,
            FeatureSchemaCollection collection,
            PhysicalSchemaMappingCollection schemaMappingCollection)
          : this(parent, name, desc, null, false, true)
        {
            // set data
            _schemaCollection = collection;
            // Stored before the schemas are built so each schema can look up its own mapping by
            // name.
            _schemaMappingCollection = schemaMappingCollection;

            foreach (FeatureSchema featureSchema in collection)
            {
                OvPhysicalSchemaMapping ovPhysicalSchemaMapping =
                  PhysicalMappingUtil.GetOvPhysicalMapping(schemaMappingCollection, SchemaEditorForm.ProviderName,
                    featureSchema.Name);
                // The Schema constructor adds itself to this store, so the result is not kept; a
                // schema counts as already existing only when its element state is Unchanged.
                new Schema(this, featureSchema, ovPhysicalSchemaMapping,
                  featureSchema.ElementState == SchemaElementState.SchemaElementState_Unchanged);
            }
        }

        /// <summary>
        /// costruct a new DataStore with specified parent, name and description.
        /// also indicate if the connection is built and if it's new created
        /// </summary>
        /// <param name="parent">DataStore's parent</param>
        /// <param name="name">DataStore's name</param>
        /// <param name="desc">DataStore's description</param>
        /// <param name="conn">the connection to the DataStore</param>
        /// <param name="isConnected">the connection flag</param>
        /// <param name="isCreated">indicate it's a new created DataStore</param>
        public DataStore(Item parent, string name, string desc, IConnection conn, bool isConnected, bool isCreated)
          : base(parent, name, desc, isCreated)
        {
            // Goes through the Name setter, which re-indexes the store under the same path if the
            // value differs.
            Name = name;
            Description = desc;
            m_isConnected = isConnected;
            m_conn = conn;
            m_isForeign = false;
        }

        /// <summary>
        /// This API will apply a visitor's method to visit current dataStore
        /// </summary>
        /// <param name="visitor">the visitor</param>
        /// <param name="args">any further params used for visitor's algorithm</param>
        /// <returns>output result</returns>
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return visitor.VisitDataStore(this, mode, args);
        }

        /// <summary>
        /// This API will enumerate the commands can be executed by current DataStore context
        /// </summary>
        /// <returns>returns a string array includes command keys</returns>
        public override string[] EnumerateCommands()
        {
            return new string[] {
          "Schema.New",
          "File.ImportSchema",
          "File.ExportXML"
        };
        }

        #region Properties/Attributes of DataStore
        /// <summary>
        /// indicate if the DataStore is linked rather than created new
        /// </summary>
        public bool IsForeign
        {
            get { return m_isForeign; }
            set { m_isForeign = value; }
        }
        /// <summary>
        /// DataStore's type name
        /// </summary>
        public override string ChildTypeName
        {
            // Default names for new schemas come from this localized prefix, so parsing in
            // NewDefaultName depends on it.
            get { return LocalizedStrings.GetString("Default.SchemaName"); }
        }

        /// <summary>
        /// DataStore's password
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// DataStore's coordinate system
        /// </summary>
        public string CoordinateSystem
        {
            get { return coordinateSystem; }
            set { coordinateSystem = value; }
        }

        /// <summary>
        /// Smallest valid value of DataStore's location on X axes
        /// </summary>
        public int MinX
        {
            get { return minX; }
            set { minX = value; }
        }

        /// <summary>
        /// Smallest valid value of DataStore's location on Y axes
        /// </summary>
        public int MinY
        {
            get { return minY; }
            set { minY = value; }
        }

        /// <summary>
        /// Biggest valid value of DataStore's location on X axes
        /// </summary>
        public int MaxX
        {
            get { return maxX; }
            set { maxX = value; }
        }

        /// <summary>
        /// Biggest valid value of DataStore's location on Y axes
        /// </summary>
        public int MaxY
        {
            get { return maxY; }
            set { maxY = value; }
        }

        /// <summary>
        /// DataStore's resolution
        /// </summary>
        public double Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        /// <summary>
        /// DataStore's tablespace
        /// </summary>
        public string TableSpace
        {
            get { return tableSpace; }
            set { tableSpace = value; }
        }

        /// <summary>
        /// get or set the connection flag
        /// </summary>
        public bool IsConnected
        {
            get { return m_isConnected; }
            set { m_isConnected = value; }
        }

        /// <summary>
        /// get the connection of item
        /// </summary>
        public IConnection Connection
        {
            get { return m_conn; }
        }
        #endregion Properties/Attributes
    }
    #endregion DataStore class
}
