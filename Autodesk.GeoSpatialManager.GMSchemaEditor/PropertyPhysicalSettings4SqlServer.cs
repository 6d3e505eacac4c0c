/*
 * SQL Server variant of the physical settings. It adds column and content types, a globally-unique
 * flag, identity seed and increment, and an identity flag. Equality compares the first five of
 * these along with the base column, class-name and prefix values.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class PropertyPhysicalSettings4SqlServer : PropertyPhysicalSettings
    {
        private ColumnTypeType columnType;
        private ContentTypeType contentType;
        private bool globallyUnique;
        /// <summary>
        /// Flag for whether this column is an identity column; it takes no part in the equality
        /// operator.
        /// </summary>
        private bool isIdentityProperty;

        /// <summary>
        /// Seed and increment both start at 1, so a fresh identity counts 1, 2, 3 and so on until
        /// they are changed.
        /// </summary>
        private int identityIncrement = 1;
        private int identitySeed = 1;

        public PropertyPhysicalSettings4SqlServer() : base()
        {
        }

        /// <summary>
        /// Chains to the base copy, then copies the column and content types, the uniqueness flag,
        /// and the identity seed and increment.
        /// </summary>
        public PropertyPhysicalSettings4SqlServer(PropertyPhysicalSettings4SqlServer value)
            : base(value)
        {
            columnType = value.columnType;
            contentType = value.contentType;
            globallyUnique = value.globallyUnique;
            identitySeed = value.identitySeed;
            identityIncrement = value.identityIncrement;
        }

        public ColumnTypeType ColumnType
        {
            get
            {
                return columnType;
            }
            set
            {
                columnType = value;
            }
        }

        public ContentTypeType ContentType
        {
            get
            {
                return contentType;
            }
            set
            {
                contentType = value;
            }
        }

        public bool GloballyUnique
        {
            get
            {
                return globallyUnique;
            }
            set
            {
                globallyUnique = value;
            }
        }

        public int IdentitySeed
        {
            get { return identitySeed; }
            set { identitySeed = value; }
        }

        public int IdentityIncrement
        {
            get { return identityIncrement; }
            set { identityIncrement = value; }
        }

        public bool IsIdentityProperty
        {
            get { return isIdentityProperty; }
            set { isIdentityProperty = value; }
        }
    }
}
