/*
 * MySQL variant of the physical settings that adds a column type and a content type. Its copy
 * constructor chains to the base copy, and CopyFrom and the equality operator both rely on it
 * carrying these two fields.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class PropertyPhysicalSettings4MySql : PropertyPhysicalSettings
    {
        private ColumnTypeType columnType;
        private ContentTypeType contentType;

        public PropertyPhysicalSettings4MySql()
            : base()
        {
        }

        public PropertyPhysicalSettings4MySql(PropertyPhysicalSettings4MySql value)
            : base(value)
        {
            // The base constructor has already copied the shared fields; only the two MySQL values
            // are copied here.
            columnType = value.columnType;
            contentType = value.contentType;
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
    }
}
