/*
 * Collects the outcome of a schema import check: an error code that starts at eOk and a list of
 * messages. ErrorCode can be overwritten by whoever runs the check, and Messages returns the live
 * list, so changes through it are seen by every holder.
 */
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class ImportSchemasTracking
    {
        private ImportSchemasErrorCode errorCode;
        private List<string> messages;

        public ImportSchemasTracking()
        {
            errorCode = ImportSchemasErrorCode.eOk;
            messages = new List<string>();
        }

        public ImportSchemasErrorCode ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        public List<string> Messages
        {
            get { return messages; }
        }


        public void ClearMessages()
        {
            messages.Clear();
        }

        public void AddMessage(string message)
        {
            messages.Add(message);
        }
    }
}
