/*
 * Looks up provider-specific override mappings in three steps: for a schema, then for a class
 * within it, then for a property within the class. Each step returns null when its input is null
 * or empty or its lookup fails. The three public methods can therefore be chained, each taking the
 * previous result, with no null checks in between. Wrapping depends on the static
 * SchemaEditorForm.ProviderType, and the later lookups cast to the Oracle, SQL Server or MySQL
 * type of whatever object they are given.
 */
using Autodesk.Gis.Common;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{

	/// <summary>
	/// SchemaUtil
	/// </summary>
	public class PhysicalMappingUtil
	{
        static public Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvPhysicalSchemaMapping GetOvPhysicalMapping(Autodesk.Gis.Fdo.Commands.Schema.PhysicalSchemaMappingCollection physicalMappings, string providerName, string schemaName) 
        {
            // A missing or empty collection short-circuits to null before any lookup.
            if (physicalMappings == null || physicalMappings.Count == 0)
            {
                return null;
            }

            Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvPhysicalSchemaMapping ovPhysicalMapping = null;
            Autodesk.Gis.Fdo.Commands.Schema.PhysicalSchemaMapping physicalMapping = GetPhysicalMapping(physicalMappings, providerName, schemaName);
            if (physicalMapping != null)
            {
                // The plain mapping is wrapped in the override type for the current provider. For
                // any provider other than Oracle, SQL Server or MySQL, the result stays null even
                // when a mapping was found.
                if (SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.Oracle)
                {
                    ovPhysicalMapping = new Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvPhysicalSchemaMapping(physicalMapping, false);
                }
                else if (SchemaEditorForm.FdoProviderType.SqlServer == SchemaEditorForm.ProviderType)
                {
                    ovPhysicalMapping = new Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvPhysicalSchemaMapping(physicalMapping, false);
                }
                else if (SchemaEditorForm.FdoProviderType.MySql == SchemaEditorForm.ProviderType)
                {
                    ovPhysicalMapping = new Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvPhysicalSchemaMapping(physicalMapping, false);
                }
            }

            return ovPhysicalMapping;
        }

        static public Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvClassDefinition GetOvClassDefintion(Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvPhysicalSchemaMapping physicalMapping, string featureClassName) 
        {
            if (physicalMapping == null || physicalMapping.Classes == null || physicalMapping.Classes.Count == 0)
            {
                return null;
            }

            Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvClassDefinition ovClassDef = null;
            try {
                // The class lookup goes through the concrete provider type, whose Classes
                // collection offers get_RealTypeItem. A mapping of any other type gives null.
                if (physicalMapping is Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvPhysicalSchemaMapping)
                {
                    Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvPhysicalSchemaMapping oracleMapping = (Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvPhysicalSchemaMapping)physicalMapping;
                    ovClassDef = oracleMapping.Classes.get_RealTypeItem(featureClassName);
                }
                else if (physicalMapping is Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvPhysicalSchemaMapping)
                {
                    Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvPhysicalSchemaMapping sqlServerMapping = (Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvPhysicalSchemaMapping)physicalMapping;
                    ovClassDef = sqlServerMapping.Classes.get_RealTypeItem(featureClassName);
                }
                else if (physicalMapping is Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvPhysicalSchemaMapping)
                {
                    Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvPhysicalSchemaMapping mySQLMapping = (Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvPhysicalSchemaMapping)physicalMapping;
                    ovClassDef = mySQLMapping.Classes.get_RealTypeItem(featureClassName);                    
                }
            }
            catch (Exception) {
            }

            return ovClassDef;	        
        }

        static public Autodesk.Gis.Fdo.Providers.Rdbms.Override.IOvPropertyDefinition GetOvPropertyDefinition(Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvClassDefinition ovClassDef, string propertyName) {
            if (ovClassDef == null || ovClassDef.Properties == null || ovClassDef.Properties.Count == 0) {
                return null;
            }

            Autodesk.Gis.Fdo.Providers.Rdbms.Override.IOvPropertyDefinition pDef = null;
            try {
                // Same dispatch as the class lookup, one level down: the class definition's
                // concrete provider type selects which typed Properties collection is searched by
                // name.
                if (ovClassDef is Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvClassDefinition) {
                    Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvClassDefinition oradef = (Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle.OvClassDefinition) ovClassDef;
                    pDef = oradef.Properties.get_RealTypeItem(propertyName);
                }
                else if (ovClassDef is Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvClassDefinition) {
                    Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvClassDefinition sqldef = (Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer.OvClassDefinition)ovClassDef;
                    pDef = sqldef.Properties.get_RealTypeItem(propertyName);
                }
                else if (ovClassDef is Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvClassDefinition) {
                    Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvClassDefinition mysqldef = (Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL.OvClassDefinition) ovClassDef;
                    pDef = mysqldef.Properties.get_RealTypeItem(propertyName);
                }
            }
            catch (Exception) {
            }

            return pDef;
        }

        static protected Autodesk.Gis.Fdo.Commands.Schema.PhysicalSchemaMapping GetPhysicalMapping(Autodesk.Gis.Fdo.Commands.Schema.PhysicalSchemaMappingCollection physicalMappings, string providerName, string schemaName) {
            if (physicalMappings == null || physicalMappings.Count == 0) {
                return null;
            }

            Autodesk.Gis.Fdo.Commands.Schema.PhysicalSchemaMapping physicalMapping = null;
            try {
                // GetItem looks up by both provider name and schema name; if it throws, null is
                // returned instead.
                physicalMapping = physicalMappings.GetItem(providerName, schemaName);
            }
            catch (Exception) {
            }
            return physicalMapping;
        }
	}
}
