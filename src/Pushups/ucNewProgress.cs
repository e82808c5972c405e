/*
 * Shows a small progress card and lets the user open either a bar chart of test results or a
 * scrolling log inside the overlay panel gpnl, which starts hidden. The constructor fills the
 * labels and progress bar from Program.Tests and Program.Log. Each button shows the overlay,
 * filling it with a new chart or log list. Clicking the overlay or the chart empties and hides it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using pushups;

namespace Pushups
{
    public partial class ucNewProgress : UserControl
    {

        public ucNewProgress()
        {
            InitializeComponent();

            this.gbtnGraph.ButtonImage = Pushups.Properties.Resources.Graph;
            this.gbtnLog.ButtonImage = Pushups.Properties.Resources.Log;

            // With no test entries, both buttons are disabled and the labels keep their designer
            // text, so the overlay only opens if Tests had entries when the control was built.
            if (Program.Tests.Count > 0)
            {
                if (Program.Log.Count > 0)
                {
                    // The week comes from Program.CurrentWeek, while the weekday and total day
                    // come from the last log entry.
                    this.lblWeek.Text = "Week: " + Program.CurrentWeek.ToString() + " Day: " + Program.Log[Program.Log.Count - 1].WEEKDAY.ToString();
                    this.lblDays.Text = "Total Days: " + Program.Log[Program.Log.Count - 1].DAY.ToString();

                }
                // The bar shows the latest test's reps against the designer's default range; a
                // larger rep count fills the bar.
                this.pbar.Value = Math.Min(Program.Tests[Program.Tests.Count - 1].Reps, this.pbar.Maximum);
            }
            else
            {
                this.gbtnGraph.Enabled = false;
                this.gbtnLog.Enabled = false;
            }

        }

        private void gbtnGraph_Click(object sender, EventArgs e)
        {

            // If the overlay is already visible, its current contents are removed first. Disposing
            // a child control takes it out of Controls, so the loop ends once the panel is empty.
            if (!this.gpnl.Visible)
                this.gpnl.Visible = true;
            else
                while (this.gpnl.Controls.Count > 0) this.gpnl.Controls[0].Dispose();


            gtControls.gtGraph cg = new gtControls.gtGraph();
            cg.Click += new EventHandler(graph_Click);
            cg.AxisColor = cg.ForeColor = Color.White;
            cg.BarBorder = true;
            cg.BackColor = Color.FromArgb(142, 182, 210);
            cg.BarColor1 = Color.FromArgb(72, 132, 194);
            cg.BaseMargin = 10;
            cg.LeftMargin = 35;
            cg.RightMargin = 10;
            cg.TopMargin = 40;
            cg.VertGap = 10;
            cg.Text = "Push-up Progress";

            this.gpnl.Controls.Add(cg);
            cg.ChartData = this.GetLogData();
            // The size is copied once from the panel; unlike the log list, the chart is not
            // docked, so it does not follow later resizes.
            cg.Size = this.gpnl.Size;

        }

        /// <summary>
        /// Clicking the chart does the same as clicking the panel: it disposes the overlay's
        /// contents and hides it.
        /// </summary>
        private void graph_Click(object sender, EventArgs e)
        {
            while (this.gpnl.Controls.Count > 0) this.gpnl.Controls[0].Dispose();
            this.gpnl.Visible = false;
        }

        private void gbtnLog_Click(object sender, EventArgs e)
        {

            if (!this.gpnl.Visible)
                this.gpnl.Visible = true;
            else
                while (this.gpnl.Controls.Count > 0) this.gpnl.Controls[0].Dispose();

            // The FlickPanel is sized from the panel at creation and then docked to fill it.
            zalreTor.FlickPanel fp = new zalreTor.FlickPanel(this.gpnl.Height, this.gpnl.Width);

            if (Program.Log.Count > 0)
            {
                fp.TestList.Clear();


                // Each log entry becomes one list item whose total is the sum of its REPS; for
                // example, REPS {10, 12, 8} gives Total Reps 30.
                for (int j = 0; j < Program.Log.Count; j++)
                {
                    LogEntry le = Program.Log[j];
                    int sum = 0;
                    int i;
                    for (i = 0; i < le.REPS.Length; i++)
                    {
                        sum += le.REPS[i];
                    }

                    zalreTor.LogItem li = new zalreTor.LogItem();
                    li.Line1 = le.COMPDATE.ToShortDateString();
                    li.Line2 = "Week " + le.WEEK + " Day " + le.WEEKDAY + " Level " + le.PROG + " Total Reps " + sum;
                    li.Line3 = "Reps performed " + le.REPS_S;

                    fp.TestList.Add(li);
                }

            }

            this.gpnl.Controls.Add(fp);
            fp.Dock = DockStyle.Fill;
            fp.Start();

        }

        private void gpnl_Click(object sender, EventArgs e)
        {
            while (this.gpnl.Controls.Count > 0) this.gpnl.Controls[0].Dispose();
            this.gpnl.Visible = false;
        }

        /// <summary>
        /// Returns the reps of every test, in stored order, as the chart's bars, or null when there
        /// are no tests.
        /// </summary>
        private int[] GetLogData()
        {

            List<int> data = new List<int>();

            if (Program.Tests.Count > 0)
            {
                foreach (TestEntry te in Program.Tests)
                {

                    data.Add(te.Reps);

                }

                return data.ToArray();
            }
            else
                return null;
        }

    }
}
