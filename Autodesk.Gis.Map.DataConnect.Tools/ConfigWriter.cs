/*
 * Holds native pointers to an XML writer, a stream, coordinate-system strings, feature schemas,
 * schema mappings and a connection, and frees them on dispose. Dispose(true) runs
 * ReleaseResources, which releases each non-null reference-counted object, clears its field, and
 * closes the stream before releasing the connection. SetDefaultConnection adds a reference that
 * this release later gives back.
 */
using System;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
	public partial class ConfigWriter : IDisposable
	{
		protected unsafe GisXmlWriter* m_Writer;
		protected unsafe GisIoStream* m_pstream;
		protected unsafe GisStringCollection* m_vecCoordSys;
		protected unsafe FdoFeatureSchemaCollection* m_Schemas;
		protected unsafe FdoPhysicalSchemaMappingCollection* m_SchemaMappings;
		protected unsafe FdoIConnection* m_connection;

		/// <summary>
		/// Each field is nulled after release, so a repeated call finds nulls and releases nothing
		/// twice.
		/// </summary>
		private unsafe void ReleaseResources()
		{
			GisStringCollection* coordSys = m_vecCoordSys;
			if (coordSys != null)
				GisObjectHelper.Release((GisIDisposable*)coordSys);
			m_vecCoordSys = null;

			FdoFeatureSchemaCollection* schemas = m_Schemas;
			if (schemas != null)
				GisObjectHelper.Release((GisIDisposable*)schemas);
			m_Schemas = null;

			FdoPhysicalSchemaMappingCollection* mappings = m_SchemaMappings;
			if (mappings != null)
				GisObjectHelper.Release((GisIDisposable*)mappings);
			m_SchemaMappings = null;

			// The stream is closed after the schema objects are released and before the connection
			// is.
			this.CloseStream();

			FdoIConnection* connection = m_connection;
			if (connection != null)
				GisObjectHelper.Release((GisIDisposable*)connection);
			m_connection = null;
		}

		/// <summary>
		/// A null pointer just clears the field; a non-null one gets an added reference, balanced
		/// by the release on dispose.
		/// </summary>
		public virtual unsafe void SetDefaultConnection(FdoIConnection* pConnection)
		{
			m_connection = pConnection;
			if (pConnection != null)
				GisObjectHelper.AddRef((GisIDisposable*)pConnection);
		}

		/// <summary>
		/// With disposing false, no native object is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
