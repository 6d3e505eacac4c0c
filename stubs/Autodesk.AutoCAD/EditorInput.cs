// Stands in for the CAD host's editor and selection (Autodesk.AutoCAD.EditorInput).
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Error = -5001, Cancel = -5002, OK = 5100 }

    public class SelectedObject
    {
        public SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; private set; }
    }

    /// <summary>
    /// This stub offers only enumeration, while AutoCAD's SelectionSet also has Count, an indexer
    /// and GetObjectIds.
    /// </summary>
    public class SelectionSet : IEnumerable
    {
        readonly List<SelectedObject> m_items = new List<SelectedObject>();
        public SelectionSet(IEnumerable<ObjectId> ids) { foreach (ObjectId id in ids) m_items.Add(new SelectedObject(id)); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class PromptSelectionResult
    {
        public PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; private set; }
        public SelectionSet Value { get; private set; }
    }

    public class SelectionAddedEventArgs : EventArgs
    {
        public SelectionAddedEventArgs(SelectionSet added) { AddedObjects = added; }
        public SelectionSet AddedObjects { get; private set; }
    }

    public class SelectionRemovedEventArgs : EventArgs
    {
        public SelectionRemovedEventArgs(SelectionSet removed) { RemovedObjects = removed; }
        public SelectionSet RemovedObjects { get; private set; }
    }

    /// <summary>The drawing's command line side: the implied (pick-first) selection and the view.</summary>
    public class Editor
    {
        readonly Document m_doc;
        readonly List<ObjectId> m_implied = new List<ObjectId>();
        public Editor(Document doc) { m_doc = doc; }

        public PromptSelectionResult SelectImplied()
        {
            if (m_implied.Count == 0)
                return new PromptSelectionResult(PromptStatus.Error, null);
            return new PromptSelectionResult(PromptStatus.OK, new SelectionSet(m_implied));
        }

        /// <summary>Replaces the pick-first selection, as a user pick in the drawing does, and tells the document.</summary>
        public void SetImpliedSelection(ObjectId[] ids)
        {
            m_implied.Clear();
            m_implied.AddRange(ids);
            m_doc.OnImpliedSelectionChanged();
        }

        /// <summary>The drawing area shown; set by a zoom.</summary>
        public Extents3d ViewExtents { get; private set; }
        public void Zoom(Extents3d extents) { ViewExtents = extents; }
    }
}
