/*
 * Closes the FDO connections held by a service's data store nodes. Only VisitService acts; every
 * other node type returns false. The nodes themselves stay in the tree and keep their connection
 * references and connected flags.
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
	class DisconnectVisitor : BaseVisitor, IVisitor
	{
        /// <summary>
        /// GWS root from the constructor, copied to clones; closing uses only the connections
        /// stored on the nodes.
        /// </summary>
        private IGWS gws;

        public DisconnectVisitor(IGWS gws)
		{
            this.gws = gws;
		}

		#region IVisitor Members

		/// <summary>
		/// The clone shares the GWS root and the current target.
		/// </summary>
		public IVisitor Clone()
		{
            DisconnectVisitor visitor = new DisconnectVisitor(gws);
            visitor.target = target;
            visitor.gws = gws;
			return visitor;

		}

		#endregion

		#region IVisitor Members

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
			return false;
		}

		public bool VisitSchemaFile(SchemaFile file, OperatorMode mode, params object[] args)
		{
			return false;
		}

		public bool VisitService(Service service, OperatorMode mode, params object[] args)
		{
            // Every child of a service is cast to DataStore, so a child of another type throws
            // InvalidCastException. Stores that were listed but never connected hold a null
            // connection and are skipped.
            foreach (Item item in service.Children)
            {
                DataStore ds = (DataStore)item;
                if (ds.FDOConnection != null)
                {
                    ds.FDOConnection.Close();
                }
            }
			// The visit reports true whether or not any connection was closed.
			return true;
		}

        public bool VisitSchemaFileHome(SchemaFileHome home, OperatorMode mode, params object[] args)
        {
            return false;
        }

		#endregion
	}
}
