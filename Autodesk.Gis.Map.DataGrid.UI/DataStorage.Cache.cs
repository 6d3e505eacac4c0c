using System;
using System.Collections.Generic;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// DataStorage: the names of the workspace's classes and tables, and the row caching.
    /// </summary>
    internal partial class DataStorage
    {
        /// <summary>
        /// Adds a name for every class of every feature source of the workspace.
        /// </summary>
        public unsafe bool CacheDataNames()
        {
            if (m_pSmGWS == null)
                return false;
            foreach (global::Gws.FeatureSource fs in global::Gws.Workspace.From(m_pSmGWS).FeatureSources)
                AddFeatureSource(fs.Name);
            return true;
        }

        /// <summary>
        /// Adds the names of one feature source's classes: feature classes as layers, the others as
        /// tables. Returns the names added.
        /// </summary>
        public unsafe List<DataName> AddFeatureSource(string rsFeatureSourceName)
        {
            List<DataName> added = new List<DataName>();
            global::Gws.FeatureSource fs = global::Gws.Workspace.From(m_pSmGWS).Find(rsFeatureSourceName);
            if (fs == null)
                return added;
            IGWSFeatureSource* pFs = GisObjectHelper.Create<IGWSFeatureSource>(fs);
            try
            {
                foreach (global::Gws.ClassInfo cls in fs.Classes)
                {
                    DataName name;
                    if (cls.IsFeatureClass)
                        name = new DataFeatureClassName(this, pFs, cls.SchemaName, cls.Name);
                    else
                        name = DataTableName.Create(this, pFs, cls.SchemaName, cls.Name);
                    if (AddDataName(name))
                        added.Add(name);
                }
            }
            finally
            {
                Module1.ReleaseHandle((GisIDisposable*)pFs);
            }
            return added;
        }

        /// <summary>
        /// The name of a class (or, given a layer name, of the class drawn on it); null when no
        /// such name exists or nothing is given.
        /// </summary>
        public unsafe DataName GetDataName(string rsFeatureSourceName, string rsSchemaName, string rsClassTableName, string rsLayerName)
        {
            if (!string.IsNullOrEmpty(rsLayerName))
            {
                fixed (char* pName = rsLayerName)
                    return GetFeatureClassObject(pName);
            }
            if (string.IsNullOrEmpty(rsFeatureSourceName) || string.IsNullOrEmpty(rsClassTableName))
                return null;
            foreach (DataName name in m_rlistDataNames)
            {
                if (string.Equals(name.FeatureSourceName, rsFeatureSourceName, StringComparison.OrdinalIgnoreCase)
                    && (rsSchemaName == null || name.SchemaName == rsSchemaName)
                    && string.Equals(name.ClassName, rsClassTableName, StringComparison.OrdinalIgnoreCase))
                    return name;
            }
            return null;
        }

        /// <summary>
        /// Makes the name current and caches its rows with the optional column condition.
        /// </summary>
        public bool CacheRowIdsFromData(DataName name, string rstrColumnNameFilter, string rstrFilterValue)
        {
            if (name == null)
                return false;
            name.Cache = this;
            CurrentDataName = name;
            return name.CacheRowIds(rstrColumnNameFilter, rstrFilterValue);
        }

        /// <summary>
        /// Disposes every name, then lets go of the workspace.
        /// </summary>
        public void Discard()
        {
            CurrentDataName = null;
            foreach (DataName name in m_rlistDataNames)
                name.Dispose();
            m_rlistDataNames.Clear();
            m_fssessions.Clear();
            ReleaseUnmanaged();
        }

        public unsafe void ReleaseUnmanaged()
        {
            if (m_pSmGWS != null)
                Module1.ReleaseHandle((GisIDisposable*)m_pSmGWS);
            m_pSmGWS = null;
        }
    }
}
