// Stand-in for the gtControls library's gtGraph: a bar chart of ChartData under the title Text,
// with one bar per value scaled to the largest.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gtControls
{
    public class gtGraph : Control
    {
        public gtGraph()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Color AxisColor { get; set; }
        public bool BarBorder { get; set; }
        public Color BarColor1 { get; set; }
        public int BaseMargin { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int TopMargin { get; set; }
        /// <summary>
        /// Space between neighbouring bars.
        /// </summary>
        public int VertGap { get; set; }
        public int[] ChartData { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int bottom = Height - BaseMargin;
            int right = Width - RightMargin;
            using (SolidBrush text = new SolidBrush(ForeColor))
            using (Pen axis = new Pen(AxisColor))
            using (SolidBrush bar = new SolidBrush(BarColor1))
            using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center })
            {
                g.DrawString(Text, Font, text, new RectangleF(0, 5, Width, TopMargin), centre);
                g.DrawLine(axis, LeftMargin, TopMargin, LeftMargin, bottom);
                g.DrawLine(axis, LeftMargin, bottom, right, bottom);
                if (ChartData == null || ChartData.Length == 0)
                    return;

                int max = Math.Max(1, ChartData[0]);
                foreach (int value in ChartData)
                    max = Math.Max(max, value);
                g.DrawString(max.ToString(), Font, text, 2, TopMargin - Font.Height / 2);
                g.DrawString("0", Font, text, 2, bottom - Font.Height / 2);

                float slot = (right - LeftMargin) / (float)ChartData.Length;
                float width = Math.Max(1, slot - VertGap);
                for (int i = 0; i < ChartData.Length; i++)
                {
                    float height = (bottom - TopMargin) * Math.Max(0, ChartData[i]) / (float)max;
                    RectangleF rect = new RectangleF(LeftMargin + i * slot + VertGap / 2f, bottom - height, width, height);
                    g.FillRectangle(bar, rect);
                    if (BarBorder)
                        g.DrawRectangle(axis, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
        }
    }
}
