/*
 * Gives the grid row of a drawn feature its identity and its geometry actions. The key is kept as
 * given, and the feature comes from the cache in RowId. From the feature's drawing entity it reads
 * bounds, or switches glow or highlighting, each inside a transaction.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// The row of a feature of a feature class (a drawn feature).
    /// </summary>
    unsafe internal class RowFeatureId : RowId
    {
        /// <summary>Identity value of the feature</summary>
        private object m_FeatureId;

        public RowFeatureId(DataName rDataName, FdoDataValue* orderByVal, object featureId)
            : base(rDataName, orderByVal)
        {
            m_FeatureId = featureId;
        }

        public override object FeatureKey { get { return m_FeatureId; } }

        public override IGWSMutableFeature* GetGwsFeature(string rstrPropertyName)
        {
            return GetCachedFeature();
        }

        private Gws.Feature Feature
        {
            get
            {
                IGWSMutableFeature* p = GetCachedFeature();
                // No cached feature gives a null Feature, which every caller treats as "nothing to
                // do".
                return (p == null) ? null : Gws.Workspace.From((IGWSFeature*)p);
            }
        }

        public override bool GetGeometryExtents(AcDbExtents* extents)
        {
            Gws.Feature f = Feature;
            // A feature without a drawing entity has no extents, so false is returned and *extents
            // is not written.
            if (f == null || f.EntityId.IsNull)
                return false;
            // The entity is read inside its own transaction, which the using block disposes after
            // the bounds are copied.
            using (Transaction trans = GridUtil.GetDb().TransactionManager.StartTransaction())
            {
                Extents3d ext = ((Entity)trans.GetObject(f.EntityId, OpenMode.ForRead)).GeometricExtents;
                extents->m_minX = ext.MinPoint.X; extents->m_minY = ext.MinPoint.Y; extents->m_minZ = ext.MinPoint.Z;
                extents->m_maxX = ext.MaxPoint.X; extents->m_maxY = ext.MaxPoint.Y; extents->m_maxZ = ext.MaxPoint.Z;
            }
            return true;
        }

        /// <summary>
        /// Glow flags switch the glow only; otherwise select/highlight on draws the entity
        /// highlighted and unselect/highlight off draws it plain.
        /// </summary>
        public override bool HighlightGeometry(Transaction trans, JalnoRelDMGisVectorElement* pVectElem, Entity pBulkEnt, HighlightType highlight)
        {
            // The caller may pass an entity it already has open; otherwise the feature's entity is
            // opened for write in the caller's transaction.
            if (pBulkEnt == null)
            {
                Gws.Feature f = Feature;
                if (f == null || f.EntityId.IsNull)
                    return false;
                pBulkEnt = (Entity)trans.GetObject(f.EntityId, OpenMode.ForWrite);
            }
            // Glow flags are tested first, so a value that also carries a select or highlight flag
            // only changes the glow.
            if (GridUtil.IsHighlightBitSet(highlight, HighlightType.kSuperGlowON))
                pBulkEnt.SetGlow(true);
            else if (GridUtil.IsHighlightBitSet(highlight, HighlightType.kSuperGlowOFF))
                pBulkEnt.SetGlow(false);
            else if (GridUtil.IsHighlightBitSet(highlight, HighlightType.kSelect | HighlightType.kHighlightON))
                pBulkEnt.Highlight();
            else if (GridUtil.IsHighlightBitSet(highlight, HighlightType.kUnselect | HighlightType.kHighlightOFF))
                pBulkEnt.Unhighlight();
            else
                return false;
            // Returns true once one of the four actions has been applied; flags matching none of
            // them return false above.
            return true;
        }
    }
}
