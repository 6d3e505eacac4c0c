/*
 * Keeps the list of DataName entries, the current one, a native IGWS pointer taken from GridUtil
 * at construction, and a case-insensitive map of string keys to native handles. Row queries
 * (count, id, index, ids for a selection set) go to the current DataName and yield 0 or null when
 * none is set. Lookups filter the list by runtime type, then by feature source or layer name.
 * Explicit Dispose calls Discard; the finalizer calls ReleaseUnmanaged.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
namespace Autodesk.Gis.Map.DataGrid.UI
{
    internal partial class DataStorage :IDisposable
    {
        private List<DataName> m_rlistDataNames =  new List<DataName>();
        /// <summary>
        /// Gws returns this pointer as it was fetched.
        /// </summary>
        private unsafe IGWS *m_pSmGWS = GridUtil.GetGWS();
        private Dictionary<String, IntPtr> m_fssessions;
        private DataName m_rCurrentDataName;
        public unsafe DataStorage()
        {
            // Keys that differ only in case map to one entry.
            m_fssessions = new Dictionary<String, IntPtr>(StringComparer.OrdinalIgnoreCase);
        }


        ~DataStorage()
        {
            Dispose(false);
        }

        protected virtual void Dispose(Boolean c)
        {
            // c is true from Dispose() and false from the finalizer, so each call runs exactly one
            // of the two cleanup paths.
            if (c)
                Discard();
            else
                ReleaseUnmanaged();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public unsafe IGWS * Gws()
        {
            return m_pSmGWS;
        }
		public DataName[] GetDataNames()
        {
            
            // Copies the list into a new array, so callers cannot change the stored list through
            // it; an empty list gives an empty array, and a SystemException gives null.
            try
            {
                // returns database objects 
                DataName[] array = new DataName[m_rlistDataNames.Count];
                int i = 0;
                foreach (DataName name in m_rlistDataNames)
                {
                    array.SetValue(name, i++);
                }
                return array;
            }
            catch (SystemException)
            {
            }
            return null;
        }
        /// <summary>
        /// Appends matches to the caller's list without clearing it and returns true in every case.
        /// </summary>
        public unsafe bool GetDataTableObjects(char* fsname, List<DataName> rlistDataNames)
        {
            // returns database objects 
            foreach (DataName name in m_rlistDataNames)
            {
                // Entries of other types become null here and are skipped.
                DataTableName object1 = name as DataTableName;
                if (object1 != null && object1.ReferenceFeatureSource(fsname))
                    rlistDataNames.Add(object1);
            }
            return true;
        }
        public unsafe bool GetFeatureClassObjects(char* fsname, List<DataName> rlistDataNames)
        {
            // returns database objects 
            foreach (DataName name in m_rlistDataNames)
            {
                DataFeatureClassName object1 = name as DataFeatureClassName;
                if (object1 != null && object1.ReferenceFeatureSource(fsname))
                    rlistDataNames.Add(object1);
            }
            return true;
        }
        /// <summary>
        /// Returns the first feature-class entry whose layer name matches lsname under
        /// GridUtil.Stricmp, or null if none matches.
        /// </summary>
        public unsafe DataName GetFeatureClassObject(char* lsname)
        {
            // returns database objects 
            foreach (DataName name in m_rlistDataNames)
            {
                DataFeatureClassName object1 = name as DataFeatureClassName;
                if (object1 != null)
                {
                    if (GridUtil.Stricmp(lsname, object1.GetLayerName()) == 0)
                        return object1;
                }
            }
            return null;
        }
        public bool AddDataName(DataName name)
        {
            // Contains uses DataName equality, so a name already present is not added again.
            if (!m_rlistDataNames.Contains(name))
            {
                m_rlistDataNames.Add(name);
                return true;
            }
            return false;
        }
        public bool RemoveDataName(DataName name)
        {
            // Disposes the removed name, so callers must not use it afterwards; CurrentDataName is
            // not changed here.
            if (m_rlistDataNames.Contains(name))
            {
                m_rlistDataNames.Remove(name);
                // AddDataName accepts null, so a null entry can be removed without a Dispose call.
                if (name != null)
                    name.Dispose();
                return true;
            }
            return false;
        }
        public int GetRowIdsCount()
        {
            DataName name = CurrentDataName;
            if (null == name)
                return 0;
            return name.GetRowIdsCount();
        }
        public RowId GetRowId(int nRowIndex)
        {
            DataName name = CurrentDataName;
            // Only the upper bound is checked: with 5 rows, index 5 returns null, while a negative
            // index goes on to the DataName.
            if (null != name && name.GetRowIdsCount() > nRowIndex)
                return CurrentDataName.GetRowId(nRowIndex);
            else
                return null;
        }
        public int GetRowIndex(RowId id)
        {
            DataName name = CurrentDataName;
            // With no current name the result is 0.
            if (null == name)
                return 0;
            return name.GetRowIndex(id);
        }
        public List<RowId> GetRowIds(SelectionSet pSelSet)
        {
            DataName name = CurrentDataName;
            if (null == name)
                return null;
            return name.GetRowIds(pSelSet);
        }
        public DataName CurrentDataName
        {
            get
            {
                return m_rCurrentDataName;
            }
            set
            {
                m_rCurrentDataName = value;
            }
        }
    }
}
