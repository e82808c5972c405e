/*
 * Collects the user's test push-up count and schedules the next sessions in the device calendar.
 * The OK handler parses the typed value, raises TestResult with true and the number, then adds
 * appointments through Pocket Outlook and disposes the panel. The text box's focus events switch
 * the soft keyboard on and off. The form button starts disabled and has no click handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Pushups;

namespace pushups.UserControls
{
	public class ucTestTime : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox tbxTestValue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Button btnForm;
		private Microsoft.WindowsCE.Forms.InputPanel keyboard;


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucTestTime));
			this.tbxTestValue = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnForm = new System.Windows.Forms.Button();
			this.keyboard = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			//
			// tbxTestValue
			//
			this.tbxTestValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.tbxTestValue.Location = new System.Drawing.Point(85, 18);
			this.tbxTestValue.Name = "tbxTestValue";
			this.tbxTestValue.Size = new System.Drawing.Size(60, 21);
			this.tbxTestValue.TabIndex = 11;
			this.tbxTestValue.GotFocus += new System.EventHandler(this.tbxTestValue_GotFocus);
			this.tbxTestValue.LostFocus += new System.EventHandler(this.tbxTestValue_LostFocus);
			//
			// label1
			//
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.label1.Location = new System.Drawing.Point(58, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(115, 20);
			this.label1.Text = "Enter Test Value";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// btnOK
			//
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnOK.Location = new System.Drawing.Point(62, 45);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(106, 26);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// lblInfo
			//
			this.lblInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblInfo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblInfo.Location = new System.Drawing.Point(13, 105);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(201, 97);
			this.lblInfo.Text = resources.GetString("lblInfo.Text");
			//
			// btnForm
			//
			this.btnForm.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnForm.Enabled = false;
			this.btnForm.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.btnForm.Location = new System.Drawing.Point(62, 82);
			this.btnForm.Name = "btnForm";
			this.btnForm.Size = new System.Drawing.Size(106, 20);
			this.btnForm.TabIndex = 9;
			this.btnForm.Text = "See Good Form";
			//
			// ucTestTime
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.tbxTestValue);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnForm);
			this.Name = "ucTestTime";
			this.Size = new System.Drawing.Size(230, 204);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Subscribers get whether a value was given and the value itself. In this file the event
		/// is raised only with HasResult true.
		/// </summary>
		public delegate void TestResultHandler(bool HasResult, int Result);
		public event TestResultHandler TestResult;

		public ucTestTime()
		{
			this.InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.tbxTestValue.Text != null)
			{
				// Only format and overflow errors are caught. Anything else thrown by a TestResult
				// handler or by the calendar calls skips Dispose, leaves the panel open and passes
				// up to the caller.
				try
				{
					// Empty or non-numeric text throws here. The catch below shows the message and
					// keeps the panel open.
					int _TestValue = Convert.ToInt32(this.tbxTestValue.Text);
					// The owner sets the programme and saves the log.
					if (TestResult != null)
					{
						TestResult(true, _TestValue);
					}

					// Three sessions while programme weeks remain, otherwise one final test.
					if (Program.ProgramWeek <= 6)
					{
						this.AddToCalender(3);
					}
					else
					{
						this.AddToCalender(1);
					}
					this.Dispose(true);
				}
				catch (Exception ex) when (ex is FormatException || ex is OverflowException)
				{
					MessageBox.Show("Only enter numeric characters for test result.");
					this.tbxTestValue.Focus();
				}

			}
		}

		private void tbxTestValue_GotFocus(object sender, EventArgs e)
		{
			// The soft keyboard shows only while the test box has focus.
			keyboard.Enabled = true;
		}

		private void tbxTestValue_LostFocus(object sender, EventArgs e)
		{
			keyboard.Enabled = false;
		}

		/// <summary>
		/// Appointments go into the Pocket Outlook appointment store. Each one is saved with Update
		/// and then disposed, and the session is disposed after the loop.
		/// </summary>
		private void AddToCalender(int DaysToAdd)
		{
			OutlookSession _Session = new OutlookSession();

			// Sessions start tomorrow at the current time of day, one hour each, two days apart.
			// With three sessions from Monday 18:00, they fall on Tuesday, Thursday and Saturday
			// at 18:00.
			DateTime _AppDate = DateTime.Now.AddDays(1);

			for (int _X = 1; _X <= DaysToAdd; _X++)
			{
				Appointment _Appo = _Session.Appointments.Items.AddNew();
				_Appo.Start = _AppDate;
				_Appo.End = _AppDate.AddHours(1);
				// A count of one marks the single entry as the final test. Otherwise the subject
				// uses Program.CurrentWeek and the loop counter, so week 4 gives Week 4 Day 1, Day
				// 2 and Day 3.
				if (DaysToAdd == 1)
				{
					_Appo.Subject = "100 Push-ups - Final Test";
				}
				else
				{
					_Appo.Subject = "100 Push-ups - Week " + Program.CurrentWeek + " Day " + _X;
				}
				_AppDate = _AppDate.AddDays(2);
				_Appo.Update();
				_Appo.Dispose();
			}

			_Session.Dispose();
		}
	}
}
