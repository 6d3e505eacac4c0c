using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
    /// <summary>
    /// List view that can hold controls (such as the coordinate-system combo) over its cells,
    /// keeping each control on its cell when the list paints or scrolls.
    /// </summary>
    public class ListViewEx : ListView
    {
        /// <summary>
        /// One embedded control and the cell it sits on.
        /// </summary>
        private struct EmbeddedControl
        {
            public Control Control;
            public int Column;
            public int Row;
        }

        private ArrayList _embeddedControls = new ArrayList();

        /// <summary>
        /// Bounds of a cell in client coordinates: the row's bounds, cut to the column, with the
        /// columns taken in their display order.
        /// </summary>
        public Rectangle GetSubItemBounds(ListViewItem item, int iSubItem)
        {
            Rectangle itemBounds = item.GetBounds(ItemBoundsPortion.Entire);
            if (iSubItem < 0 || iSubItem >= Columns.Count)
            {
                return Rectangle.Empty;
            }
            int x = itemBounds.Left;
            int displayIndex = Columns[iSubItem].DisplayIndex;
            foreach (ColumnHeader col in Columns)
            {
                if (col.DisplayIndex < displayIndex)
                {
                    x += col.Width;
                }
            }
            return new Rectangle(x, itemBounds.Top, Columns[iSubItem].Width, itemBounds.Height);
        }

        /// <summary>
        /// Scrolls the row holding the rectangle into view.
        /// </summary>
        public void ScrollRectVisible(Rectangle rect)
        {
            if (ClientRectangle.Contains(rect))
            {
                return;
            }
            ListViewItem item = GetItemAt(Math.Max(rect.Left, 0) + 1, rect.Top + rect.Height / 2);
            if (null != item)
            {
                item.EnsureVisible();
            }
        }

        public void AddEmbeddedControl(Control c, int col, int row)
        {
            if (null == c)
            {
                throw new ArgumentNullException();
            }
            if (row < 0 || row >= Items.Count || col < 0 || col >= Columns.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            EmbeddedControl ec;
            ec.Control = c;
            ec.Column = col;
            ec.Row = row;
            _embeddedControls.Add(ec);
            Controls.Add(c);
            PlaceEmbeddedControls();
        }

        public bool ContainsEmbeddedControl(Control c)
        {
            foreach (EmbeddedControl ec in _embeddedControls)
            {
                if (ec.Control == c)
                {
                    return true;
                }
            }
            return false;
        }

        public void RemoveEmbeddedControl(Control c)
        {
            for (int i = 0; i < _embeddedControls.Count; i++)
            {
                EmbeddedControl ec = (EmbeddedControl)_embeddedControls[i];
                if (ec.Control == c)
                {
                    Controls.Remove(c);
                    _embeddedControls.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Puts each embedded control on its cell.
        /// </summary>
        private void PlaceEmbeddedControls()
        {
            foreach (EmbeddedControl ec in _embeddedControls)
            {
                if (ec.Row >= Items.Count)
                {
                    continue;
                }
                ec.Control.Bounds = GetSubItemBounds(Items[ec.Row], ec.Column);
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Win32.WM_PAINT || m.Msg == Win32.WM_HSCROLL || m.Msg == Win32.WM_VSCROLL)
            {
                if (View == View.Details)
                {
                    PlaceEmbeddedControls();
                }
            }
            base.WndProc(ref m);
        }
    }
}
