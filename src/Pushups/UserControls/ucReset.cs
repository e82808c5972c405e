/*
 * Lets the user move the training log to a chosen week and day. The constructor selects the first
 * week, and the week box's change handler fills the day box to match. On a confirmed reset, the
 * choice is compared with Program.AppCore.CurrentLogEntry to pick ResetLogForward or ResetLogBack,
 * and the panel disposes itself only when that call returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pushups;

namespace pushups.UserControls
{
	public class ucReset : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblWeek;
		private System.Windows.Forms.ComboBox cbxWeek;
		private System.Windows.Forms.ComboBox cbxDay;
		private System.Windows.Forms.Label lblDay;
		private System.Windows.Forms.Button btnReset;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components in this control, so only
				// base.Dispose does any work.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lblWeek = new System.Windows.Forms.Label();
			this.cbxWeek = new System.Windows.Forms.ComboBox();
			this.cbxDay = new System.Windows.Forms.ComboBox();
			this.lblDay = new System.Windows.Forms.Label();
			this.btnReset = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(204, 22);
			this.label1.Text = "Reset log to chosen week and day";
			// 
			// lblWeek
			// 
			this.lblWeek.Location = new System.Drawing.Point(26, 40);
			this.lblWeek.Name = "lblWeek";
			this.lblWeek.Size = new System.Drawing.Size(80, 19);
			this.lblWeek.Text = "Select Week";
			// 
			// cbxWeek
			// 
			this.cbxWeek.Items.Add("Week 1");
			this.cbxWeek.Items.Add("Week 2");
			this.cbxWeek.Items.Add("Week 3");
			this.cbxWeek.Items.Add("Week 4");
			this.cbxWeek.Items.Add("Week 5");
			this.cbxWeek.Items.Add("Week 6");
			this.cbxWeek.Items.Add("Week 7");
			this.cbxWeek.Location = new System.Drawing.Point(112, 38);
			this.cbxWeek.Name = "cbxWeek";
			this.cbxWeek.Size = new System.Drawing.Size(91, 22);
			this.cbxWeek.TabIndex = 3;
			this.cbxWeek.SelectedIndexChanged += new System.EventHandler(this.cbxWeek_SelectedIndexChanged);
			// 
			// cbxDay
			// 
			this.cbxDay.Enabled = false;
			this.cbxDay.Location = new System.Drawing.Point(112, 78);
			this.cbxDay.Name = "cbxDay";
			this.cbxDay.Size = new System.Drawing.Size(91, 22);
			this.cbxDay.TabIndex = 5;
			// 
			// lblDay
			// 
			this.lblDay.Location = new System.Drawing.Point(38, 81);
			this.lblDay.Name = "lblDay";
			this.lblDay.Size = new System.Drawing.Size(68, 19);
			this.lblDay.Text = "Select Day";
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(63, 115);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(103, 24);
			this.btnReset.TabIndex = 7;
			this.btnReset.Text = "Confirm Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// ucReset
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.cbxDay);
			this.Controls.Add(this.lblDay);
			this.Controls.Add(this.cbxWeek);
			this.Controls.Add(this.lblWeek);
			this.Controls.Add(this.label1);
			this.Name = "ucReset";
			this.Size = new System.Drawing.Size(228, 152);
			this.ResumeLayout(false);
		}
		#region Public Methods

		public ucReset()
		{
			this.InitializeComponent();

			// Selecting week 1 fires cbxWeek_SelectedIndexChanged, which fills and enables the day
			// list. Without it the day box stays empty and disabled.
			this.cbxWeek.SelectedIndex = 0;
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			// Combo indexes start at zero, so adding one gives the week number: "Week 3" sits at
			// index 2 and yields 3.
			int _Week = this.cbxWeek.SelectedIndex + 1;
			// With no day picked, SelectedIndex is -1 and _Day becomes 0.
			int _Day = this.cbxDay.SelectedIndex + 1;
			string _Message = "Are you sure you wish to reset to Week " + _Week + " and day " + _Day + "?";
			// Button1 is Yes, so Yes is the default answer. Any other result leaves the log
			// unchanged.
			DialogResult _Result = MessageBox.Show(_Message, "Log Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

			if (_Result == DialogResult.Yes)
			{
				// A later week, or the same week with a later day, resets forward. Every other
				// choice, including the current week and day, resets back.
				if (this.cbxWeek.SelectedIndex + 1 > Program.AppCore.CurrentLogEntry.WEEK)
				{
					// With the log at week 2 day 3, choosing Week 3 Day 1 gives 3 > 2 and takes
					// this branch, whatever day is picked.
					if (Program.AppCore.ResetLogForward(this.cbxWeek.SelectedIndex + 1, this.cbxDay.SelectedIndex + 1))
					{
						MessageBox.Show("Reset Completed");
						// The panel closes only when the reset succeeds.
						this.Dispose();
					}
				}
				else if (this.cbxWeek.SelectedIndex + 1 == Program.AppCore.CurrentLogEntry.WEEK && this.cbxDay.SelectedIndex + 1 > Program.AppCore.CurrentLogEntry.WEEKDAY)
				{
					if (Program.AppCore.ResetLogForward(this.cbxWeek.SelectedIndex + 1, this.cbxDay.SelectedIndex + 1))
					{
						MessageBox.Show("Reset Completed");
						this.Dispose();
					}
				}
				else
				{
					// With the log at week 3 day 2, choosing Week 3 Day 2 or any earlier point
					// lands here.
					if (Program.AppCore.ResetLogBack(this.cbxWeek.SelectedIndex + 1, this.cbxDay.SelectedIndex + 1))
					{
						MessageBox.Show("Reset Completed");
						this.Dispose();
					}
				}
			}
		}
		#endregion

		private void cbxWeek_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.cbxWeek.SelectedIndex > -1)
			{
				// Clearing drops any earlier day choice, so the day has to be picked again after
				// each week change.
				this.cbxDay.Items.Clear();
				// Indexes 0 to 5 are weeks 1 to 6, with three days each. Week 7 has a single day.
				if (this.cbxWeek.SelectedIndex < 6)
				{
					this.cbxDay.Items.Add("Day 1");
					this.cbxDay.Items.Add("Day 2");
					this.cbxDay.Items.Add("Day 3");
				}
				else
				{
					this.cbxDay.Items.Add("Day 1");
				}
				this.cbxDay.Enabled = true;
			}
		}

	}
}
