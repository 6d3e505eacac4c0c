/*
 * Pairs an integer cache id with an ObjectId as a key; equality and hash use both values, which
 * are set only by the public constructor. Dispose and the finalizer reach an empty Dispose(bool).
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
namespace Autodesk.Gis.Map.DataGrid.UI
{

    class CacheIdBulkId : System.IDisposable 
    {
        private int m_nCacheId;
        private ObjectId m_rBulkId;
        private CacheIdBulkId() { }
        public CacheIdBulkId(int nCacheId, ObjectId rBulkId)
        {
            m_nCacheId = nCacheId;
            m_rBulkId = rBulkId;
        }
        ~CacheIdBulkId()
        {
            Dispose(false);
        }

        public override Boolean Equals(object obj)
        {
            try
            {
                // A null argument or one of another type throws inside the try, and the method
                // returns false.
                if (m_rBulkId.Equals(((CacheIdBulkId)obj).m_rBulkId) && m_nCacheId == ((CacheIdBulkId)obj).m_nCacheId)
                    return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// For example, a bulk-id hash of 100 with cache id 3 gives 103.
        /// </summary>
        public override int GetHashCode() { return m_rBulkId.GetHashCode() + m_nCacheId; }
        protected virtual void Dispose(Boolean c)
        {
        }
        public void Dispose() 
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
