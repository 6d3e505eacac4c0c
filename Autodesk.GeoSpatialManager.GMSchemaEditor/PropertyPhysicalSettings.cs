/*
 * Holds the physical mapping settings for one schema property: column name, referenced class name,
 * a prefix-removal flag, the property type and a changed flag. Subclasses add fields for
 * particular providers. CopyFrom picks the copy constructor matching the runtime subclass, so a
 * copy keeps those extra fields. Equality first requires the same runtime type, then compares the
 * fields that type carries. GetDefaultPropertyPhysicalSettings picks the subclass from the static
 * SchemaEditorForm.ProviderType.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using Autodesk.Gis.Fdo.Schema;

    public class PropertyPhysicalSettings
    {
        /// <summary>
        /// Starts as "" rather than null, so two fresh instances compare equal on column name.
        /// </summary>
        protected string columnName = "";
        protected bool isPhysicalMappingChanged;
        protected string objectReferencedClassName = "";
        protected bool removePrefix;
        protected PropertyType propertyType;

        public PropertyPhysicalSettings()
        {
        }

        /// <summary>
        /// Copies the base fields; each subclass copy constructor chains here before copying its
        /// own fields. A null argument throws NullReferenceException on the first field access.
        /// </summary>
        public PropertyPhysicalSettings(PropertyPhysicalSettings value)
        {
            isPhysicalMappingChanged = value.isPhysicalMappingChanged;
            columnName = value.columnName;
            propertyType = value.propertyType;
            objectReferencedClassName = value.objectReferencedClassName;
            removePrefix = value.removePrefix;
            isPhysicalMappingChanged = value.isPhysicalMappingChanged;
        }

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public string ObjectReferencedClassName
        {
            get { return objectReferencedClassName; }
            set { objectReferencedClassName = value; }
        }

        public bool RemovePrefix
        {
            get { return removePrefix; }
            set { removePrefix = value; }
        }

        public PropertyType PropertyType
        {
            get { return propertyType; }
            set { propertyType = value; }
        }

        public bool IsPhysicalMappingChanged
        {
            get { return isPhysicalMappingChanged; }
            set { isPhysicalMappingChanged = value; }
        }

        #region Static

        /// <summary>
        /// The three subclasses are sibling types, so the order of their checks does not matter.
        /// The plain base class must be handled last, because every subclass instance is also a
        /// PropertyPhysicalSettings.
        /// </summary>
        public static PropertyPhysicalSettings CopyFrom(PropertyPhysicalSettings from)
        {
            PropertyPhysicalSettings result;
            if (from is PropertyPhysicalSettings4Oracle)
                result = new PropertyPhysicalSettings4Oracle(from as PropertyPhysicalSettings4Oracle);
            else if (from is PropertyPhysicalSettings4MySql)
                result = new PropertyPhysicalSettings4MySql(from as PropertyPhysicalSettings4MySql);
            else if (from is PropertyPhysicalSettings4SqlServer)
                result = new PropertyPhysicalSettings4SqlServer(from as PropertyPhysicalSettings4SqlServer);
            else
                result = new PropertyPhysicalSettings(from);
            return result;
        }

        public static bool operator ==(PropertyPhysicalSettings left, PropertyPhysicalSettings right)
        {
            // Covers both arguments being the same instance and both being null.
            if (ReferenceEquals(left, right))
                return true;

            // The casts to object make these plain reference null checks rather than recursive
            // calls to this operator.
            if ((object)left == null || (object)right == null)
                return false;

            // A base instance and, for example, an Oracle instance with identical column settings
            // are unequal, because their runtime types differ.
            if (left.GetType() != right.GetType())
                return false;
            
            // Oracle adds no fields, so it compares the same three values as the base case below.
            if (left is PropertyPhysicalSettings4Oracle)
            {
                PropertyPhysicalSettings4Oracle left1 = (PropertyPhysicalSettings4Oracle)left;
                PropertyPhysicalSettings4Oracle right1 = (PropertyPhysicalSettings4Oracle)right;

                return left1.ColumnName == right1.ColumnName
                    && left1.ObjectReferencedClassName == right1.ObjectReferencedClassName
                    && left1.RemovePrefix == right1.RemovePrefix;
            }
            else if (left is PropertyPhysicalSettings4MySql)
            {
                PropertyPhysicalSettings4MySql left1 = (PropertyPhysicalSettings4MySql)left;
                PropertyPhysicalSettings4MySql right1 = (PropertyPhysicalSettings4MySql)right;

                return left1.ColumnName == right1.ColumnName
                    && left1.ColumnType == right1.ColumnType
                    && left1.ContentType == right1.ContentType
                    && left1.ObjectReferencedClassName == right1.ObjectReferencedClassName
                    && left1.RemovePrefix == right1.RemovePrefix;
            }
            else if (left is PropertyPhysicalSettings4SqlServer)
            {
                PropertyPhysicalSettings4SqlServer left1 = (PropertyPhysicalSettings4SqlServer)left;
                PropertyPhysicalSettings4SqlServer right1 = (PropertyPhysicalSettings4SqlServer)right;

                return left1.ColumnName == right1.ColumnName
                    && left1.ColumnType == right1.ColumnType
                    && left1.ContentType == right1.ContentType
                    && left1.GloballyUnique == right1.GloballyUnique
                    && left1.IdentityIncrement == right1.IdentityIncrement
                    && left1.IdentitySeed == right1.IdentitySeed
                    && left1.ObjectReferencedClassName == right1.ObjectReferencedClassName
                    && left1.RemovePrefix == right1.RemovePrefix;
            }

            // Base and any other subclass compare column name, referenced class name and prefix
            // removal only; PropertyType and IsPhysicalMappingChanged do not take part.
            return left.ColumnName == right.ColumnName
                && left.ObjectReferencedClassName == right.ObjectReferencedClassName
                && left.RemovePrefix == right.RemovePrefix;
        }

        public static bool operator !=(PropertyPhysicalSettings left, PropertyPhysicalSettings right)
        {
            // Defined through == so the two operators always agree.
            return !(left == right);
        }

        public static PropertyPhysicalSettings GetDefaultPropertyPhysicalSettings()
        {
            // The choice follows a static setting, so the kind of default depends on which
            // provider the editor currently uses.
            switch (SchemaEditorForm.ProviderType)
            {
                case SchemaEditorForm.FdoProviderType.Oracle:
                    return new PropertyPhysicalSettings4Oracle();
                case SchemaEditorForm.FdoProviderType.MySql:
                    return new PropertyPhysicalSettings4MySql();
                case SchemaEditorForm.FdoProviderType.SqlServer:
                    return new PropertyPhysicalSettings4SqlServer();
            }
            // A provider type not matched above gets the plain base settings.
            return new PropertyPhysicalSettings();
        }
        #endregion
    }
}
