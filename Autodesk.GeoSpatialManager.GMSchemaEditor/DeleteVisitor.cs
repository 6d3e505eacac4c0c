/*
 * Removes nodes from the schema tree: visiting a feature class, property or schema detaches that
 * node from its parent and returns true. Visits to data stores, providers, services, schema files
 * and the schema file home return false and leave the tree unchanged. The mode argument is not
 * read, so an undo or redo visit detaches again rather than restoring anything.
 */
using System;
using System.Windows.Forms;
using Autodesk.Gis.Map;
using Autodesk.Gis.Fdo.Providers.Rdbms.Override;
using Autodesk.Gis.Map.Project;
using Autodesk.Gis.Map.Utilities;
using Autodesk.Gis.Fdo.Providers;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Schema;
using MAP_DATA_MODEL = Autodesk.Gis.Map.DataModel;
using EXCEPTION = Autodesk.Gis.Common.Exception;
using Autodesk.Gis.Fdo.Schema.Data;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Common.Collections;


using FDO = Autodesk.Gis.Fdo.Providers;
using Autodesk.Gis.Fdo.Utilities.Expression;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	class DeleteVisitor:BaseVisitor,IVisitor
	{
        /// <summary>
        /// Set by the constructor and passed on to clones.
        /// </summary>
        IGWS gws;
		public DeleteVisitor(IGWS gws)
		{
            this.gws = gws;
		}
		#region IVisitor Members

		public IVisitor Clone()
		{
            // The clone takes the same GWS root and the current target.
            DeleteVisitor clone = new DeleteVisitor(gws);
            clone.target = target;
            return clone;
		}

		#endregion

		#region IVisitor Members

		public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
		{
			return false;
		}

		public bool VisitFeatureClass(FeatureClass feature, OperatorMode mode, params object[] args)
		{
			// The flag returned by Detach is not checked; the visit reports true either way.
			feature.Detach();
			return true;
		}

		public bool VisitFileBasedProvider(FileBasedProvider provider, OperatorMode mode, params object[] args)
		{
			return false;
		}

		public bool VisitProperty(Property property, OperatorMode mode, params object[] args)
		{
			property.Detach();
			return true;
		}

		public bool VisitRDBMSProvider(RDBMSProvider provider, OperatorMode mode, params object[] args)
		{
			return false;
		}

		public bool VisitSchema(Schema schema, OperatorMode mode, params object[] args)
		{
			schema.Detach();
			return true;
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
