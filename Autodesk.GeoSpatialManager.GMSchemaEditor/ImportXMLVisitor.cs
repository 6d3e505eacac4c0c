/*
 * Imports feature schemas from an XML file into a data store; every other node kind is refused
 * with false. VisitDataStore reads the file, optionally runs a provider capability check recorded
 * in an ImportSchemasTracking passed by the caller, and creates a Schema item for each feature
 * schema read only when that check leaves the error code at eOk. The mode argument is ignored.
 */
using System;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Common;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    class ImportXMLVisitor : IVisitor
    {
        private Item _target;

        #region IVisitor Members

        public Item Target
        {
            get { return _target; }
        }

        /// <summary>
        /// The clone starts without a Target.
        /// </summary>
        public IVisitor Clone()
        {
            return new ImportXMLVisitor();
        }

        public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
        {
            try
            {
                // Set first, so Target names the store even when reading the file or the check
                // fails.
                _target = store;

                // args[0] must be the file path and args[1], if present, an ImportSchemasTracking;
                // other types make the casts throw.
                string path = (string)args[0];
                FeatureSchemaCollection schemas = new FeatureSchemaCollection(null);
                schemas.ReadXml(path);
                bool success = true;

                // Without a tracking object no check runs and every schema read is imported.
                if (args.Length > 1)
                {
                    ImportSchemasTracking tracking = (ImportSchemasTracking)args[1];

                    SchemaEditorForm.ProviderCapabilities.CheckLoadingSchemas(schemas, tracking);

                    success = (tracking.ErrorCode == ImportSchemasErrorCode.eOk);
                }

                if (success)
                {
                    foreach (FeatureSchema schema in schemas)
                    {
                        // The constructed Schema is not kept here; the store is passed as its
                        // first argument.
                        new Schema(store, schema, null, false);
                    }
                }

                return success;
            }
            catch (Gis.Common.Exception  fdoException)
            {
                // FDO errors leave as ErrorException with only the message kept.
                throw new ErrorException(fdoException.Message);
            }
        }

        public bool VisitFeatureClass(FeatureClass feature, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitFileBasedProvider(FileBasedProvider provider, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitProperty(Property property, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitRDBMSProvider(RDBMSProvider provider, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitSchema(Schema schema, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitSchemaFile(SchemaFile file, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitService(Service service, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public bool VisitSchemaFileHome(SchemaFileHome home, OperatorMode mode, params object[] args)
        {
            return false;
        }

        #endregion
    }
}
