/*
 * Identifies a grid row by a feature key kept beside the base RowId state. Assignment copies the
 * base state, then copies the key either through Module1.CopyNativeKey or as a plain long, as
 * IsGWSFeatureId decides from the DataTableName behind IdDataName.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.DataGrid.UI
{
	internal partial class RowDataTableId : RowId
	{
		private long m_pFeatureId;

		[SpecialName]
		public unsafe RowDataTableId op_Assign(RowDataTableId idSource)
		{
			// Assigning an object to itself skips all copying.
			if ((object)this != (object)idSource)
			{
				base.op_Assign(idSource);
				if (IsGWSFeatureId())
				{
					Module1.CopyNativeKey(m_pFeatureId, idSource.m_pFeatureId);
				}
				else
				{
					m_pFeatureId = idSource.m_pFeatureId;
				}
			}
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsNumericType(FdoDataType fdotype)
		{
			if (fdotype != FdoDataType.FdoDataType_Byte)
			{
				// Numeric means Byte or any enum value from Int16 through Int64 inclusive.
				if (fdotype < FdoDataType.FdoDataType_Int16 || fdotype > FdoDataType.FdoDataType_Int64)
				{
					return false;
				}
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsGWSFeatureId()
		{
			bool result;
			// IdDataName must be a DataTableName, since a failed cast gives null and the next call
			// then throws.
			DataTableName dataTableName = IdDataName as DataTableName;
			// A multiple id, or a single id of non-numeric type, needs the native key copy.
			if (!dataTableName.GetIdIsMultiple())
			{
				FdoDataType idType = dataTableName.GetIdType();
				if (idType == FdoDataType.FdoDataType_Byte)
				{
					result = false;
				}
				else
				{
					if (idType < FdoDataType.FdoDataType_Int16 || idType > FdoDataType.FdoDataType_Int64)
					{
						result = true;
					}
					else
					{
						result = false;
					}
				}
			}
			else
			{
				result = true;
			}
			return result;
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeCore();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					FinalizeCore();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
