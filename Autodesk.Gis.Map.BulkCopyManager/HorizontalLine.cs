/*
 * Draws a separator control: OnPaint strokes a horizontal line through the vertical middle of the
 * client area. The line runs from the left margin to the width minus the right margin, in the set
 * colour and pen width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// A separator: a horizontal line across the control, inside its line margin.
    /// </summary>
    public class HorizontalLine : Control
    {
        private Color lineColor = SystemColors.ControlDark;
        private Padding lineMargin = new Padding(0);
        private int lineWidth = 1;

        public HorizontalLine()
        {
            // ResizeRedraw repaints on every resize, so the line stays centred and spans the new
            // width.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public Color LineColor
        {
            get { return lineColor; }
            // Each setter invalidates the control, so the change appears on the next paint.
            set { lineColor = value; Invalidate(); }
        }

        public Padding LineMargin
        {
            get { return lineMargin; }
            set { lineMargin = value; Invalidate(); }
        }

        public int LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = this.ClientSize.Height / 2;
            using (Pen pen = new Pen(lineColor, lineWidth))
            {
                e.Graphics.DrawLine(pen, lineMargin.Left, y, this.ClientSize.Width - lineMargin.Right, y);
            }
        }
    }
}
