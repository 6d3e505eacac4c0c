/*
 * Writes a data store's schemas to an XML file at the path in args[0]; every other node type
 * returns false.
 */
using System;
using Autodesk.Gis.Fdo.Schema;
using EXCEPTION=Autodesk.Gis.Common.Exception;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Implements IVisitor directly instead of deriving from BaseVisitor, so it keeps its own
	/// target field.
	/// </summary>
	class ExportXMLVisitor:IVisitor
	{
		private Item _target;
		public Item Target
		{
			get
			{
				return _target;
			}
		}
		#region IVisitor Members

		/// <summary>
		/// The clone starts with no target.
		/// </summary>
		public IVisitor Clone()
		{
			return new ExportXMLVisitor();
		}

		#endregion

		#region IVisitor Members

		public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
		{
			try
			{
				// The target is set before writing, so it stays the store even when the write
				// fails.
				_target = store;

				string path = (string)args[0];
				// The store is converted to a FeatureSchemaCollection by a cast and written to the
				// path; library exceptions come back as ErrorException with the same message.
				FeatureSchemaCollection fsc = (FeatureSchemaCollection)store;
				fsc.WriteXml(path);
				return true;
			}
			catch (EXCEPTION e)
			{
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
