// Stand-in for the gtControls library's gtPanel: a rounded panel filled with a blend from
// BlendColor1 at the top to BlendColor2 at the bottom (BackColor where they are not set).
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace gtControls
{
    public class gtPanel : Panel
    {
        public gtPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        private int arcSize;

        /// <summary>
        /// Diameter of the rounded corners; docked controls keep clear of them, so a tap on the
        /// rim still reaches the panel.
        /// </summary>
        public int ArcSize
        {
            get { return arcSize; }
            set
            {
                arcSize = value;
                Padding = new Padding(value / 2);
            }
        }
        public Color BlendColor1 { get; set; }
        public Color BlendColor2 { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color parentColor = Parent != null ? Parent.BackColor : BackColor;
            e.Graphics.Clear(parentColor);
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            Color top = BlendColor1.IsEmpty ? BackColor : BlendColor1;
            Color bottom = BlendColor2.IsEmpty ? BackColor : BlendColor2;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = Shapes.Outline(bounds, ArcSize))
            using (LinearGradientBrush fill = new LinearGradientBrush(bounds, top, bottom, LinearGradientMode.Vertical))
            {
                e.Graphics.FillPath(fill, path);
            }
        }
    }
}
