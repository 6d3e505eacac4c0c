/*
 * Holds a data table's identifier description, its FDO data type and a multiple flag, which
 * RowDataTableId reads to choose how it copies row feature keys.
 */
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.DataGrid.UI
{
	internal partial class DataTableName : DataName
	{
		private FdoDataType m_IdType;

		private bool m_IdIsMultiple;

		private unsafe DataTableName()
			: base(null, 0)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Initialize()
		{
			return base.Initialize();
		}

		public FdoDataType GetIdType()
		{
			return m_IdType;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetIdIsMultiple()
		{
			return m_IdIsMultiple;
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches forward the same flag to the base cleanup inside a finally block.
			if (disposing)
			{
				try
				{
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
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
