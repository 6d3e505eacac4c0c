using System;

namespace Autodesk.Gis.Map.DataGrid.UI
{
	/// <summary>
	/// The row of a data table: integer keys are kept as the value, other keys as a native value.
	/// </summary>
	internal partial class RowDataTableId
	{
		public unsafe RowDataTableId(DataName rDataName, FdoDataValue* orderByVal, object key)
			: base(rDataName, orderByVal)
		{
			if (IsGWSFeatureId())
				m_pFeatureId = (long)FdoDataValue.Create(key);
			else
				m_pFeatureId = Convert.ToInt64(key);
		}

		public unsafe override object FeatureKey
		{
			get
			{
				if (IsGWSFeatureId())
					return FdoDataValue.GetValue((FdoDataValue*)m_pFeatureId);
				return Gws.Workspace.Convert(m_pFeatureId, ((DataTableName)IdDataName).GetIdType());
			}
		}

		public unsafe override IGWSMutableFeature* GetGwsFeature(string rstrPropertyName)
		{
			return GetCachedFeature();
		}

		/// <summary>Releases a key kept as a native value.</summary>
		private unsafe void DisposeCore()
		{
			if (m_pFeatureId != 0 && IsGWSFeatureId())
				Module1.ReleaseHandle((GisIDisposable*)m_pFeatureId);
			m_pFeatureId = 0;
		}

		private void FinalizeCore()
		{
			DisposeCore();
		}
	}
}
