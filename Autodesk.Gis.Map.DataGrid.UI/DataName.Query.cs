using System;
using System.Collections.Generic;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// DataName: the query half (one class of one feature source of the workspace).
    /// </summary>
    abstract internal partial class DataName
    {
        //Feature source the class belongs to
        protected unsafe IGWSFeatureSource* m_pFeatureSource;
        //Schema and class (or table) names
        protected string m_SchemaName;
        protected string m_ClassName;
        //Set once the property definitions are read
        protected bool m_bInitialized;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rCache">Storage the name belongs to</param>
        /// <param name="nRowCapacity">Expected number of rows</param>
        protected DataName(DataStorage rCache, int nRowCapacity)
        {
            m_rCache = rCache;
            m_rlistRowIds = new List<RowId>(nRowCapacity);
            m_bAsc = true;
            m_mfidx = -1;
            m_bNeedReCaching = true;
        }

        /// <summary>
        /// Binds the name to a class of a feature source.
        /// </summary>
        protected unsafe void SetClass(IGWSFeatureSource* pFeatureSource, string rsSchemaName, string rsClassName)
        {
            m_pFeatureSource = pFeatureSource;
            if (pFeatureSource != null)
                Module1.AddRefInterface((GisIDisposable*)pFeatureSource);
            m_SchemaName = rsSchemaName;
            m_ClassName = rsClassName;
        }

        public unsafe string FeatureSourceName { get { return FeatureSource.Name; } }
        public string SchemaName { get { return m_SchemaName; } }
        public string ClassName { get { return m_ClassName; } }

        internal unsafe Gws.FeatureSource FeatureSource { get { return Gws.Workspace.From(m_pFeatureSource); } }
        internal Gws.ClassInfo ClassInfo { get { return FeatureSource.FindClass(m_SchemaName, m_ClassName); } }
        internal unsafe Gws.Workspace Workspace { get { return Gws.Workspace.From(m_rCache.Gws()); } }

        /// <summary>
        /// Reads the property definitions of the class: names in class order and their definitions.
        /// </summary>
        public virtual unsafe bool Initialize()
        {
            if (m_bInitialized)
                return true;
            Gws.ClassInfo cls = ClassInfo;
            if (cls == null)
                return false;
            List<string> names = new List<string>();
            m_PropertyTypes = new Dictionary<string, PropertyDefItem>();
            for (int i = 0; i < cls.Properties.Count; i++)
            {
                Gws.PropertyInfo p = cls.Properties[i];
                names.Add(p.Name);
                FdoPropertyDefinition* pdef = FdoPropertyDefinition.Create(new FdoPropertyDefinition.Info { IsGeometry = p.IsGeometry, ReadOnly = p.ReadOnly, IsIdentity = p.IsIdentity });
                m_PropertyTypes.Add(p.Name, new PropertyDefItem((short)i, pdef));
                Module1.ReleaseHandle((GisIDisposable*)pdef);
            }
            m_pPropertyNames = GisObjectHelper.Create<GisStringCollection>(names);
            m_bInitialized = true;
            return true;
        }

        /// <summary>
        /// Drops what Initialize read and the cached rows; the next use reads them again.
        /// </summary>
        public virtual void Uninitialize()
        {
            CleanUp();
            m_bInitialized = false;
            m_bNeedReCaching = true;
        }

        /// <summary>
        /// Releases the query objects and the property definitions.
        /// </summary>
        protected unsafe virtual void CleanupGWSObjects()
        {
            if (m_pQuery != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pQuery);
            m_pQuery = null;
            if (m_pPropertyNames != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pPropertyNames);
            m_pPropertyNames = null;
            if (m_PropertyTypes != null)
            {
                foreach (PropertyDefItem item in m_PropertyTypes.Values)
                    item.Dispose();
                m_PropertyTypes = null;
            }
        }

        /// <summary>
        /// Sets the sort property and direction; rows are sorted when next cached.
        /// </summary>
        public unsafe virtual void SetOrderBy(string rstrPropertyName, bool bAscending)
        {
            ClearOrderBy();
            if (!Initialize())
                return;
            m_OrderByProperty = rstrPropertyName;
            m_bAsc = bAscending;
            fixed (char* pName = rstrPropertyName)
            {
                m_orderPDef = GetPropertyDefinition(pName);
                m_mfidx = (m_orderPDef == null) ? -1 : GetPropertyMFeatureIndex(pName);
            }
            m_bNeedReCaching = true;
        }

        /// <summary>
        /// Queries the class again: a column condition narrows the filter already set; the rows
        /// come back in store order and are then sorted.
        /// </summary>
        protected unsafe bool CacheRowIdsCore(string rstrColumnNameFilter, string rstrFilterValue)
        {
            if (!Initialize())
                return false;
            if (!string.IsNullOrEmpty(rstrColumnNameFilter))
            {
                FdoFilter* pNew = FdoFilter.CreateComparison(rstrColumnNameFilter, rstrFilterValue);
                FdoFilter* pCombined = GridUtil.CombineFilters(m_pFilter, pNew, FdoBinaryLogicalOperations.FdoBinaryLogicalOperations_And);
                if (m_pFilter != null)
                    Module1.ReleaseHandle((GisIDisposable*)m_pFilter);
                Module1.ReleaseHandle((GisIDisposable*)pNew);
                m_pFilter = pCombined;
                m_FilterPropName = rstrColumnNameFilter;
                m_FilterPropValue = rstrFilterValue;
            }
            ClearCache();
            if (m_pQuery != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pQuery);
            Gws.Query query = new Gws.Query { Source = FeatureSource, Class = ClassInfo, Filter = FdoFilter.GetCondition(m_pFilter) };
            m_pQuery = GisObjectHelper.Create<IGWSQuery>(query);

            IGWSFeatureIterator* iter = GisObjectHelper.Create<IGWSFeatureIterator>(new Gws.FeatureIterator(Workspace.Select(query)));
            try
            {
                Gws.FeatureIterator it = Gws.Workspace.From(iter);
                while (it.MoveNext())
                {
                    RowId id = CreateRowId(iter);
                    if (id != null)
                        m_rlistRowIds.Add(id);
                }
            }
            finally
            {
                Module1.ReleaseHandle((GisIDisposable*)iter);
            }
            Sort();
            m_bNeedReCaching = false;
            return true;
        }

        /// <summary>
        /// The order by value of the iterator's current feature, or null when no sort is set.
        /// </summary>
        protected unsafe FdoDataValue* CreateOrderByValue(IGWSFeatureIterator* iter)
        {
            if (m_OrderByProperty == null || m_mfidx < 0)
                return null;
            return FdoDataValue.Create(Gws.Workspace.From(iter).Current[m_OrderByProperty]);
        }

        /// <summary>
        /// Finds the feature of this class with the given identity value.
        /// </summary>
        internal Gws.Feature FindFeature(object id)
        {
            List<Gws.Feature> list;
            if (!FeatureSource.Features.TryGetValue(ClassInfo, out list))
                return null;
            return list.Find(f => object.Equals(f.Id, id));
        }

        /// <summary>
        /// The cached row of a feature of this class, or null.
        /// </summary>
        protected unsafe RowId FindRowIdByFeature(IGWSFeature* feat)
        {
            return FindRowId(Gws.Workspace.From(feat));
        }

        protected RowId FindRowId(Gws.Feature f)
        {
            if (f == null || f.Source != FeatureSource || f.Class != ClassInfo)
                return null;
            return m_rlistRowIds.Find(r => object.Equals(r.FeatureKey, f.Id));
        }

        public override string ToString()
        {
            return FeatureSourceName + " - " + m_ClassName;
        }
    }
}
