namespace Pushups
{
    partial class ucNewProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblWeek = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.gpnl = new gtControls.gtPanel();
            this.gbtnLog = new gtControls.gtButton();
            this.gbtnGraph = new gtControls.gtButton();
            this.SuspendLayout();
            // 
            // pbar
            // 
            this.pbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbar.Location = new System.Drawing.Point(12, 101);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(126, 21);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Underline);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(7, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(98, 19);
            this.lblTitle.Text = "My Progress";
            // 
            // lblWeek
            // 
            this.lblWeek.ForeColor = System.Drawing.Color.White;
            this.lblWeek.Location = new System.Drawing.Point(9, 33);
            this.lblWeek.Name = "lblWeek";
            this.lblWeek.Size = new System.Drawing.Size(96, 18);
            this.lblWeek.Text = "Week: 1 Day: 1";
            // 
            // lblDays
            // 
            this.lblDays.ForeColor = System.Drawing.Color.White;
            this.lblDays.Location = new System.Drawing.Point(9, 51);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(96, 18);
            this.lblDays.Text = "Total Days: 1";
            // 
            // lblProgress
            // 
            this.lblProgress.ForeColor = System.Drawing.Color.White;
            this.lblProgress.Location = new System.Drawing.Point(9, 80);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(102, 18);
            this.lblProgress.Text = "Push-up Progress";
            // 
            // gpnl
            // 
            this.gpnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpnl.ArcSize = 18;
            this.gpnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(182)))), ((int)(((byte)(210)))));
            this.gpnl.Location = new System.Drawing.Point(5, 5);
            this.gpnl.Name = "gpnl";
            this.gpnl.Size = new System.Drawing.Size(141, 186);
            this.gpnl.Visible = false;
            this.gpnl.Click += new System.EventHandler(this.gpnl_Click);
            // 
            // gbtnLog
            // 
            this.gbtnLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gbtnLog.ArcSize = 16;
            this.gbtnLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(168)))), ((int)(((byte)(193)))));
            this.gbtnLog.EndColor = System.Drawing.Color.Lime;
            this.gbtnLog.FillDirection = 1;
            this.gbtnLog.ForeColor = System.Drawing.Color.White;
            this.gbtnLog.IsRoundRectangle = true;
            this.gbtnLog.Location = new System.Drawing.Point(83, 128);
            this.gbtnLog.Name = "gbtnLog";
            this.gbtnLog.Size = new System.Drawing.Size(55, 55);
            this.gbtnLog.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(132)))), ((int)(((byte)(194)))));
            this.gbtnLog.TabIndex = 8;
            this.gbtnLog.Click += new System.EventHandler(this.gbtnLog_Click);
            // 
            // gbtnGraph
            // 
            this.gbtnGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbtnGraph.ArcSize = 16;
            this.gbtnGraph.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(168)))), ((int)(((byte)(193)))));
            this.gbtnGraph.EndColor = System.Drawing.Color.Lime;
            this.gbtnGraph.FillDirection = 1;
            this.gbtnGraph.ForeColor = System.Drawing.Color.White;
            this.gbtnGraph.IsRoundRectangle = true;
            this.gbtnGraph.Location = new System.Drawing.Point(12, 128);
            this.gbtnGraph.Name = "gbtnGraph";
            this.gbtnGraph.Size = new System.Drawing.Size(55, 55);
            this.gbtnGraph.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(132)))), ((int)(((byte)(194)))));
            this.gbtnGraph.TabIndex = 7;
            this.gbtnGraph.Click += new System.EventHandler(this.gbtnGraph_Click);
            // 
            // ucNewProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(182)))), ((int)(((byte)(210)))));
            this.Controls.Add(this.gpnl);
            this.Controls.Add(this.gbtnLog);
            this.Controls.Add(this.gbtnGraph);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblDays);
            this.Controls.Add(this.lblWeek);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pbar);
            this.Name = "ucNewProgress";
            this.Size = new System.Drawing.Size(150, 194);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblWeek;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Label lblProgress;
        private gtControls.gtButton gbtnGraph;
        private gtControls.gtButton gbtnLog;
        private gtControls.gtPanel gpnl;
    }
}
