/*
 * Imports an XMI model into a data store node: the XMI file at args[0] is transformed into FDO
 * schema XML, read into a FeatureSchemaCollection, and each schema becomes a child Schema node of
 * the store. When args[1] holds an ImportSchemasTracking, the schemas are first checked against
 * the provider capabilities and added only if the check ends with eOk. Every other node type
 * returns false.
 */
using System;
using Autodesk.Gis.Common.Io;
using Autodesk.Gis.Common.Xml;
using Autodesk.Gis.Fdo.Utilities.Schema;
using Autodesk.Gis.Fdo.Schema;
using MAP_DATA_MODEL = Autodesk.Gis.Map.DataModel;
using EXCEPTION = Autodesk.Gis.Common.Exception;
using System.IO;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	class ImportXMIVisitor : BaseVisitor	, IVisitor
	{			
		#region IVisitor Members

		public IVisitor Clone()
		{
			return new ImportXMIVisitor();
		}

		#endregion

		#region IVisitor Members

		public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
		{
			try
			{
				target = store;
				string path = (string)args[0];
				XmlReader xmiFile = new XmlReader(path);
				// tmp.xml and log.txt are named by relative paths; tmp.xml is deleted once it has
				// been read back, while log.txt is kept.
				XmlWriter xmlFile = new XmlWriter("tmp.xml", true);
				using (IoTextWriter log = new IoTextWriter("log.txt"))
					XmiSchemaTransform.XmiToFdo(xmiFile, xmlFile, log);
				xmlFile.Dispose();
				FeatureSchemaCollection fs = new FeatureSchemaCollection((SchemaElement)null); 
				fs.ReadXml("tmp.xml");
				File.Delete("tmp.xml");
				bool success = true;
				// Without a tracking argument success stays true and every schema is added
				// unchecked.
				if(args.Length > 1)
				{
					ImportSchemasTracking tracking = (ImportSchemasTracking)args[1];
					SchemaEditorForm.ProviderCapabilities.CheckLoadingSchemas(fs, tracking);
					success = (tracking.ErrorCode == ImportSchemasErrorCode.eOk);
				}
				if (success)
				{
					// Schemas are added with no physical mapping and false as the last flag, where
					// ConnectVisitor passes true for schemas read from a live connection.
					foreach (FeatureSchema rr in fs)
						new Schema((Item)store, rr, (Autodesk.Gis.Fdo.Providers.Rdbms.Override.OvPhysicalSchemaMapping)null, false);
				}
				return success;
			}
			catch(EXCEPTION e)
			{
				// Library exceptions from reading, transforming or loading are rethrown as
				// ErrorException with the same message; on such a failure tmp.xml may remain on
				// disk.
				throw new ErrorException(e.Message);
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
