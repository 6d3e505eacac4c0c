using System;
using System.Collections.Generic;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;


namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// DataName is used as storage for query results.
    /// </summary>
    abstract internal partial class DataName : IDisposable
    {
        //Maintains session information and session rows cache result
        protected DataStorage m_rCache;
        //Query definition object
        protected unsafe IGWSQueryDefinition *m_pQueryDefinition;
        //Query object
        protected unsafe IGWSQuery *m_pQuery;
        //FdoFilter object
        unsafe protected FdoFilter* m_pFilter;
        //Apply Filter property name
        protected string m_FilterPropName;
        //Apply Filter property value
        protected string m_FilterPropValue;
        //Sorted column name
        protected string m_OrderByProperty;
        //Sort order
        protected bool m_bAsc;
        //Feature index of the sorted property
        protected int m_mfidx;
        //FDO property definition object. Used for sort operation.
        protected unsafe FdoPropertyDefinition* m_orderPDef;
        //Query feature description object
        protected unsafe IGWSExtendedFeatureDescription* m_pDescription;
        //Queried properties list
        unsafe protected GisStringCollection* m_pPropertyNames;
        //Defines new caching need
        protected bool m_bNeedReCaching;
        //Maintains property name and GWS property type pairs
        protected Dictionary<string, PropertyDefItem> m_PropertyTypes;
        //Cache of result features key values.
        protected List<RowId> m_rlistRowIds;


        unsafe private void CleanUp()
        {
            ClearCache();
            CleanupGWSObjects();
        }


        protected DataName()
        {
        }
        /// <summary>
        /// Gets cache
        /// </summary>
        public DataStorage Cache
        {
            get
            {
                return this.m_rCache;
            }
            set
            {
                this.m_rCache = value;
            }
        }

        /// <summary>
        /// Gets query definition
        /// </summary>
        public unsafe IGWSQueryDefinition* QueryDefinition
        {
            get
            {
                return this.m_pQueryDefinition;
            }
        }
        /// <summary>
        /// Gets query object
        /// </summary>
        public unsafe IGWSQuery* Query
        {
            get
            {
                return this.m_pQuery;
            }
        }
        /// <summary>
        /// Retrieve GWS session handler
        /// </summary>
        /// <returns> GWS session </returns>
        public virtual unsafe IGWSSession* GetSession()
        {
            return null;
        }
        /// <summary>
        ///  Gets query feature description object
        /// </summary>
        public unsafe IGWSExtendedFeatureDescription* ExtendedFeatureDescription
        {
            get
            {
                return this.m_pDescription;
            }
        }

        /// <summary>
        /// Gets property name that used for apply filter operation
        /// </summary>
        public string FilterPropertyName
        {
            get
            {
                return this.m_FilterPropName;
            }
        }

        /// <summary>
        /// Gets property value that used for apply filter operation
        /// </summary>
        public string FilterPropertyValue
        {
            get
            {
                return this.m_FilterPropValue;
            }
        }

        /// <summary>
        /// Defines if the property filter set or not
        /// </summary>
        public bool IsPropertyFilterSet
        {
            get
            {
                // A filter counts as set only when the name is non-null and non-empty. The filter
                // value is not checked, so a name with a null value still counts as set.
                return (m_FilterPropName != null && m_FilterPropName.Length > 0);
            }
        }

        /// <summary>
        /// Gets property name by which the rows are sorted
        /// </summary>
        public string OrderByPropertyName
        {
            get
            {
                return this.m_OrderByProperty;
            }
        }

        /// <summary>
        /// Defines if the property name sorting order 
        /// </summary>
        public bool IsAscending
        {
            get
            {
                return this.m_bAsc;
            }
        }

        /// <summary>
        ///   Gets queried property name list
        /// </summary>
        /// <returns>Property name collection as a GisStringCollection object.
        /// </returns>
        unsafe public virtual GisStringCollection* GetPropertyNames()
        {
            GisStringCollection* temp = m_pPropertyNames;
            if (temp != null)
            {
                Module1.AddRefInterface((GisIDisposable*)temp);
            }
            return m_pPropertyNames;
        }

        /// <summary>
        ///  Gets property definition by property name
        /// </summary>
        /// <param  name="propname">Property name</param>
        /// <returns> Property definition. Returns null if the property is not found.</returns>
        unsafe public virtual FdoPropertyDefinition* GetPropertyDefinition(char* propname)
        {
            PropertyDefItem pd = null;
            if (null == m_PropertyTypes)
                return null;
            // The native name is copied into a new managed string on every lookup. Null is
            // returned both when the table has not been built and when the name is missing.
            if (m_PropertyTypes.TryGetValue(new string(propname), out pd))
            {
                return pd.GetPropertyDefinition();
            }
            return null;
        }
       
        /// <summary>
        ///  Gets feature index by property name. Used for <code> FdoIFlistDefinition::getItem</code>
        /// </summary>
        /// <param  name="propname">Property name</param>
        /// <return> Feature property index or -1 if Item is not found.</return>
        unsafe public virtual int GetPropertyMFeatureIndex(char* propname)
        {
            PropertyDefItem pd = null;
            if (null == m_PropertyTypes)
                return 0;
            if (m_PropertyTypes.TryGetValue(new string(propname), out pd))
            {
                return pd.GetNItem();
            }
            return -1;
        }

        /// <summary>
        /// Virtuall method that should be overrided in derived classes
        /// </summary>
        /// <param name="fsname"> Feature source name</param>
        /// <returns>True if successed, false otherwise </returns>
        unsafe  public virtual bool ReferenceFeatureSource(char* fsname)
        {
            return false;
        }
        //Query related methods

        /// <summary>
        /// Defines if new caching is needed
        /// </summary>
        public virtual void ForceRecaching()
        {
            // Only the flag is set here; the cache is rebuilt when the rows are next cached.
            this.m_bNeedReCaching = true;
        }

        /// <summary>
        /// Method should be overrided in derived classes
        /// </summary>
        /// <param name="rstrColumnNameFilter">Column name for filter</param>
        /// <param name="rstrFilterValue">Column value for filter</param>
        /// <returns>True if successed, false otherwise </returns>
        virtual public bool CacheRowIds(string rstrColumnNameFilter, string rstrFilterValue)
        {
            return false;
        }

        /// <summary>
        /// Clear all filters
        /// </summary>
        unsafe public virtual void ClearFilterCondition()
        {
            //Clear all data related to filtering as well
            this.m_FilterPropName = null;
            this.m_FilterPropValue = null;
            // The pointer is set to null after it is released, so a second call does not release
            // the same filter again.
            if (m_pFilter != null)
            {
                Module1.ReleaseHandle((GisIDisposable*)m_pFilter);
            }
            m_pFilter = null;
            // Clearing the filter changes which rows qualify, so the row cache has to be rebuilt.
            this.m_bNeedReCaching = true;
        }
        /// <summary>
        /// Clear all sorting information
        /// </summary>
        unsafe public virtual void ClearOrderBy()
        {
            //Clear all data related to ordering as well
            this.m_OrderByProperty = null;
            this.m_bAsc = true;
            // The pointer is set to null after it is released, so a repeated ClearOrderBy does not
            // release it twice.
            if (m_orderPDef != null)
            {
                Module1.ReleaseHandle((GisIDisposable*)m_orderPDef);
            }
            m_orderPDef = null;
            // An index of -1 makes Sort() do nothing, and the cached rows keep their current
            // order. Unlike the filter, clearing the sort does not force recaching.
            this.m_mfidx = (-1);
        }

        /// <summary>
        /// Clear caching rows
        /// </summary>
        public virtual void ClearCache()
        {
            // Each cached row is disposed before the list is emptied, so no RowId is dropped while
            // still holding its resources. Null entries are skipped. The list must already have
            // been created; it is never assigned in this class.
            foreach (RowId row in m_rlistRowIds)
            {
                if (row != null)
                {
                    row.Dispose();
                }
            }
            m_rlistRowIds.Clear();
        }

        /// <summary>
        /// GWS objects clean up and reset cache setting
        /// </summary>
        virtual protected void Dispose(bool disposing)
        {
            // With disposing true, the cached rows and the GWS objects are both released. With
            // disposing false, only the GWS objects are released, and the managed RowId list is
            // left alone.
            if (disposing)
            {
                ClearCache();
                CleanupGWSObjects();
            }
            else
            { 
                try
                {
                    CleanupGWSObjects();
                }
                finally
                {
                }
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            // Finalization is suppressed only after Dispose(true) has finished.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Highlights rows geometry in AutoCAD map
        /// </summary>
        /// <param name="trans">AutoCAD transaction object</param>
        /// <param name="rdictRowIndexRowId">Row Index and RowId pairs</param>
        /// <param name="highlight"> Defines highlight type(highlight ot unhidhglight)</param>
        /// <returns>True if successed, false otherwise </returns>
        public virtual bool HighlightRowsGeometry(Transaction trans ,
                          Dictionary<int,RowId> rdictRowIndexRowId, 
                          HighlightType highlight) 
        {
            return false;
        }
        /// <summary>
        /// Gets row id by row index
        /// </summary>
        /// <param name="nRowIndex">Row index</param>
        /// <returns>Row id.</returns>
        public virtual RowId GetRowId(int nRowIndex)
        {
            // An index outside 0..count-1 throws ArgumentOutOfRangeException from the list. The
            // index must come from the current cache, because sorting or removing rows changes the
            // positions.
            return m_rlistRowIds[nRowIndex];
        }
        /// <summary>
        /// Gets row ids count
        /// </summary>        
        public virtual int GetRowIdsCount()
        {
            return this.m_rlistRowIds.Count;
        }

        /// <summary>
        /// Defines if features are available. Redefine this in derived classes.
        /// </summary>
        virtual public bool FeaturesAvailable() { return true; }
         

        /// <summary>
        /// Create row id object
        /// </summary>
        /// <param name="iter"> Feature iterator</param>
        /// <returns>New row id, null if failed</returns>
        unsafe protected virtual RowId CreateRowId(IGWSFeatureIterator* iter)
        {
            return null;

        }

        /// <summary>
        /// Sorts rows based on sort column name
        /// </summary>
        protected void Sort()
        {
            // Sorting runs only after a sort property has resolved to a feature index of 0 or
            // more. The direction flag picks the comparer; it defaults to ascending after
            // ClearOrderBy.
            if (this.m_mfidx >= 0)
            {
                if (this.m_bAsc)
                {
                    m_rlistRowIds.Sort(Module1.CompareRowIdsAsc);
                }
                else
                {
                    m_rlistRowIds.Sort(Module1.CompareRowIdsDesc);
                }
            }
        }

        /// <summary>
        /// Gets row index by row id. 
        /// </summary>
        /// <param name="id"> Row id.</param>
        /// <returns>Row index. Returns -1 if not found</returns>
        virtual public int GetRowIndex(RowId id)
        {
            // The search is linear and uses RowId equality, so the cost grows with the number of
            // cached rows.
            return m_rlistRowIds.IndexOf(id);
        }
 
        /// <summary>
        /// Gets row ids based on AutoCAD selection set
        /// </summary>
        /// <param name="pSelSet">AutoCAD selection set object </param>
        /// <returns>Row ids list</returns>
        virtual public List<RowId> GetRowIds(SelectionSet pSelSet)
        {
            // A null selection set gives null, while any other set gives an empty list. Callers
            // have to tell these two results apart.
            if (null == pSelSet)
                return null;
            return new List<RowId>();
        }

        /// <summary>
        /// Remove row from the the cache
        /// </summary>
        /// <param name="id"> Row id.</param>
        /// 
        virtual public void ClearRowId(RowId id)
        {
            // Only the first matching entry is removed, and it is not disposed here. Rows after it
            // move up by one index.
            m_rlistRowIds.Remove(id);
        }
        /// <summary>
        /// Gets row id by comparing feature key values
        /// </summary>
        /// <param name="feat"> Feature thepointer .</param>
        /// <returns>Row id.</returns>
        unsafe virtual public RowId GetRowIdByFeature(IGWSFeature* feat)
        {
            return null;
        }
    }
}
