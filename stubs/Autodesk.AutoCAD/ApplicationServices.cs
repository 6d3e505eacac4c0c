// Stands in for the CAD host's application services (Autodesk.AutoCAD.ApplicationServices): the application, its documents and help call.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        static DocumentCollection s_documents;
        public static DocumentCollection DocumentManager
        {
            get { return s_documents ?? (s_documents = new DocumentCollection()); }
        }

        /// <summary>The stand-in has no screen to redraw.</summary>
        public static void UpdateScreen() { }

        /// <summary>The last help file and topic asked for; the stand-in shows no help window.</summary>
        public static string LastHelpFile { get; private set; }
        public static string LastHelpTopic { get; private set; }
        public static void InvokeHelp(string helpFile, string topic)
        {
            LastHelpFile = helpFile;
            LastHelpTopic = topic;
            Console.WriteLine("Help: " + helpFile + " topic " + topic);
        }
    }

    public class DocumentCollection
    {
        Document m_active;
        /// <summary>The host always has one drawing open.</summary>
        public Document MdiActiveDocument
        {
            get { return m_active ?? (m_active = new Document()); }
            set { m_active = value; }
        }
    }

    public class Document
    {
        public Document()
        {
            Editor = new Editor(this);
        }
        public Editor Editor { get; private set; }
        public event EventHandler ImpliedSelectionChanged;
        internal void OnImpliedSelectionChanged()
        {
            if (ImpliedSelectionChanged != null) ImpliedSelectionChanged(this, EventArgs.Empty);
        }
    }
}
