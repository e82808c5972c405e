using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pushups
{
    /// <summary>
    /// Today's sets from Program.TodaysLog, one after another. Pressing the button marks the
    /// current set done and starts the rest countdown; the rest ends when it runs out or when the
    /// next set is started early.
    /// </summary>
    public class ucProgramme : UserControl
    {
        public delegate void ProgramFinishedHandler();
        public event ProgramFinishedHandler ProgramFinished;

        private System.ComponentModel.IContainer components;
        private Label lblTitle;
        private Label lblDay;
        private Label lblRest;
        private Label[] lblSets;
        private gtControls.gtButton btnDone;
        private Timer tmrRest;
        private Font fntSet = new Font("Tahoma", 10F, FontStyle.Regular);
        private Font fntCurrentSet = new Font("Tahoma", 11F, FontStyle.Bold);

        private int parentWidth;
        /// <summary>
        /// The set being done, or the one just done while resting.
        /// </summary>
        private int currentSet = 0;
        private int restLeft;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblDay = new Label();
            this.lblRest = new Label();
            this.btnDone = new gtControls.gtButton();
            this.tmrRest = new Timer(this.components);
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Tahoma", 12F, FontStyle.Underline);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(7, 5);
            this.lblTitle.Size = new Size(200, 22);
            this.lblTitle.Text = "Today's Programme";
            // 
            // lblDay
            // 
            this.lblDay.ForeColor = Color.White;
            this.lblDay.Location = new Point(9, 33);
            this.lblDay.Size = new Size(220, 18);
            // 
            // lblRest
            // 
            this.lblRest.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            this.lblRest.ForeColor = Color.White;
            this.lblRest.Location = new Point(9, 110);
            this.lblRest.Size = new Size(220, 28);
            // 
            // btnDone
            // 
            this.btnDone.ArcSize = 16;
            this.btnDone.BackColor = Color.FromArgb(142, 182, 210);
            this.btnDone.ButtonSize = 55;
            this.btnDone.EndColor = Color.FromArgb(0, 128, 255);
            this.btnDone.FillDirection = 1;
            this.btnDone.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnDone.ForeColor = Color.White;
            this.btnDone.IsRoundRectangle = true;
            this.btnDone.Location = new Point(45, 150);
            this.btnDone.Size = new Size(140, 40);
            this.btnDone.StartColor = Color.FromArgb(72, 132, 194);
            this.btnDone.Text = "Set done";
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            // 
            // tmrRest
            // 
            this.tmrRest.Interval = 1000;
            this.tmrRest.Tick += new EventHandler(this.tmrRest_Tick);
            // 
            // ucProgramme
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(142, 182, 210);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblDay);
            this.Controls.Add(this.lblRest);
            this.Controls.Add(this.btnDone);
            this.Name = "ucProgramme";
            this.Size = new Size(240, 268);
            this.ResumeLayout(false);
        }

        public ucProgramme()
        {
            InitializeComponent();

            this.lblDay.Text = "Week " + Program.TodaysLog.WEEK + " Day " + Program.TodaysLog.WEEKDAY + " Level " + Program.TodaysLog.PROG;
            // REPS must hold at least one set, because ParentWidth divides by this count. REPSCOMP
            // and RESTTAKEN are indexed by the same set numbers.
            this.lblSets = new Label[Program.TodaysLog.REPS.Length];
            for (int i = 0; i < this.lblSets.Length; i++)
            {
                this.lblSets[i] = new Label();
                this.lblSets[i].Text = Program.TodaysLog.REPS[i].ToString();
                this.lblSets[i].TextAlign = ContentAlignment.MiddleCenter;
                this.Controls.Add(this.lblSets[i]);
            }
            ShowSets();
        }

        /// <summary>
        /// The width that the row of sets is spread across.
        /// </summary>
        public int ParentWidth
        {
            get { return this.parentWidth; }
            set
            {
                this.parentWidth = value;
                // The 10 pixels are a 5-pixel margin on each side. For 240 and five sets, each
                // slot is 46 and each label 44 wide, at x 5, 51, 97 and so on. Any remainder of
                // the division is left unused on the right.
                int width = (value - 10) / this.lblSets.Length;
                for (int i = 0; i < this.lblSets.Length; i++)
                {
                    // The labels have no bounds of their own until ParentWidth is set.
                    this.lblSets[i].Bounds = new Rectangle(5 + i * width, 65, width - 2, 30);
                }
            }
        }

        /// <summary>
        /// Marks the current set; sets already done are drawn in dark blue.
        /// </summary>
        private void ShowSets()
        {
            for (int i = 0; i < this.lblSets.Length; i++)
            {
                // While resting, currentSet still points at the set just done, so no set is
                // highlighted.
                bool current = i == this.currentSet && !this.tmrRest.Enabled;
                this.lblSets[i].Font = current ? this.fntCurrentSet : this.fntSet;
                this.lblSets[i].BackColor = current ? Color.FromArgb(72, 132, 194) : this.BackColor;
                this.lblSets[i].ForeColor = Program.TodaysLog.REPSCOMP[i] ? Color.FromArgb(26, 87, 116) : Color.White;
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // A press while resting starts the next set early.
            if (this.tmrRest.Enabled)
            {
                EndRest();
                return;
            }

            Program.TodaysLog.REPSCOMP[this.currentSet] = true;
            // The last set has no rest. The button is disabled so no later press can index past
            // the last set.
            if (this.currentSet == this.lblSets.Length - 1)
            {
                this.btnDone.Enabled = false;
                ShowSets();
                if (ProgramFinished != null)
                {
                    ProgramFinished();
                }
                return;
            }

            // REST counts whole seconds, because the timer ticks every 1000 ms.
            this.restLeft = Program.TodaysLog.REST;
            this.lblRest.Text = "Rest: " + this.restLeft;
            this.btnDone.Text = "Start next set";
            this.tmrRest.Enabled = true;
            ShowSets();
        }

        private void tmrRest_Tick(object sender, EventArgs e)
        {
            // This counts the seconds actually rested after this set. A rest ended early keeps the
            // lower count.
            Program.TodaysLog.RESTTAKEN[this.currentSet]++;
            this.restLeft--;
            this.lblRest.Text = "Rest: " + this.restLeft;
            // The comparison is <= so a REST of zero or less ends on the first tick.
            if (this.restLeft <= 0)
            {
                EndRest();
            }
        }

        private void EndRest()
        {
            this.tmrRest.Enabled = false;
            // currentSet moves on only when the rest ends, not when a set is marked done.
            this.currentSet++;
            this.lblRest.Text = "";
            this.btnDone.Text = "Set done";
            ShowSets();
        }
    }
}
