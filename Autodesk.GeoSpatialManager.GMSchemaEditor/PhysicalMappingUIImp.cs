/*
 * Translates physical-mapping settings between the editor's per-database setting objects and the
 * FDO RDBMS schema-override objects for Oracle, SQL Server and MySQL, for both classes and
 * properties. Each database has a reader for classes and one for properties, which copy an
 * existing override definition into a setting object passed by ref. Each also has a creator for
 * classes and one for properties, which build a fresh override definition from a setting object
 * and a name. Enum values cross between the two worlds through switches and if chains. Unmatched
 * values fall back to a concrete-table mapping, to Unspecified or Unknown, or to NoOverride. All
 * members are static and share no state, so calls can come in any order.
 */
using System;

using Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using OracleOverride = Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle;
using SqlServerOverride = Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer;
using MySqlOverride = Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL;

using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Commands.Schema;


namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Groups the static converters; an instance carries no fields, so the conversions never depend
    /// on which instance, if any, exists.
    /// </summary>
    public class PhysicalMappingUIImp
    {
        /// <summary>
        /// Empty constructor; every converter below is static and is called through the type, not
        /// an instance.
        /// </summary>
        public PhysicalMappingUIImp()
        { }

        /// <summary>
        /// Fills an Oracle class setting with the table name, mapping type, owner, database,
        /// tablespace and primary-key name taken from an Oracle override class. Strings are copied
        /// as they are, so a null owner or tablespace reaches the setting as null, whereas the SQL
        /// Server and MySQL readers substitute empty strings. Writes go into the object the caller
        /// passed and never reassign the reference.
        /// </summary>
        public static void GetClassPhysicalMappingSettingOracle(OracleOverride.OvClassDefinition ovClass, ref ClassPhysicalSettings4Oracle oracleUISetting)
        {
            // With no class or no table there is nothing to read, and the setting keeps whatever
            // values the caller put in it before the call.
            if (ovClass == null || ovClass.Table == null)
                return;

            // The table must really be an Oracle OvTable; any other table type makes this cast
            // throw InvalidCastException.
            OracleOverride.OvTable ovTable = (OracleOverride.OvTable)ovClass.Table;

            oracleUISetting.TableName = ovTable.Name;
            // Any mapping value other than BaseTable or ConcreteTable is shown as ConcreteTable.
            // Reading such a class and then recreating it with CreateClassPhysicalMappingOracle
            // therefore yields a ConcreteTable mapping.
            switch (ovClass.TableMapping)
            {
                case OvTableMappingType.BaseTable:
                    oracleUISetting.TableType = ClassPhysicalSettings.TableMappingType.BaseTable;
                    break;
                case OvTableMappingType.ConcreteTable:
                    oracleUISetting.TableType = ClassPhysicalSettings.TableMappingType.ConcreteTable;
                    break;
                default:
                    oracleUISetting.TableType = ClassPhysicalSettings.TableMappingType.ConcreteTable;
                    break;
            }
            oracleUISetting.Owner = ovTable.Owner;
            oracleUISetting.DataBase = ovTable.Database;
            oracleUISetting.TableSpace = ovTable.Tablespace;
            // The primary-key name is read through the OvTable type imported from the shared
            // Override namespace rather than through the Oracle alias.
            oracleUISetting.PrimaryKeyName = ((OvTable)ovTable).PKeyName;
            // GeometryColumn is always reset to an empty string; no geometry column is taken from
            // the override class here.
            oracleUISetting.GeometryColumn = "";
        }


        /// <summary>
        /// Fills a SQL Server class setting like the Oracle reader, and also copies the three file
        /// groups, the identity settings and the text-in-row option. Every string except the table
        /// name has null replaced with an empty string.
        /// </summary>
        public static void GetClassPhysicalMappingSettingSqlServer(SqlServerOverride.OvClassDefinition ovClass, ref ClassPhysicalSettings4SqlServer sqlServerUISetting)
        {
            if (ovClass == null || ovClass.Table == null)
                return;

            // The table must be a SQL Server OvTable, otherwise this cast throws
            // InvalidCastException.
            SqlServerOverride.OvTable ovTable = (SqlServerOverride.OvTable)ovClass.Table;

            sqlServerUISetting.TableName = ovTable.Name;
            // Same fallback as the Oracle reader: unlisted mapping values are shown as
            // ConcreteTable.
            switch (ovClass.TableMapping)
            {
                case OvTableMappingType.BaseTable:
                    sqlServerUISetting.TableType = ClassPhysicalSettings.TableMappingType.BaseTable;
                    break;
                case OvTableMappingType.ConcreteTable:
                    sqlServerUISetting.TableType = ClassPhysicalSettings.TableMappingType.ConcreteTable;
                    break;
                default:
                    sqlServerUISetting.TableType = ClassPhysicalSettings.TableMappingType.ConcreteTable;
                    break;
            }

            // Null becomes an empty string; for example, a table with no Database gives DataBase
            // == "" rather than null.
            sqlServerUISetting.DataBase = ovTable.Database == null ? "" : ovTable.Database;
            sqlServerUISetting.IndexFileGroup = ovTable.IndexFilegroup == null ? "" : ovTable.IndexFilegroup;
            sqlServerUISetting.Owner = ovTable.Owner == null ? "" : ovTable.Owner;
            // The key name is read through the shared OvTable type, twice: once for the null test
            // and once for the value.
            sqlServerUISetting.PrimaryKeyName = ((OvTable)ovTable).PKeyName == null ? "" : ((OvTable)ovTable).PKeyName;
            sqlServerUISetting.TableFileGroup = ovTable.TableFilegroup == null ? "" : ovTable.TableFilegroup;
            sqlServerUISetting.TextFileGroup = ovTable.TextFilegroup == null ? "" : ovTable.TextFilegroup;
            // Identity values come from the class definition, not from the table: global
            // uniqueness, seed and increment are copied unchanged.
            sqlServerUISetting.GloballyUnique = ovClass.IdentityIsGloballyUnique;
            sqlServerUISetting.IdentitySeed = ovClass.IdentitySeed;
            sqlServerUISetting.IdentityIncrement = ovClass.IdentityIncrement;
            // OverrideOption is shown as NotInRow, and any other option, including
            // NoOverrideOption, is shown as Unspecified. CreateClassPhysicalMappingSqlServer
            // reverses this, so NotInRow round-trips to OverrideOption and Unspecified to
            // NoOverrideOption.
            if (ovTable.TextInRow == SqlServerOverride.OvTextInRowOption.InRow)
                sqlServerUISetting.TextInRow = ClassPhysicalSettings4SqlServer.TextInRowType.InRow;
            else if (ovTable.TextInRow == SqlServerOverride.OvTextInRowOption.OverrideOption)
                sqlServerUISetting.TextInRow = ClassPhysicalSettings4SqlServer.TextInRowType.NotInRow;
            else
                sqlServerUISetting.TextInRow = ClassPhysicalSettings4SqlServer.TextInRowType.Unspecified;

            // GeometryColumn is always cleared, as in the Oracle reader.
            sqlServerUISetting.GeometryColumn = "";
        }


        /// <summary>
        /// Fills a MySQL class setting with the table name, mapping type, database, data and index
        /// directories, primary-key name and storage engine. Null strings other than the table name
        /// become empty. Owner and GeometryColumn are not written, so they keep the caller's
        /// values.
        /// </summary>
        public static void GetClassPhysicalMappingSettingMySql(MySqlOverride.OvClassDefinition ovClass, ref ClassPhysicalSettings4MySql mySqlUISetting)
        {
            // A missing class or table leaves the setting exactly as passed in.
            if (ovClass == null || ovClass.Table == null)
                return;

            // The table must be a MySQL OvTable or this cast throws InvalidCastException.
            MySqlOverride.OvTable ovTable = (MySqlOverride.OvTable)ovClass.Table;

            mySqlUISetting.TableName = ovTable.Name;
            // Unlisted mapping values fall back to ConcreteTable, as in the other readers.
            switch (ovClass.TableMapping)
            {
                case OvTableMappingType.BaseTable:
                    mySqlUISetting.TableType = ClassPhysicalSettings.TableMappingType.BaseTable;
                    break;
                case OvTableMappingType.ConcreteTable:
                    mySqlUISetting.TableType = ClassPhysicalSettings.TableMappingType.ConcreteTable;
                    break;
                default:
                    mySqlUISetting.TableType = ClassPhysicalSettings.TableMappingType.ConcreteTable;
                    break;
            }

            // Each null string is turned into "" so the setting holds no null text for these four
            // fields.
            mySqlUISetting.DataBase = ovTable.Database == null ? "" : ovTable.Database;
            mySqlUISetting.DataDirectory = ovTable.DataDirectory == null ? "" : ovTable.DataDirectory;
            mySqlUISetting.IndexDirectory = ovTable.IndexDirectory == null ? "" : ovTable.IndexDirectory;
            mySqlUISetting.PrimaryKeyName = ((OvTable)ovTable).PKeyName == null ? "" : ((OvTable)ovTable).PKeyName;
            // Engines are matched one by one by name. Any engine not in the chain, such as
            // Unspecified, becomes Unknown, which CreateClassPhysicalMappingMySql turns back into
            // Unspecified.
            if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.Archive)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.Archive;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.BDB)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.BDB;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.CSV)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.CSV;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.Example)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.Example;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.Federated)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.Federated;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.InnoDB)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.InnoDB;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.ISAM)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.ISAM;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.Memory)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.Memory;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.Merge)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.Merge;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.MyISAM)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.MyISAM;
            else if (ovTable.StorageEngine == MySqlOverride.OvStorageEngineType.NDB_Clustered)
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.NDB_Clustered;
            else
                mySqlUISetting.StorageEngine = ClassPhysicalSettings4MySql.StorageEngineType.Unknown;
        }

        /// <summary>
        /// Builds a new Oracle override class named after the feature class, holding a new table
        /// filled from the setting. Strings are copied without conversion, so an empty owner stays
        /// an empty string rather than becoming null. The setting's GeometryColumn is not used.
        /// </summary>
        public static OracleOverride.OvClassDefinition CreateClassPhysicalMappingOracle(ClassPhysicalSettings4Oracle oraUISetting, string featClassName)
        {
            // A fresh definition is made on every call; no existing override object is modified.
            OracleOverride.OvClassDefinition ovClass = new OracleOverride.OvClassDefinition();

            // Set the class name same as feat class name
            ovClass.Name = featClassName;

            // UI table types other than BaseTable and ConcreteTable map to ConcreteTable, matching
            // the reader's default.
            switch (oraUISetting.TableType)
            {
                case ClassPhysicalSettings.TableMappingType.BaseTable:
                    ovClass.TableMapping = OvTableMappingType.BaseTable;
                    break;
                case ClassPhysicalSettings.TableMappingType.ConcreteTable:
                    ovClass.TableMapping = OvTableMappingType.ConcreteTable;
                    break;
                default:
                    ovClass.TableMapping = OvTableMappingType.ConcreteTable;
                    break;
            }

            // The table name goes to the constructor, and the remaining table fields are assigned
            // afterwards.
            OracleOverride.OvTable ovTable = new Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvTable(oraUISetting.TableName);
            ovTable.Owner = oraUISetting.Owner;
            ovTable.Database = oraUISetting.DataBase;
            ovTable.Tablespace = oraUISetting.TableSpace;
            ovTable.PKeyName = oraUISetting.PrimaryKeyName;

            // Attaching the table matters to the readers, which return early for a class whose
            // Table is null.
            ovClass.Table = ovTable;

            return ovClass;
        }

        /// <summary>
        /// Builds a new SQL Server override class named after the feature class, with a table
        /// carrying owner, database, primary-key name, the three file groups and the text-in-row
        /// option from the setting.
        /// </summary>
        public static SqlServerOverride.OvClassDefinition CreateClassPhysicalMappingSqlServer(ClassPhysicalSettings4SqlServer sqlServerUISetting, string featClassName)
        {
            // A new definition is created on each call; the caller receives it as the only
            // reference.
            SqlServerOverride.OvClassDefinition ovClass = new SqlServerOverride.OvClassDefinition();

            // Set the class name same as feat class name
            ovClass.Name = featClassName;

            // Unlisted UI table types fall back to ConcreteTable.
            switch (sqlServerUISetting.TableType)
            {
                case ClassPhysicalSettings.TableMappingType.BaseTable:
                    ovClass.TableMapping = OvTableMappingType.BaseTable;
                    break;
                case ClassPhysicalSettings.TableMappingType.ConcreteTable:
                    ovClass.TableMapping = OvTableMappingType.ConcreteTable;
                    break;
                default:
                    ovClass.TableMapping = OvTableMappingType.ConcreteTable;
                    break;
            }

            // The table name is passed to the constructor; the other fields follow as plain
            // assignments, so empty strings from the reader stay empty strings.
            SqlServerOverride.OvTable ovTable = new SqlServerOverride.OvTable(sqlServerUISetting.TableName);
            ovTable.Owner = sqlServerUISetting.Owner;
            ovTable.Database = sqlServerUISetting.DataBase;
            ovTable.PKeyName = sqlServerUISetting.PrimaryKeyName;
            ovTable.IndexFilegroup = sqlServerUISetting.IndexFileGroup;
            ovTable.TableFilegroup = sqlServerUISetting.TableFileGroup;
            ovTable.TextFilegroup = sqlServerUISetting.TextFileGroup;

            // InRow maps to InRow and NotInRow to OverrideOption. Unspecified and any other value
            // map to NoOverrideOption, which the reader shows as Unspecified again.
            if (sqlServerUISetting.TextInRow == ClassPhysicalSettings4SqlServer.TextInRowType.InRow)
                ovTable.TextInRow = SqlServerOverride.OvTextInRowOption.InRow;
            else if (sqlServerUISetting.TextInRow == ClassPhysicalSettings4SqlServer.TextInRowType.NotInRow)
                ovTable.TextInRow = SqlServerOverride.OvTextInRowOption.OverrideOption;
            else
                ovTable.TextInRow = SqlServerOverride.OvTextInRowOption.NoOverrideOption;


            // The table must be attached for the readers to see any table settings on this class.
            ovClass.Table = ovTable;

            return ovClass;
        }

        /// <summary>
        /// Builds a new MySQL override class named after the feature class, with a table carrying
        /// database, primary-key name, data and index directories and storage engine. No owner is
        /// set on the table.
        /// </summary>
        public static MySqlOverride.OvClassDefinition CreateClassPhysicalMappingMySql(ClassPhysicalSettings4MySql mySqlUISetting, string featClassName)
        {
            // Each call produces an independent new definition.
            MySqlOverride.OvClassDefinition ovClass = new MySqlOverride.OvClassDefinition();

            // Set the class name same as feat class name
            ovClass.Name = featClassName;

            // Unlisted UI table types fall back to ConcreteTable.
            switch (mySqlUISetting.TableType)
            {
                case ClassPhysicalSettings.TableMappingType.BaseTable:
                    ovClass.TableMapping = OvTableMappingType.BaseTable;
                    break;
                case ClassPhysicalSettings.TableMappingType.ConcreteTable:
                    ovClass.TableMapping = OvTableMappingType.ConcreteTable;
                    break;
                default:
                    ovClass.TableMapping = OvTableMappingType.ConcreteTable;
                    break;
            }

            // The table name is given at construction; the remaining fields are assigned directly
            // from the setting.
            MySqlOverride.OvTable ovTable = new MySqlOverride.OvTable(mySqlUISetting.TableName);
            ovTable.Database = mySqlUISetting.DataBase;
            ovTable.PKeyName = mySqlUISetting.PrimaryKeyName;
            ovTable.DataDirectory = mySqlUISetting.DataDirectory;
            ovTable.IndexDirectory = mySqlUISetting.IndexDirectory;

            // Unknown and any value not listed both become Unspecified, so the first branch and
            // the final else give the same result. Every named engine maps to the engine of the
            // same name.
            if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.Unknown)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.Unspecified;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.Archive)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.Archive;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.BDB)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.BDB;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.CSV)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.CSV;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.Example)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.Example;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.Federated)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.Federated;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.InnoDB)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.InnoDB;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.ISAM)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.ISAM;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.Memory)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.Memory;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.Merge)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.Merge;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.MyISAM)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.MyISAM;
            else if (mySqlUISetting.StorageEngine == ClassPhysicalSettings4MySql.StorageEngineType.NDB_Clustered)
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.NDB_Clustered;
            else
                ovTable.StorageEngine = MySqlOverride.OvStorageEngineType.Unspecified;

            // A class without this table would be skipped by GetClassPhysicalMappingSettingMySql.
            ovClass.Table = ovTable;

            return ovClass;
        }

        /// <summary>
        /// Records in the setting which kind of Oracle property the override is and the column it
        /// maps to. The column name is not first set to the property name here, so a case that
        /// finds no column leaves ColumnName as the caller had it. Geometric column and content
        /// types are not read for Oracle.
        /// </summary>
        public static void GetPropertyPhysicalMappingSettingOracle(OracleOverride.IOvPropertyDefinition iovPropDef, ref PropertyPhysicalSettings4Oracle propSetting)
        {
            // A null definition leaves the setting untouched.
            if (iovPropDef == null)
                return;

            // The runtime type chooses the branch. A definition of none of the three kinds sets
            // neither PropertyType nor ColumnName.
            if (iovPropDef is OracleOverride.OvDataPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_DataProperty;
                OracleOverride.OvDataPropertyDefinition OvProp = (OracleOverride.OvDataPropertyDefinition)iovPropDef;
                // The data property is expected to have a Column; a null Column makes the Name
                // access below throw NullReferenceException.
                OracleOverride.OvColumn ovColumn = OvProp.Column;
                propSetting.ColumnName = ovColumn.Name;
            }
            else if (iovPropDef is OracleOverride.OvObjectPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_ObjectProperty;
                OracleOverride.OvObjectPropertyDefinition OvProp = (OracleOverride.OvObjectPropertyDefinition)iovPropDef;
                // The mapping decides where the column name comes from: a single mapping gives its
                // Prefix and a concrete mapping gives its Name. Any other mapping sets no column
                // name.
                OracleOverride.IOvPropertyMappingDefinition iovMappingDef = OvProp.MappingDefinition;
                if (iovMappingDef is OracleOverride.OvPropertyMappingSingle)
                {
                    OracleOverride.OvPropertyMappingSingle OvMap = (OracleOverride.OvPropertyMappingSingle)iovMappingDef;
                    // Reading Prefix matches CreatePropertyPhysicalMappingOracle, which writes the
                    // column name into both Name and Prefix, so the value round-trips unchanged.
                    propSetting.ColumnName = OvMap.Prefix;
                }
                else if (iovMappingDef is OracleOverride.OvPropertyMappingConcrete)
                {
                    // A concrete mapping is read through the interface's Name, with no cast
                    // needed.
                    propSetting.ColumnName = iovMappingDef.Name;
                }
            }
            else if (iovPropDef is OracleOverride.OvGeometricPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_GeometricProperty;
                OracleOverride.OvGeometricPropertyDefinition OvProp = (OracleOverride.OvGeometricPropertyDefinition)iovPropDef;
                // The geometric property is expected to have a Column, as with data properties.
                OracleOverride.OvGeometricColumn ovColumn = OvProp.Column;
                propSetting.ColumnName = ovColumn.Name;
            }
        }


        /// <summary>
        /// Records the kind and column name of a SQL Server property override, and for geometric
        /// properties also its column type and content type.
        /// </summary>
        public static void GetPropertyPhysicalMappingSettingSqlServer(SqlServerOverride.IOvPropertyDefinition iovPropDef, ref PropertyPhysicalSettings4SqlServer propSetting)
        {
            if (iovPropDef == null)
                return;

            // The property name serves as a fallback column name. It survives only when no branch
            // overwrites it, for example for an object property whose mapping is neither single
            // nor concrete, or for a definition of another kind.
            propSetting.ColumnName = iovPropDef.Name;

            if (iovPropDef is SqlServerOverride.OvDataPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_DataProperty;
                SqlServerOverride.OvDataPropertyDefinition OvProp = (SqlServerOverride.OvDataPropertyDefinition)iovPropDef;
                // Assumes the data property has a Column; if it is null, reading its Name throws
                // NullReferenceException.
                SqlServerOverride.OvColumn ovColumn = OvProp.Column;
                propSetting.ColumnName = ovColumn.Name;
            }
            else if (iovPropDef is SqlServerOverride.OvObjectPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_ObjectProperty;
                SqlServerOverride.OvObjectPropertyDefinition OvProp = (SqlServerOverride.OvObjectPropertyDefinition)iovPropDef;
                SqlServerOverride.IOvPropertyMappingDefinition iovMappingDef = OvProp.MappingDefinition;
                // A single mapping yields its Prefix, the same value the creator stores in both
                // Name and Prefix; a concrete mapping yields its Name.
                if (iovMappingDef is SqlServerOverride.OvPropertyMappingSingle)
                {
                    SqlServerOverride.OvPropertyMappingSingle OvMap = (SqlServerOverride.OvPropertyMappingSingle)iovMappingDef;
                    propSetting.ColumnName = OvMap.Prefix;
                }
                else if (iovMappingDef is SqlServerOverride.OvPropertyMappingConcrete)
                {
                    propSetting.ColumnName = iovMappingDef.Name;
                }
            }
            else if (iovPropDef is SqlServerOverride.OvGeometricPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_GeometricProperty;
                SqlServerOverride.OvGeometricPropertyDefinition OvProp = (SqlServerOverride.OvGeometricPropertyDefinition)iovPropDef;
                SqlServerOverride.OvGeometricColumn ovColumn = OvProp.Column;
                // The column name replaces the fallback property name set above.
                propSetting.ColumnName = ovColumn.Name;

                // Any column type not listed, such as NoOverride, becomes Default.
                // CreatePropertyPhysicalMappingSqlServer maps Default back to NoOverride, so the
                // pair round-trips.
                if (OvProp.GeometricColumnType == OvGeometricColumnType.BLOB)
                    propSetting.ColumnType = ColumnTypeType.BLOB;
                else if (OvProp.GeometricColumnType == OvGeometricColumnType.BuiltinType)
                    propSetting.ColumnType = ColumnTypeType.Built_In;
                else if (OvProp.GeometricColumnType == OvGeometricColumnType.CLOB)
                    propSetting.ColumnType = ColumnTypeType.CLOB;
                else if (OvProp.GeometricColumnType == OvGeometricColumnType.String)
                    propSetting.ColumnType = ColumnTypeType.String;
                else
                    propSetting.ColumnType = ColumnTypeType.Default;

                // AGFText is shown as AGF_Text and BuiltinType as Built_In. Anything unlisted,
                // such as NoOverride, becomes Default.
                if (OvProp.GeometricContentType == OvGeometricContentType.AGF)
                    propSetting.ContentType = ContentTypeType.AGF;
                else if (OvProp.GeometricContentType == OvGeometricContentType.AGFText)
                    propSetting.ContentType = ContentTypeType.AGF_Text;
                else if (OvProp.GeometricContentType == OvGeometricContentType.BuiltinType)
                    propSetting.ContentType = ContentTypeType.Built_In;
                else if (OvProp.GeometricContentType == OvGeometricContentType.WKB)
                    propSetting.ContentType = ContentTypeType.WKB;
                else if (OvProp.GeometricContentType == OvGeometricContentType.WKT)
                    propSetting.ContentType = ContentTypeType.WKT;
                else
                    propSetting.ContentType = ContentTypeType.Default;
            }
        }


        /// <summary>
        /// Reads a MySQL property override the same way as the SQL Server reader: kind, column
        /// name, and for geometric properties the column and content types.
        /// </summary>
        public static void GetPropertyPhysicalMappingSettingMySql(MySqlOverride.IOvPropertyDefinition iovPropDef, ref PropertyPhysicalSettings4MySql propSetting)
        {
            // A null definition returns at once and writes nothing.
            if (iovPropDef == null)
                return;

            // The property name is the fallback column name, kept only when no branch below sets
            // one.
            propSetting.ColumnName = iovPropDef.Name;

            if (iovPropDef is MySqlOverride.OvDataPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_DataProperty;
                MySqlOverride.OvDataPropertyDefinition OvProp = (MySqlOverride.OvDataPropertyDefinition)iovPropDef;
                MySqlOverride.OvColumn ovColumn = OvProp.Column;
                // A null Column on the data property throws NullReferenceException here.
                propSetting.ColumnName = ovColumn.Name;
            }
            else if (iovPropDef is MySqlOverride.OvObjectPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_ObjectProperty;
                MySqlOverride.OvObjectPropertyDefinition OvProp = (MySqlOverride.OvObjectPropertyDefinition)iovPropDef;
                MySqlOverride.IOvPropertyMappingDefinition iovMappingDef = OvProp.MappingDefinition;
                // Single mappings give their Prefix and concrete mappings give their Name; any
                // other mapping keeps the fallback property name.
                if (iovMappingDef is MySqlOverride.OvPropertyMappingSingle)
                {
                    MySqlOverride.OvPropertyMappingSingle OvMap = (MySqlOverride.OvPropertyMappingSingle)iovMappingDef;
                    propSetting.ColumnName = OvMap.Prefix;
                }
                else if (iovMappingDef is MySqlOverride.OvPropertyMappingConcrete)
                {
                    propSetting.ColumnName = iovMappingDef.Name;
                }
            }
            else if (iovPropDef is MySqlOverride.OvGeometricPropertyDefinition)
            {
                propSetting.PropertyType = PropertyType.PropertyType_GeometricProperty;
                MySqlOverride.OvGeometricPropertyDefinition OvProp = (MySqlOverride.OvGeometricPropertyDefinition)iovPropDef;
                MySqlOverride.OvGeometricColumn ovColumn = OvProp.Column;
                // The geometric column name overrides the fallback.
                propSetting.ColumnName = ovColumn.Name;

                // Unlisted column types, such as NoOverride, are shown as Default.
                if (OvProp.GeometricColumnType == OvGeometricColumnType.BLOB)
                    propSetting.ColumnType = ColumnTypeType.BLOB;
                else if (OvProp.GeometricColumnType == OvGeometricColumnType.BuiltinType)
                    propSetting.ColumnType = ColumnTypeType.Built_In;
                else if (OvProp.GeometricColumnType == OvGeometricColumnType.CLOB)
                    propSetting.ColumnType = ColumnTypeType.CLOB;
                else if (OvProp.GeometricColumnType == OvGeometricColumnType.String)
                    propSetting.ColumnType = ColumnTypeType.String;
                else
                    propSetting.ColumnType = ColumnTypeType.Default;

                // Unlisted content types, such as NoOverride, are shown as Default, which the
                // MySQL creator turns back into NoOverride.
                if (OvProp.GeometricContentType == OvGeometricContentType.AGF)
                    propSetting.ContentType = ContentTypeType.AGF;
                else if (OvProp.GeometricContentType == OvGeometricContentType.AGFText)
                    propSetting.ContentType = ContentTypeType.AGF_Text;
                else if (OvProp.GeometricContentType == OvGeometricContentType.BuiltinType)
                    propSetting.ContentType = ContentTypeType.Built_In;
                else if (OvProp.GeometricContentType == OvGeometricContentType.WKB)
                    propSetting.ContentType = ContentTypeType.WKB;
                else if (OvProp.GeometricContentType == OvGeometricContentType.WKT)
                    propSetting.ContentType = ContentTypeType.WKT;
                else
                    propSetting.ContentType = ContentTypeType.Default;
            }
        }


        /// <summary>
        /// Builds a new Oracle property override named propName, of the kind given by the setting.
        /// A null setting returns null. A kind other than data, object or geometric also returns
        /// null, because iov keeps its initial value.
        /// </summary>
        public static OracleOverride.IOvPropertyDefinition CreatePropertyPhysicalMappingOracle(PropertyPhysicalSettings4Oracle propSetting, string propName)
        {
            if (propSetting == null)
                return null;

            OracleOverride.IOvPropertyDefinition iov = null;

            if (propSetting.PropertyType == PropertyType.PropertyType_DataProperty)
            {
                OracleOverride.OvDataPropertyDefinition DataProp = new OracleOverride.OvDataPropertyDefinition(propName);
                // The data property gets a new column named from the setting; an empty ColumnName
                // is passed on as is.
                DataProp.Column = new OracleOverride.OvColumn(propSetting.ColumnName);
                iov = DataProp;
            }
            else if (propSetting.PropertyType == PropertyType.PropertyType_ObjectProperty)
            {
                OracleOverride.OvObjectPropertyDefinition objectProp = new OracleOverride.OvObjectPropertyDefinition(propName);
                // Object properties always get a single mapping, never a concrete one, with the
                // column name stored as both Name and Prefix. The readers take the Prefix back.
                OracleOverride.OvPropertyMappingSingle propMapping = new OracleOverride.OvPropertyMappingSingle();
                propMapping.Name = propSetting.ColumnName;
                propMapping.Prefix = propSetting.ColumnName;
                objectProp.MappingDefinition = propMapping;
                iov = objectProp;
            }

            else if (propSetting.PropertyType == PropertyType.PropertyType_GeometricProperty)
            {
                // Oracle geometric properties get only a column. The setting's ColumnType and
                // ContentType are not applied to the new definition.
                OracleOverride.OvGeometricPropertyDefinition geomProp = new OracleOverride.OvGeometricPropertyDefinition(propName);
                geomProp.Column = new OracleOverride.OvGeometricColumn(propSetting.ColumnName);
                iov = geomProp;
            }

            // Returns null when the property kind matched none of the branches above.
            return iov;
        }


        /// <summary>
        /// Builds a new SQL Server property override named propName of the setting's kind,
        /// returning null for a null setting or an unmatched kind.
        /// </summary>
        public static SqlServerOverride.IOvPropertyDefinition CreatePropertyPhysicalMappingSqlServer(PropertyPhysicalSettings4SqlServer propSetting, string propName)
        {
            if (propSetting == null)
                return null;

            SqlServerOverride.IOvPropertyDefinition iov = null;

            if (propSetting.PropertyType == PropertyType.PropertyType_DataProperty)
            {
                SqlServerOverride.OvDataPropertyDefinition DataProp = new SqlServerOverride.OvDataPropertyDefinition(propName);
                // The column is built from the setting's ColumnName, not from propName, so the
                // property and column names can differ.
                DataProp.Column = new SqlServerOverride.OvColumn(propSetting.ColumnName);
                iov = DataProp;
            }
            else if (propSetting.PropertyType == PropertyType.PropertyType_ObjectProperty)
            {
                SqlServerOverride.OvObjectPropertyDefinition objectProp = new SqlServerOverride.OvObjectPropertyDefinition(propName);
                // As in the Oracle creator, the object property gets a single mapping whose Name
                // and Prefix both hold the column name.
                SqlServerOverride.OvPropertyMappingSingle propMapping = new SqlServerOverride.OvPropertyMappingSingle();
                propMapping.Name = propSetting.ColumnName;
                propMapping.Prefix = propSetting.ColumnName;
                objectProp.MappingDefinition = propMapping;
                iov = objectProp;
            }
            else if (propSetting.PropertyType == PropertyType.PropertyType_GeometricProperty)
            {
                SqlServerOverride.OvGeometricPropertyDefinition geomProp = new SqlServerOverride.OvGeometricPropertyDefinition(propName);

                // Default and any unlisted column type become NoOverride. For example, a setting
                // with ColumnType Default, read back by the SQL Server reader, shows Default
                // again.
                if (propSetting.ColumnType == ColumnTypeType.BLOB)
                    geomProp.GeometricColumnType = OvGeometricColumnType.BLOB;
                else if (propSetting.ColumnType == ColumnTypeType.Built_In)
                    geomProp.GeometricColumnType = OvGeometricColumnType.BuiltinType;
                else if (propSetting.ColumnType == ColumnTypeType.CLOB)
                    geomProp.GeometricColumnType = OvGeometricColumnType.CLOB;
                else if (propSetting.ColumnType == ColumnTypeType.String)
                    geomProp.GeometricColumnType = OvGeometricColumnType.String;
                else
                    geomProp.GeometricColumnType = OvGeometricColumnType.NoOverride;

                // Default and any unlisted content type become NoOverride; the named types map
                // one-to-one, with AGF_Text becoming AGFText.
                if (propSetting.ContentType == ContentTypeType.AGF)
                    geomProp.GeometricContentType = OvGeometricContentType.AGF;
                else if (propSetting.ContentType == ContentTypeType.AGF_Text)
                    geomProp.GeometricContentType = OvGeometricContentType.AGFText;
                else if (propSetting.ContentType == ContentTypeType.Built_In)
                    geomProp.GeometricContentType = OvGeometricContentType.BuiltinType;
                else if (propSetting.ContentType == ContentTypeType.WKB)
                    geomProp.GeometricContentType = OvGeometricContentType.WKB;
                else if (propSetting.ContentType == ContentTypeType.WKT)
                    geomProp.GeometricContentType = OvGeometricContentType.WKT;
                else
                    geomProp.GeometricContentType = OvGeometricContentType.NoOverride;

                // The geometric column is created from ColumnName after both types are set.
                geomProp.Column = new SqlServerOverride.OvGeometricColumn(propSetting.ColumnName);
                iov = geomProp;
            }

            // Null when the setting's property kind matched no branch.
            return iov;
        }


        /// <summary>
        /// Builds a new MySQL property override named propName of the setting's kind. It returns
        /// null for a null setting or for an unmatched property kind.
        /// </summary>
        public static MySqlOverride.IOvPropertyDefinition CreatePropertyPhysicalMappingMySql(PropertyPhysicalSettings4MySql propSetting, string propName)
        {
            if (propSetting == null)
                return null;

            MySqlOverride.IOvPropertyDefinition iov = null;

            if (propSetting.PropertyType == PropertyType.PropertyType_DataProperty)
            {
                MySqlOverride.OvDataPropertyDefinition DataProp = new MySqlOverride.OvDataPropertyDefinition(propName);
                // The data column is named from the setting's ColumnName.
                DataProp.Column = new MySqlOverride.OvColumn(propSetting.ColumnName);
                iov = DataProp;
            }
            else if (propSetting.PropertyType == PropertyType.PropertyType_ObjectProperty)
            {
                MySqlOverride.OvObjectPropertyDefinition objectProp = new MySqlOverride.OvObjectPropertyDefinition(propName);
                // A single mapping with the column name as both Name and Prefix, matching what the
                // MySQL reader expects to find.
                MySqlOverride.OvPropertyMappingSingle propMapping = new MySqlOverride.OvPropertyMappingSingle();
                propMapping.Name = propSetting.ColumnName;
                propMapping.Prefix = propSetting.ColumnName;
                objectProp.MappingDefinition = propMapping;
                iov = objectProp;
            }

            else if (propSetting.PropertyType == PropertyType.PropertyType_GeometricProperty)
            {
                MySqlOverride.OvGeometricPropertyDefinition geomProp = new MySqlOverride.OvGeometricPropertyDefinition(propName);
                // Here the column is attached before the types are chosen.
                geomProp.Column = new MySqlOverride.OvGeometricColumn(propSetting.ColumnName);

                // Default and any unlisted column type become NoOverride.
                if (propSetting.ColumnType == ColumnTypeType.BLOB)
                    geomProp.GeometricColumnType = OvGeometricColumnType.BLOB;
                else if (propSetting.ColumnType == ColumnTypeType.Built_In)
                    geomProp.GeometricColumnType = OvGeometricColumnType.BuiltinType;
                else if (propSetting.ColumnType == ColumnTypeType.CLOB)
                    geomProp.GeometricColumnType = OvGeometricColumnType.CLOB;
                else if (propSetting.ColumnType == ColumnTypeType.String)
                    geomProp.GeometricColumnType = OvGeometricColumnType.String;
                else
                    geomProp.GeometricColumnType = OvGeometricColumnType.NoOverride;

                // Default and any unlisted content type become NoOverride, which the reader shows
                // as Default.
                if (propSetting.ContentType == ContentTypeType.AGF)
                    geomProp.GeometricContentType = OvGeometricContentType.AGF;
                else if (propSetting.ContentType == ContentTypeType.AGF_Text)
                    geomProp.GeometricContentType = OvGeometricContentType.AGFText;
                else if (propSetting.ContentType == ContentTypeType.Built_In)
                    geomProp.GeometricContentType = OvGeometricContentType.BuiltinType;
                else if (propSetting.ContentType == ContentTypeType.WKB)
                    geomProp.GeometricContentType = OvGeometricContentType.WKB;
                else if (propSetting.ContentType == ContentTypeType.WKT)
                    geomProp.GeometricContentType = OvGeometricContentType.WKT;
                else
                    geomProp.GeometricContentType = OvGeometricContentType.NoOverride;

                iov = geomProp;
            }

            // Null if no property kind matched.
            return iov;
        }
    }
}
