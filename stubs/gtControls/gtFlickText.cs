// Stand-in for the gtControls library's gtFlickText: text wrapped to the control's width that a
// drag scrolls up and down.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gtControls
{
    public class gtFlickText : Control
    {
        private int offset;
        private int lastY;
        private int textHeight;

        public gtFlickText()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Measures the wrapped text and shows it from the top.
        /// </summary>
        public void Start()
        {
            using (Graphics g = CreateGraphics())
            {
                textHeight = (int)Math.Ceiling(g.MeasureString(Text, Font, Width).Height);
            }
            offset = 0;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            lastY = e.Y;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Dragging up moves the text up, never past its first or last line.
                offset = Math.Max(0, Math.Min(offset + lastY - e.Y, textHeight - Height));
                lastY = e.Y;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush text = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(Text, Font, text, new RectangleF(0, -offset, Width, offset + Height));
            }
        }
    }
}
