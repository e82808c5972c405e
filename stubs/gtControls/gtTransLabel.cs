// Stand-in for the gtControls library's gtTransLabel: a one-line label that places its text by
// TextAlignment (across) and TextPosition (down).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gtControls
{
    public class gtTransLabel : Control
    {
        public gtTransLabel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public StringAlignment TextAlignment { get; set; }
        public StringAlignment TextPosition { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { Alignment = TextAlignment, LineAlignment = TextPosition })
            using (SolidBrush text = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(Text, Font, text, new RectangleF(0, 0, Width, Height), format);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }
    }
}
