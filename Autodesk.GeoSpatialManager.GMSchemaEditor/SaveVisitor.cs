/*
 * Writes edited schemas out: a schema under a data store is applied through the store's FDO
 * connection, and a schema file's schemas are written to its XML path. Only those two node kinds
 * are handled; all others return false. Mode and args are ignored. After a successful write the
 * item is flagged as created and its modified flags are cleared through SetCascadModified.
 */
using System;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Common;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class SaveVisitor : BaseVisitor, IVisitor
    {
        #region IVisitor Members

        /// <summary>
        /// Only the target reference is copied, as the visitor holds no other state.
        /// </summary>
        public IVisitor Clone()
        {
            SaveVisitor visitor = new SaveVisitor();

            visitor.target = this.target;

            return visitor;
        }

        public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
        {
            return false;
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
            // The schema's parent must be a DataStore or this cast throws; a store with no
            // connection yields false with nothing saved.
            DataStore store = (DataStore)schema.Parent;
            if (store.Connection == null)
            {
                return false;
            }
            try
            {
                IApplySchema cmd = (IApplySchema)store.Connection.CreateCommand(CommandType.ApplySchema);
                FeatureSchema fdoSchema = (FeatureSchema)schema; // middle cast

                cmd.FeatureSchema = fdoSchema;
                cmd.Execute();
                // Runs only if Execute did not throw, so a failed apply leaves the schema marked
                // as modified and not created.
                schema.SetCascadModified(false);
                schema.IsCreated = true;
            }
            catch (Gis.Common.Exception fdoException)
            {
                throw new ErrorException(fdoException.Message);
            }
            return true;
        }

        public bool VisitSchemaFile(SchemaFile file, OperatorMode mode, params object[] args)
        {
            try
            {
                FeatureSchemaCollection collection = new FeatureSchemaCollection(null);

                // The collection is rebuilt from the current children on each save, so the XML
                // holds exactly the Schema children present now.
                foreach (Item item in file.Children)
                {
                    // A child that is not a Schema is skipped.
                    if (!(item is Schema))
                    {
                        continue;
                    }
                    Schema schema = (Schema)item;
                    FeatureSchema featureSchema = (FeatureSchema)schema;
                    collection.Add(featureSchema);
                }

                collection.WriteXml(file.Path);
                file.IsCreated = true;
                file.SetCascadModified(false);
            }
            catch (Gis.Common.Exception e)
            {
                // Unlike VisitSchema, an FDO failure here is logged and reported as false instead
                // of thrown, and the flags stay unchanged.
                GMErrorHandler.Instance().ConsoleWriteLine(e.ToString());
                return false;
            }
            return true;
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
