/*
 * Small helpers for the data grid: the working drawing database, a short date format shared by
 * string formatting and date pickers, highlight-flag testing, and reference-counted combination of
 * two FDO filters. WaitCursor swaps the current cursor for the span of a using block and puts the
 * saved one back on Dispose.
 */
using System.Diagnostics.CodeAnalysis;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    using System;
    using System.Windows.Forms;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.Gis.Map.ObjectData;
    using Autodesk.Gis.Map.Project;

    //define application specific utility functions
	internal partial class GridUtil
	{
        public static Database GetDb()
        {
            return HostApplicationServices.WorkingDatabase;
        }

        public static String GetStringDateTimeFormat() 
        {
            return "d";
        }

        public static DateTimePickerFormat GetDateTimeFormat()
        {
            return DateTimePickerFormat.Short;
        }

        public static Boolean IsHighlightBitSet(HighlightType nMask, HighlightType nBit)
		{
			// True when any bit of nBit is set in nMask, so a multi-bit nBit matches on a single
			// shared bit.
			return (nMask & nBit) != 0;
		}

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public unsafe static FdoFilter* CombineFilters(FdoFilter* flt1, FdoFilter* flt2, FdoBinaryLogicalOperations op)
        {
            FdoFilter* result = null;
            // Both non-null gives the result of Combine, returned without the extra reference
            // below; one null passes the other through; both null returns null.
            if (flt1 != null)
            {
                if (flt2 != null)
                {
                    return FdoLogicalFilter.Combine(flt1, op, flt2);
                }
                else
                {
                   result = flt1;
                }
            }
            else
            {
                result = flt2;
            }
            // The single filter passed through gets one more reference before it is returned, so
            // the caller owns the one it gets back.
            if (result != null)
                Module1.AddRefInterface((GisIDisposable*)result);
            return result;
        }

        //Gets the resource string based on the id
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static String GetGridResString(String id)
        {
            return GridApp.GetGridResString(id);
        }
	}

    internal class WaitCursor : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the cursor as it was
        /// before the switch.
        /// </summary>
        Cursor m_oldCursor = Cursor.Current;

        public WaitCursor(Cursor cursor)
        {
            // With no current cursor nothing changes, and m_oldCursor is null as well, so Dispose
            // restores nothing.
            if (Cursor.Current != null)
            {
                Cursor.Current = cursor;
            }
        }

        public WaitCursor()
        {
            if (Cursor.Current != null)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// Restores the saved cursor early and clears it, so a later Dispose leaves the cursor as
        /// it is.
        /// </summary>
        private void EnableWaitCursor()
        {
            if (m_oldCursor != null)
            {
                Cursor.Current = m_oldCursor;
                m_oldCursor = null;
            }
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (m_oldCursor != null)
                {
                    Cursor.Current = m_oldCursor;
                    // Clearing the saved cursor makes a repeated Dispose a no-op.
                    m_oldCursor = null;
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
