/*
 * Builds a name for a class without geometry, records how its identity key is typed, and caches
 * its rows as RowDataTableId objects through CacheRowIdsCore.
 */
using System;

namespace Autodesk.Gis.Map.DataGrid.UI
{
	/// <summary>
	/// A class without geometry, shown as a data table.
	/// </summary>
	internal partial class DataTableName
	{
		public static unsafe DataTableName Create(DataStorage rCache, IGWSFeatureSource* pFeatureSource, string rsSchemaName, string rsClassName)
		{
			DataTableName name = new DataTableName();
			name.m_rCache = rCache;
			name.SetClass(pFeatureSource, rsSchemaName, rsClassName);
			// The key type decides how the rows store their key.
			Gws.PropertyInfo idProp = name.ClassInfo.Identity;
			// More than one identity property marks the key as composite.
			name.m_IdIsMultiple = name.ClassInfo.Properties.FindAll(p => p.IsIdentity).Count > 1;
			// A class with no single identity property falls back to a string key type.
			name.m_IdType = (idProp == null) ? FdoDataType.FdoDataType_String : idProp.DataType;
			return name;
		}

		public unsafe override bool ReferenceFeatureSource(char* fsname)
		{
			return string.Equals(new string(fsname), FeatureSourceName, StringComparison.OrdinalIgnoreCase);
		}

		public override bool CacheRowIds(string rstrColumnNameFilter, string rstrFilterValue)
		{
			return CacheRowIdsCore(rstrColumnNameFilter, rstrFilterValue);
		}

		unsafe protected override RowId CreateRowId(IGWSFeatureIterator* iter)
		{
			FdoDataValue* pOrderBy = CreateOrderByValue(iter);
			// The current feature's Id is the key that FindRowIdByFeature matches later; the order
			// value is released once the row holds it.
			RowId id = new RowDataTableId(this, pOrderBy, Gws.Workspace.From(iter).Current.Id);
			if (pOrderBy != null)
				Module1.ReleaseHandle((GisIDisposable*)pOrderBy);
			return id;
		}

		unsafe public override RowId GetRowIdByFeature(IGWSFeature* feat)
		{
			return FindRowIdByFeature(feat);
		}
	}
}
