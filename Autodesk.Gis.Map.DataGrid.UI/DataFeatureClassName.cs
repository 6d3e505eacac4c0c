/*
 * Represents a feature class drawn as a layer, as built by DataStorage.AddFeatureSource. The
 * constructor binds the class through SetClass, which adds a reference to the source, and keeps a
 * native Unicode copy of the class name for native callers asking for the layer name. Rows are
 * cached through CacheRowIdsCore, each as a RowFeatureId keyed by its feature's Id. A drawing
 * selection set is mapped to cached rows through the workspace, and Dispose frees the native name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// A feature class shown as a layer in the drawing.
    /// </summary>
    internal class DataFeatureClassName : DataName
    {
        //Layer name as a native string
        private IntPtr m_pLayerName;

        /// <summary>
        /// A row capacity of 0 leaves the row list to grow as rows are cached.
        /// </summary>
        public unsafe DataFeatureClassName(DataStorage rCache, IGWSFeatureSource* pFeatureSource, string rsSchemaName, string rsClassName)
            : base(rCache, 0)
        {
            SetClass(pFeatureSource, rsSchemaName, rsClassName);
            // The native string lives until Dispose frees it.
            m_pLayerName = Marshal.StringToHGlobalUni(rsClassName);
        }

        /// <summary>
        /// The layer the class is drawn on (named after the class).
        /// </summary>
        public unsafe char* GetLayerName()
        {
            // The pointer belongs to this object: callers must not free it or use it after
            // Dispose.
            return (char*)m_pLayerName;
        }

        public unsafe override bool ReferenceFeatureSource(char* fsname)
        {
            // The native name must be null-terminated; the comparison ignores case.
            return string.Equals(new string(fsname), FeatureSourceName, StringComparison.OrdinalIgnoreCase);
        }

        public override bool CacheRowIds(string rstrColumnNameFilter, string rstrFilterValue)
        {
            return CacheRowIdsCore(rstrColumnNameFilter, rstrFilterValue);
        }

        unsafe protected override RowId CreateRowId(IGWSFeatureIterator* iter)
        {
            // Null when no sort property is set; a non-null value is released here once the row is
            // built.
            FdoDataValue* pOrderBy = CreateOrderByValue(iter);
            // The current feature's Id becomes the row key that FindRowId later matches with
            // object.Equals.
            RowId id = new RowFeatureId(this, pOrderBy, Gws.Workspace.From(iter).Current.Id);
            if (pOrderBy != null)
                Module1.ReleaseHandle((GisIDisposable*)pOrderBy);
            return id;
        }

        unsafe public override RowId GetRowIdByFeature(IGWSFeature* feat)
        {
            return FindRowIdByFeature(feat);
        }

        /// <summary>
        /// The cached rows of the drawn objects in the set.
        /// </summary>
        public override List<RowId> GetRowIds(SelectionSet pSelSet)
        {
            // A null set gives null rather than an empty list; objects with no feature, or whose
            // feature is not a cached row of this class, are skipped, so the list can be shorter
            // than the set.
            if (null == pSelSet)
                return null;
            List<RowId> ids = new List<RowId>();
            foreach (SelectedObject so in pSelSet)
            {
                RowId id = FindRowId(Workspace.FindByEntity(so.ObjectId));
                if (id != null)
                    ids.Add(id);
            }
            return ids;
        }

        public unsafe override bool HighlightRowsGeometry(Transaction trans, Dictionary<int, RowId> rdictRowIndexRowId, HighlightType highlight)
        {
            bool bDone = false;
            foreach (KeyValuePair<int, RowId> pair in rdictRowIndexRowId)
            {
                // Null rows are skipped and every row is tried; the result is true when at least
                // one row highlighted, so an empty dictionary gives false.
                if (pair.Value != null && pair.Value.HighlightGeometry(trans, null, null, highlight))
                    bDone = true;
            }
            return bDone;
        }

        protected override void Dispose(bool disposing)
        {
            // Zeroing the pointer makes a second Dispose skip the free.
            if (m_pLayerName != IntPtr.Zero)
                Marshal.FreeHGlobal(m_pLayerName);
            m_pLayerName = IntPtr.Zero;
            base.Dispose(disposing);
        }
    }
}
