/*
 * Holds the physical storage settings for a schema class, which a property grid edits. A base
 * class covers the table mapping, database and primary key, and three provider-specific subclasses
 * add their own fields. GetDefaultClassPhysicalSettings picks the subclass from the editor's
 * static provider type. CopyFrom duplicates an instance and keeps its runtime type, and ==
 * compares two instances field by field for that type. The base class implements
 * ICustomTypeDescriptor, so the grid sees the runtime type's public properties, each wrapped in a
 * CustomizedPropertyDescriptor. Nested converters map enum values to localized display strings
 * through parallel lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Used as-is when the provider type has no dedicated subclass. The subclasses add their own
    /// fields and depend on CopyFrom and == here to recognise them by runtime type.
    /// </summary>
    public class ClassPhysicalSettings : ICustomTypeDescriptor
    {       
        /// <summary>
        /// Reached only through IsPhysicalMappingChanged. The copy constructor copies it, but ==
        /// never compares it, so two instances that differ only in this flag are equal.
        /// </summary>
        protected bool isPhysicalMappingChanged = false;
        /// <summary>
        /// New settings map to a concrete table until TableType is changed.
        /// </summary>
        protected TableMappingType tableMappingType = TableMappingType.ConcreteTable;
        protected string dataBase = "";
        protected string primaryKeyName = "";
        /// <summary>
        /// Starts empty for new instances. The grid hides it and == ignores it, so differences in
        /// these entries never make two settings unequal.
        /// </summary>
        protected Dictionary<string, PropertyPhysicalSettings> propertyPhysicalSettingsCollection = new Dictionary<string, PropertyPhysicalSettings>();

        public ClassPhysicalSettings()
        {
        }

        /// <summary>
        /// Copies the base fields from value. The dictionary itself is not duplicated: the new
        /// instance holds the same dictionary object as value, so entries added or removed through
        /// either one show in both. A null value throws NullReferenceException on the first field
        /// read.
        /// </summary>
        public ClassPhysicalSettings(ClassPhysicalSettings value)
        {
            dataBase = value.dataBase;
            primaryKeyName = value.primaryKeyName;
            propertyPhysicalSettingsCollection = value.propertyPhysicalSettingsCollection;
            tableMappingType = value.tableMappingType;
            isPhysicalMappingChanged = value.isPhysicalMappingChanged;
        }

        [Browsable(false)]
        public bool IsPhysicalMappingChanged
        {
            get { return isPhysicalMappingChanged; }
            set { isPhysicalMappingChanged = value; }
        }

        /// <summary>
        /// Duplicates from through the copy constructor of its runtime type, so an Oracle, MySQL or
        /// SQL Server instance keeps its subclass and its extra fields. The three subclasses each
        /// derive directly from the base, so the order of the checks among them does not matter.
        /// Anything else is copied as a plain ClassPhysicalSettings. A null argument matches no
        /// 'is' test and reaches the base copy constructor, which throws.
        /// </summary>
        public static ClassPhysicalSettings CopyFrom(ClassPhysicalSettings from)
        {
            ClassPhysicalSettings classPhysicalSettings;

            if (from is ClassPhysicalSettings4Oracle)
            {
                classPhysicalSettings = new ClassPhysicalSettings4Oracle(from as ClassPhysicalSettings4Oracle);
            }
            else if (from is ClassPhysicalSettings4MySql)
            {
                classPhysicalSettings = new ClassPhysicalSettings4MySql(from as ClassPhysicalSettings4MySql);
            }
            else if (from is ClassPhysicalSettings4SqlServer)
            {
                classPhysicalSettings = new ClassPhysicalSettings4SqlServer(from as ClassPhysicalSettings4SqlServer);
            }
            else
            {
                classPhysicalSettings = new ClassPhysicalSettings(from);
            }

            return classPhysicalSettings;
        }

        /// <summary>
        /// Defined through == so the two operators cannot disagree.
        /// </summary>
        public static bool operator !=(ClassPhysicalSettings left, ClassPhysicalSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Requires the same runtime type, then compares the fields listed for that type. For
        /// example, an Oracle instance and a base instance with equal DataBase, PrimaryKeyName and
        /// TableType are unequal, because the type check fails first. The property dictionary and
        /// IsPhysicalMappingChanged are not compared in any branch.
        /// </summary>
        public static bool operator ==(ClassPhysicalSettings left, ClassPhysicalSettings right)
        {
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }
            // The casts to object make these null checks compare references instead of calling
            // this operator again, which would recurse.
            if ((object)left == null || (object)right == null)
            {
                return false;
            }
            // Past this check both sides have one type, so the casts in the branches below cannot
            // fail.
            if (left.GetType() != right.GetType())
            {
                return false;
            }
            // TableName counts here even though the grid hides it, so two Oracle settings that
            // differ only in table name are unequal.
            if (left is ClassPhysicalSettings4Oracle)
            {
                ClassPhysicalSettings4Oracle leftTemp = (ClassPhysicalSettings4Oracle)left;
                ClassPhysicalSettings4Oracle rightTemp = (ClassPhysicalSettings4Oracle)right;
                return leftTemp.dataBase == rightTemp.dataBase
                    && leftTemp.primaryKeyName == rightTemp.primaryKeyName
                    && leftTemp.tableMappingType == rightTemp.tableMappingType
                    && leftTemp.GeometryColumn == rightTemp.GeometryColumn
                    && leftTemp.Owner == rightTemp.Owner
                    && leftTemp.TableSpace == rightTemp.TableSpace
                    && leftTemp.TableName == rightTemp.TableName;
            }
            else if (left is ClassPhysicalSettings4MySql)
            {
                ClassPhysicalSettings4MySql leftTemp = (ClassPhysicalSettings4MySql)left;
                ClassPhysicalSettings4MySql rightTemp = (ClassPhysicalSettings4MySql)right;

                return leftTemp.dataBase == rightTemp.dataBase
                    && leftTemp.primaryKeyName == rightTemp.primaryKeyName
                    && leftTemp.tableMappingType == rightTemp.tableMappingType
                    && leftTemp.IndexDirectory == rightTemp.IndexDirectory
                    && leftTemp.DataDirectory == rightTemp.DataDirectory
                    && leftTemp.StorageEngine == rightTemp.StorageEngine
                    && leftTemp.TableName == rightTemp.TableName;
            }
            else if (left is ClassPhysicalSettings4SqlServer)
            {
                // Also covers the three hidden identity and uniqueness values. For example, two
                // otherwise identical instances with IdentitySeed 1 and 2 compare unequal.
                ClassPhysicalSettings4SqlServer leftTemp = (ClassPhysicalSettings4SqlServer)left;
                ClassPhysicalSettings4SqlServer rightTemp = (ClassPhysicalSettings4SqlServer)right;
                return leftTemp.dataBase == rightTemp.dataBase
                    && leftTemp.primaryKeyName == rightTemp.primaryKeyName
                    && leftTemp.tableMappingType == rightTemp.tableMappingType
                    && leftTemp.GeometryColumn == rightTemp.GeometryColumn
                    && leftTemp.Owner == rightTemp.Owner
                    && leftTemp.TextFileGroup == rightTemp.TextFileGroup
                    && leftTemp.TableFileGroup == rightTemp.TableFileGroup
                    && leftTemp.IndexFileGroup == rightTemp.IndexFileGroup
                    && leftTemp.TextInRow == rightTemp.TextInRow
                    && leftTemp.TableName == rightTemp.TableName
                    && leftTemp.GloballyUnique == rightTemp.GloballyUnique
                    && leftTemp.IdentityIncrement == rightTemp.IdentityIncrement
                    && leftTemp.IdentitySeed == rightTemp.IdentitySeed;
            }
            else
            {
                // Base instances compare only the three shared fields.
                return left.dataBase == right.dataBase
                    && left.primaryKeyName == right.primaryKeyName
                    && left.tableMappingType == right.tableMappingType;
            }
        }

        /// <summary>
        /// The converter shows the two mapping choices as localized strings in the grid.
        /// </summary>
        [TypeConverter(typeof(TableMappingTypeConverter))]
        public TableMappingType TableType
        {
            get { return tableMappingType; }
            set { tableMappingType = value; }
        }

        public string DataBase
        {
            get {
                return dataBase; }
            set { dataBase = value; }
        }

        /// <summary>
        /// Visible in the grid but not editable there; code can still assign it through the setter.
        /// </summary>
        [ReadOnly(true)]
        public string PrimaryKeyName
        {
            get { return primaryKeyName; }
            set { primaryKeyName = value; }
        }

        /// <summary>
        /// Hidden from the grid. The setter replaces the dictionary reference rather than copying
        /// entries.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, PropertyPhysicalSettings> PropertyPhysicalSettingsCollection
        {
            get { return propertyPhysicalSettingsCollection; }
            set { propertyPhysicalSettingsCollection = value; }
        }

        /// <summary>
        /// The result depends on which provider SchemaEditorForm.ProviderType holds at the moment
        /// of the call. A provider type without a case here gets a plain ClassPhysicalSettings with
        /// ConcreteTable mapping and empty strings.
        /// </summary>
        public static ClassPhysicalSettings GetDefaultClassPhysicalSettings()
        {
            switch (SchemaEditorForm.ProviderType)
            {
                case SchemaEditorForm.FdoProviderType.Oracle:
                    return new ClassPhysicalSettings4Oracle();
                case SchemaEditorForm.FdoProviderType.MySql:
                    return new ClassPhysicalSettings4MySql();
                case SchemaEditorForm.FdoProviderType.SqlServer:
                    return new ClassPhysicalSettings4SqlServer();
                default:
                    break;
            }
            return new ClassPhysicalSettings();
        }

        /// <summary>
        /// Gives the base CustomTypeConverter the enum type and two parallel lists. The string at
        /// each index is the display text for the value at the same index, so both lists must be
        /// extended and reordered together.
        /// </summary>
        public class TableMappingTypeConverter : CustomTypeConverter
        {
            public TableMappingTypeConverter()
            {
                customType = typeof(TableMappingType);

                stringList = new List<string>();
                stringList.Add(LocalizedStrings.GetString("TableMappingType.ConcreteTable"));
                stringList.Add(LocalizedStrings.GetString("TableMappingType.BaseTable"));

                valueList = new List<object>();
                valueList.Add(TableMappingType.ConcreteTable);
                valueList.Add(TableMappingType.BaseTable);
            }
            /// <summary>
            /// Unboxes both arguments to TableMappingType and compares the enum values.
            /// </summary>
            public override bool compare(object object1, object object2)
            {
                return (TableMappingType)object1 == (TableMappingType)object2;
            }
        }

        /// <summary>
        /// The numeric values are set explicitly, so the stored integers 2 and 3 stay fixed if the
        /// members are reordered.
        /// </summary>
        public enum TableMappingType
        {
            ConcreteTable = 2,
            BaseTable = 3
        }

        /// <summary>
        /// Drops nothing despite its name: every descriptor is wrapped in a
        /// CustomizedPropertyDescriptor and added to a new collection in the same order.
        /// </summary>
        private PropertyDescriptorCollection filterProperties(PropertyDescriptorCollection properties)
        {
            PropertyDescriptorCollection newProperties = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            foreach (PropertyDescriptor property in properties)
                newProperties.Add(new CustomizedPropertyDescriptor(property));
            return newProperties;
        }

        /// <summary>
        /// These ICustomTypeDescriptor members pass true for noCustomTypeDesc. TypeDescriptor then
        /// describes this object by reflection over its type instead of calling back into these
        /// methods, which would recurse.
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
        /// Reflects over the runtime type, so subclass properties are included. The attributes
        /// filter the set as TypeDescriptor normally does, and filterProperties then wraps the
        /// result.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
            return filterProperties(properties);
        }

        /// <summary>
        /// Has no attribute filter, so properties marked Browsable(false) are returned too.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, true);
            return filterProperties(properties);
        }

        /// <summary>
        /// Every descriptor's owner is this instance, including the ones wrapped by
        /// filterProperties.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
    }

    /// <summary>
    /// Adds table name, owner, tablespace and geometry column. == compares all four together with
    /// the base fields.
    /// </summary>
    public class ClassPhysicalSettings4Oracle : ClassPhysicalSettings
    {
        /// <summary>
        /// Hidden in the grid but still copied and compared, so only code can set it.
        /// </summary>
        protected string tableName = "";
        protected string owner = "";
        protected string tableSpace = "";
        protected string geometryColumn = "";

        public ClassPhysicalSettings4Oracle()
        {
        }

        /// <summary>
        /// The base constructor runs first and copies the shared fields, including the shared
        /// dictionary reference. This body then adds the four Oracle strings.
        /// </summary>
        public ClassPhysicalSettings4Oracle(ClassPhysicalSettings4Oracle value)
            : base(value)
        {
            tableName = value.tableName;
            owner = value.owner;
            tableSpace = value.tableSpace;
            geometryColumn = value.geometryColumn;
        }

        [Browsable(false)]
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public string TableSpace
        {
            get { return tableSpace; }
            set { tableSpace = value; }
        }

        public string GeometryColumn
        {
            get { return geometryColumn; }
            set { geometryColumn = value; }
        }
    }

    /// <summary>
    /// The TextInRow setting defaults to Unspecified, and both identity values start at 1.
    /// </summary>
    public class ClassPhysicalSettings4SqlServer : ClassPhysicalSettings
    {
        protected TextInRowType textInRow = TextInRowType.Unspecified;

        /// <summary>
        /// Matches three display strings by index to the three TextInRowType values, so the two
        /// lists must stay in the same order.
        /// </summary>
        public class TextInRowTypeConverter : CustomTypeConverter
        {
            public TextInRowTypeConverter()
            {
                customType = typeof(TextInRowType);

                stringList = new List<string>();
                stringList.Add(LocalizedStrings.GetString("TextInRowType.Unspecified"));
                stringList.Add(LocalizedStrings.GetString("TextInRowType.InRow"));
                stringList.Add(LocalizedStrings.GetString("TextInRowType.NotInRow"));

                valueList = new List<object>();
                valueList.Add(TextInRowType.Unspecified);
                valueList.Add(TextInRowType.InRow);
                valueList.Add(TextInRowType.NotInRow);
            }
            public override bool compare(object object1, object object2)
            {
                return (TextInRowType)object1 == (TextInRowType)object2;
            }
        }

        /// <summary>
        /// The values are implicit: 0, 1 and 2 in declaration order, which makes Unspecified equal
        /// to default(TextInRowType).
        /// </summary>
        public enum TextInRowType
        {
            Unspecified,
            InRow,
            NotInRow
        }

        protected string tableName = "";
        protected string tableFileGroup = "";
        protected string textFileGroup = "";
        protected string indexFileGroup = "";
        protected string geometryColumn = "";
        protected string owner = "";

        /// <summary>
        /// These three are private and hidden from the grid, yet == compares them and the copy
        /// constructor copies them.
        /// </summary>
        private bool globallyUnique = false;
        private int identitySeed = 1;
        private int identityIncrement = 1;

        public ClassPhysicalSettings4SqlServer()
        {
        }

        /// <summary>
        /// GeometryColumn is copied here as well, since == compares it.
        /// </summary>
        public ClassPhysicalSettings4SqlServer(ClassPhysicalSettings4SqlServer value)
            : base(value)
        {
            tableName = value.tableName;
            tableFileGroup = value.tableFileGroup;
            textFileGroup = value.textFileGroup;
            indexFileGroup = value.indexFileGroup;
            // Assigned through the property setter, which writes textInRow just as a direct field
            // copy would.
            TextInRow = value.TextInRow;
            owner = value.owner;
            geometryColumn = value.geometryColumn;

            globallyUnique = value.globallyUnique;
            identitySeed = value.identitySeed;
            identityIncrement = value.identityIncrement;
        }

        [Browsable(false)]
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        [Browsable(false)]
        public bool GloballyUnique
        {
            get { return globallyUnique; }
            set { globallyUnique = value; }
        }

        [Browsable(false)]
        public int IdentitySeed
        {
            get { return identitySeed; }
            set { identitySeed = value; }
        }

        [Browsable(false)]
        public int IdentityIncrement
        {
            get { return identityIncrement; }
            set { identityIncrement = value; }
        }

        public string TableFileGroup
        {
            get { return tableFileGroup; }
            set { tableFileGroup = value; }
        }

        public string TextFileGroup
        {
            get { return textFileGroup; }
            set { textFileGroup = value; }
        }

        public string IndexFileGroup
        {
            get { return indexFileGroup; }
            set { indexFileGroup = value; }
        }

        public string GeometryColumn
        {
            get { return geometryColumn; }
            set { geometryColumn = value; }
        }

        [TypeConverter(typeof(TextInRowTypeConverter))]
        public TextInRowType TextInRow
        {
            get { return textInRow; }
            set { textInRow = value; }
        }

        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
    }

    /// <summary>
    /// The storage engine defaults to Unknown until it is set.
    /// </summary>
    public class ClassPhysicalSettings4MySql : ClassPhysicalSettings
    {
        public enum StorageEngineType
        {
            MyISAM,
            ISAM,
            InnoDB,
            BDB,
            Merge,
            Memory,
            Federated,
            Archive,
            CSV,
            Example,
            NDB_Clustered,
            Unknown
        }

        /// <summary>
        /// Matches twelve display strings by index to the twelve StorageEngineType values. Any
        /// member added to the enum also needs an entry at the same position in both lists.
        /// </summary>
        public class StorageEngineTypeConverter : CustomTypeConverter
        {
            public StorageEngineTypeConverter()
            {
                customType = typeof(StorageEngineType);

                stringList = new List<string>();
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.MyISAM"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.ISAM"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.InnoDB"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.BDB"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.Merge"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.Memory"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.Federated"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.Archive"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.CSV"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.Example"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.NDB_Clustered"));
                stringList.Add(LocalizedStrings.GetString("StorageEngineType.Unknown"));

                valueList = new List<object>();
                valueList.Add(StorageEngineType.MyISAM);
                valueList.Add(StorageEngineType.ISAM);
                valueList.Add(StorageEngineType.InnoDB);
                valueList.Add(StorageEngineType.BDB);
                valueList.Add(StorageEngineType.Merge);
                valueList.Add(StorageEngineType.Memory);
                valueList.Add(StorageEngineType.Federated);
                valueList.Add(StorageEngineType.Archive);
                valueList.Add(StorageEngineType.CSV);
                valueList.Add(StorageEngineType.Example);
                valueList.Add(StorageEngineType.NDB_Clustered);
                valueList.Add(StorageEngineType.Unknown);
            }
            /// <summary>
            /// Unboxes both arguments to StorageEngineType and compares the enum values.
            /// </summary>
            public override bool compare(object object1, object object2)
            {
                return (StorageEngineType)object1 == (StorageEngineType)object2;
            }
        }

        protected string tableName = "";
        /// <summary>
        /// These fields are private, so subclasses reach them only through DataDirectory and
        /// IndexDirectory.
        /// </summary>
        private string dataDirectory = "";
        private string indexDirectory = "";
        private StorageEngineType storageEngine = StorageEngineType.Unknown;

        public ClassPhysicalSettings4MySql()
        {
        }

        /// <summary>
        /// The base constructor copies the shared fields first. This body copies the four MySQL
        /// fields, and == compares every one of them.
        /// </summary>
        public ClassPhysicalSettings4MySql(ClassPhysicalSettings4MySql value)
            : base(value)
        {
            tableName = value.tableName;
            dataDirectory = value.dataDirectory;
            indexDirectory = value.indexDirectory;
            storageEngine = value.storageEngine;
        }

        [Browsable(false)]
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string DataDirectory
        {
            get { return dataDirectory; }
            set { dataDirectory = value; }
        }

        public string IndexDirectory
        {
            get { return indexDirectory; }
            set { indexDirectory = value; }
        }

        /// <summary>
        /// StorageEngineTypeConverter displays the value as a localized name.
        /// </summary>
        [TypeConverter(typeof(StorageEngineTypeConverter))]
        public StorageEngineType StorageEngine
        {
            get { return storageEngine; }
            set { storageEngine = value; }
        }
    }
}
