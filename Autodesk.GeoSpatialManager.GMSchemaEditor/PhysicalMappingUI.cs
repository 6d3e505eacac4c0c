/*
 * Converts between provider-specific schema override objects and settings objects, in both
 * directions, for three RDBMS providers. Each of the four static methods takes a base-typed
 * argument and tests its runtime type against the Oracle, SQL Server and MySQL variants, in that
 * order. It then casts the argument and hands it to the matching PhysicalMappingUIImp method. The
 * Get methods turn an override definition into a newly built settings object, and the Create
 * methods turn settings plus a name into a definition. No state is shared between calls, and every
 * method returns null both for null input and for a type that none of the three branches
 * recognises.
 */
using Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using Autodesk.Gis.Runtime;
using Oracle = Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle;
using SQLServer = Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer;
using MySQL = Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Summary description for PhysicalMappingUI.
    /// </summary>
    public class PhysicalMappingUI
    {
        /// <summary>
        /// Get the setting of a class's physical mapping
        /// </summary>
        public static ClassPhysicalSettings
        GetClassPhysicalMappingSetting(OvClassDefinition ovClassDefinition)
        {
            // Null input returns here before any type test runs, so the caller gets the same null
            // as for an unsupported provider.
            if (ovClassDefinition == null)
            {
                return null;
            }

            // This stays null unless one of the three provider branches matches, which is how an
            // override from any other provider yields null.
            ClassPhysicalSettings classPhysicalSetting = null;

            // The branches are tested in order and the first match wins; a definition that matches
            // none of them falls through to the final return with null.
            if (ovClassDefinition is Oracle.OvClassDefinition)
            {
                // The settings object is created here, empty, and the helper fills it rather than
                // building it.
                ClassPhysicalSettings4Oracle classPhysicalSettingOra = new ClassPhysicalSettings4Oracle();
                Oracle.OvClassDefinition ovClassDefinitionOra = ovClassDefinition as Oracle.OvClassDefinition;

                // Because the argument is passed by ref, whatever the helper leaves in the
                // variable, whether the same object or a replacement, is what gets returned.
                PhysicalMappingUIImp.GetClassPhysicalMappingSettingOracle(ovClassDefinitionOra, ref classPhysicalSettingOra);

                classPhysicalSetting = classPhysicalSettingOra;
            }
            else if (ovClassDefinition is SQLServer.OvClassDefinition)
            {
                // This follows the Oracle branch: an empty SQL Server settings object is filled
                // through the ref argument.
                ClassPhysicalSettings4SqlServer classPhysicalSettingDbStar = new ClassPhysicalSettings4SqlServer();

                SQLServer.OvClassDefinition ovClassDefinitionDbStar = ovClassDefinition as SQLServer.OvClassDefinition;

                PhysicalMappingUIImp.GetClassPhysicalMappingSettingSqlServer(ovClassDefinitionDbStar, ref classPhysicalSettingDbStar);

                classPhysicalSetting = classPhysicalSettingDbStar;
            }
            else if (ovClassDefinition is MySQL.OvClassDefinition)
            {
                ClassPhysicalSettings4MySql classPhysicalSettingMySql = new ClassPhysicalSettings4MySql();
                MySQL.OvClassDefinition ovClassDefinitionMySql = ovClassDefinition as MySQL.OvClassDefinition;

                PhysicalMappingUIImp.GetClassPhysicalMappingSettingMySql(ovClassDefinitionMySql, ref classPhysicalSettingMySql);

                classPhysicalSetting = classPhysicalSettingMySql;
            }

            // The result is returned as the base type, so callers that need provider fields must
            // cast it back to the concrete settings class. That concrete class also records which
            // provider the definition came from.
            return classPhysicalSetting;
        }

        /// <summary>
        /// Create a class physical mapping based on the given setting
        /// </summary>
        /// <param name="classPhysicalSetting">Class physical setting</param>
        /// <param name="featClassName">Feature class name</param>
        public static OvClassDefinition
        CreateClassPhysicalMapping(ClassPhysicalSettings classPhysicalSetting,
                                   string featClassName)
        {
            // Without settings there is nothing to map, so no definition is built and
            // featClassName is ignored.
            if (classPhysicalSetting == null)
            {
                return null;
            }

            OvClassDefinition returnResult = null;

            // The concrete settings class decides which provider's definition is created, so
            // settings from GetClassPhysicalMappingSetting go back to the same provider.
            if (classPhysicalSetting is ClassPhysicalSettings4Oracle)
            {
                ClassPhysicalSettings4Oracle classPhysicalSettingOra =
                    classPhysicalSetting as ClassPhysicalSettings4Oracle;

                // featClassName is passed through unchanged, and the helper decides how it is used
                // in the new definition.
                returnResult =
                    PhysicalMappingUIImp.CreateClassPhysicalMappingOracle(classPhysicalSettingOra,
                                                                          featClassName);
            }
            else if (classPhysicalSetting is ClassPhysicalSettings4SqlServer)
            {
                ClassPhysicalSettings4SqlServer classPhysicalSettingDbStar =
                    classPhysicalSetting as ClassPhysicalSettings4SqlServer;

                returnResult =
                    PhysicalMappingUIImp.CreateClassPhysicalMappingSqlServer(classPhysicalSettingDbStar,
                                                                                 featClassName);
            }
            else if (classPhysicalSetting is ClassPhysicalSettings4MySql)
            {
                ClassPhysicalSettings4MySql classPhysicalSettingMySql =
                    classPhysicalSetting as ClassPhysicalSettings4MySql;

                returnResult =
                    PhysicalMappingUIImp.CreateClassPhysicalMappingMySql(classPhysicalSettingMySql,
                                                                                 featClassName);
            }

            // This is null when the settings object is none of the three provider classes.
            return returnResult;
        }


        /// <summary>
        /// Get the setting of a propety's physical mapping
        /// </summary>
        public static
        PropertyPhysicalSettings
        GetPropertyPhysicalMappingSetting(IOvPropertyDefinition iovPropDefinition)
        {
            // As in the class-level getter, null input gives null output before any provider test
            // runs.
            if (iovPropDefinition == null)
            {
                return null;
            }

            PropertyPhysicalSettings propertyPhysicalSetting = null;

            // Dispatch is on the Oracle, SQL Server and MySQL property interfaces, so a property
            // definition that implements none of them yields null.
            if (iovPropDefinition is Oracle.IOvPropertyDefinition)
            {
                PropertyPhysicalSettings4Oracle propSettingOra =
                    new PropertyPhysicalSettings4Oracle();
                Oracle.IOvPropertyDefinition iovPropDefinitionOra =
                    iovPropDefinition as Oracle.IOvPropertyDefinition;

                // The ref argument lets the helper either fill the new settings object or swap in
                // another, and the variable's value after the call is what gets returned.
                PhysicalMappingUIImp.GetPropertyPhysicalMappingSettingOracle(iovPropDefinitionOra,
                                                                             ref propSettingOra);

                propertyPhysicalSetting = propSettingOra;
            }
            else if (iovPropDefinition is SQLServer.IOvPropertyDefinition)
            {
                PropertyPhysicalSettings4SqlServer propSettingDbStar =
                    new PropertyPhysicalSettings4SqlServer();
                SQLServer.IOvPropertyDefinition iovPropDefinitionDbStar =
                    iovPropDefinition as SQLServer.IOvPropertyDefinition;

                PhysicalMappingUIImp.GetPropertyPhysicalMappingSettingSqlServer(iovPropDefinitionDbStar,
                                                                                    ref propSettingDbStar);

                propertyPhysicalSetting = propSettingDbStar;
            }
            else if (iovPropDefinition is MySQL.IOvPropertyDefinition)
            {
                PropertyPhysicalSettings4MySql propSettingMySql =
                    new PropertyPhysicalSettings4MySql();
                MySQL.IOvPropertyDefinition iovPropDefinitionMySql =
                    iovPropDefinition as MySQL.IOvPropertyDefinition;

                PhysicalMappingUIImp.GetPropertyPhysicalMappingSettingMySql(iovPropDefinitionMySql,
                                                                            ref propSettingMySql);

                propertyPhysicalSetting = propSettingMySql;
            }

            // The result is typed as the base settings class, and its concrete subclass tells a
            // later CreatePropertyPhysicalMapping call which provider to build for.
            return propertyPhysicalSetting;
        }

        /// <summary>
        /// Create a property physical mapping based on the given setting
        /// </summary>
        /// <param name="propSetting">A property physical setting</param>
        /// <param name="propName">Active column name</param>
        public static
        IOvPropertyDefinition
        CreatePropertyPhysicalMapping(PropertyPhysicalSettings propSetting,
                                      string propName)
        {
            // No settings means no definition, and propName is not examined in that case.
            if (propSetting == null)
            {
                return null;
            }

            IOvPropertyDefinition returnResult = null;

            // Each branch casts with as right after an is test on the same type, so the cast
            // cannot produce null here.
            if (propSetting is PropertyPhysicalSettings4Oracle)
            {
                PropertyPhysicalSettings4Oracle propSettingOra =
                    propSetting as PropertyPhysicalSettings4Oracle;

                // propName is forwarded as given, and the helper decides how it is applied.
                returnResult =
                    PhysicalMappingUIImp.CreatePropertyPhysicalMappingOracle(propSettingOra,
                                                                             propName);
            }
            else if (propSetting is PropertyPhysicalSettings4SqlServer)
            {
                PropertyPhysicalSettings4SqlServer propSettingDbStar =
                    propSetting as PropertyPhysicalSettings4SqlServer;

                returnResult =
                    PhysicalMappingUIImp.CreatePropertyPhysicalMappingSqlServer(propSettingDbStar,
                                                                                    propName);
            }
            else if (propSetting is PropertyPhysicalSettings4MySql)
            {
                PropertyPhysicalSettings4MySql propSettingMySql =
                    propSetting as PropertyPhysicalSettings4MySql;

                returnResult =
                    PhysicalMappingUIImp.CreatePropertyPhysicalMappingMySql(propSettingMySql,
                                                                            propName);
            }

            // This is null when the settings object belongs to none of the three providers.
            return returnResult;
        }
    }
}
