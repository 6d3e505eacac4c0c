using System;
using System.Collections.Generic;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// RowId: property values of the row's feature, read on demand and cached until CacheClear.
    /// </summary>
    unsafe internal abstract partial class RowId
    {
        /// <summary>Key of the row's feature in its class</summary>
        public abstract object FeatureKey { get; }

        /// <summary>
        /// Value of a property of the row's feature; null when the row has no such feature.
        /// </summary>
        public virtual object GetPropertyValue(string rstrPropertyName)
        {
            IGWSMutableFeature* pFeature = GetGwsFeature(rstrPropertyName);
            if (pFeature == null)
                return null;
            return Gws.Workspace.From((IGWSFeature*)pFeature)[rstrPropertyName];
        }

        /// <summary>
        /// Writes a property value to the row's feature. A refused value throws with the reason.
        /// </summary>
        public virtual void SetPropertyValue(string rstrPropertyName, object value)
        {
            IGWSMutableFeature* pFeature = GetGwsFeature(rstrPropertyName);
            if (pFeature == null)
                throw new InvalidOperationException("The row has no feature for '" + rstrPropertyName + "'.");
            IdDataName.Workspace.Update(Gws.Workspace.From((IGWSFeature*)pFeature), rstrPropertyName, value);
            CacheClear();
        }

        /// <summary>
        /// Drops the cached features; the next read fetches them again.
        /// </summary>
        public virtual void CacheClear()
        {
            if (m_pMutableFeatures == null)
                return;
            foreach (IntPtr p in m_pMutableFeatures)
                Module1.ReleaseHandle((GisIDisposable*)p);
            m_pMutableFeatures.Clear();
        }

        /// <summary>
        /// The row's feature, fetched by key and cached.
        /// </summary>
        protected IGWSMutableFeature* GetCachedFeature()
        {
            if (m_pMutableFeatures == null)
                return null;
            if (m_pMutableFeatures.Count == 0)
            {
                Gws.Feature f = IdDataName.FindFeature(FeatureKey);
                if (f == null)
                    return null;
                m_pMutableFeatures.Add((IntPtr)GisObjectHelper.Create<IGWSMutableFeature>(f));
            }
            return (IGWSMutableFeature*)m_pMutableFeatures[0];
        }
    }
}
