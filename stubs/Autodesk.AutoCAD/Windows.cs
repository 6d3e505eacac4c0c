// Stands in for the CAD host's palette window (Autodesk.AutoCAD.Windows.PaletteSet): a plain top-level form holding the palettes.
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    public class PaletteSet : IDisposable
    {
        readonly Form m_form;
        public PaletteSet(string name)
        {
            m_form = new Form();
            m_form.Text = name;
            m_form.Width = 800;
            m_form.Height = 500;
        }
        /// <summary>
        /// KeepFocus is only a stored flag here; in AutoCAD it keeps the palette from handing focus
        /// back to the drawing.
        /// </summary>
        public bool KeepFocus { get; set; }
        public bool Visible { get { return m_form.Visible; } set { m_form.Visible = value; } }
        public Form Window { get { return m_form; } }
        public void Add(string name, Control control)
        {
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
        }
        public void Dispose() { m_form.Dispose(); }
    }
}
