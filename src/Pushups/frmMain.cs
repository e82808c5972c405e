/*
 * Runs the app's single window: it loads the plan, then either shows a first-run welcome or loads
 * the saved log, and closes itself once shown if either load fails. Each menu button empties
 * pnlRight, puts one fresh view in it, and starts tmrAnimate to slide that view in. Events raised
 * by the test and programme views save results through Core and slide the menu back. Every slide
 * works by setting isAnimatingRight first and then calling BeginAnimation. Each tick moves pnlMain
 * by animSpeed until a clamp stops the timer and sets CurrentPanel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using pushups.UserControls;

namespace Pushups
{
    /// <summary>
    /// Holds two panels side by side in pnlMain, which is twice the form's width. Sliding
    /// pnlMain.Left between 0 and -ClientSize.Width shows either the menu (left) or the workout
    /// view (right).
    /// </summary>
    public class frmMain : Form
    {
        private System.ComponentModel.IContainer components = null;
        private MainMenu mnuMain;
        private MenuItem mnuBack;
        private MenuItem mnuExit;
        private Panel pnlMain;
        private Panel pnlLeft;
        private Panel pnlRight;
        private gtControls.gtButton btnToday;
        private gtControls.gtTransLabel lblToday;
        private gtControls.gtTransLabel lblProgress;
        private gtControls.gtButton btnProgress;
        private gtControls.gtPanel pnlWelcome;
        private gtControls.gtButton btnContinue;
        private gtControls.gtButton btnCancel;
        private gtControls.gtFlickText pnlMessage;
        /// <summary>
        /// Drives the slide. InitializeComponent does not set its Interval, so the default is used.
        /// It only runs between BeginAnimation and a clamp in tmrAnimate_Tick.
        /// </summary>
        private System.Windows.Forms.Timer tmrAnimate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 480 and 240 widths here are layout-time values. The constructor replaces them with
        /// sizes taken from the form at run time. Layout stays suspended until every child is
        /// added, and ResumeLayout(false) then resumes it without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuMain = new MainMenu();
            this.mnuBack = new MenuItem();
            this.mnuExit = new MenuItem();
            this.pnlMain = new Panel();
            this.pnlLeft = new Panel();
            this.pnlWelcome = new gtControls.gtPanel();
            this.pnlMessage = new gtControls.gtFlickText();
            this.btnCancel = new gtControls.gtButton();
            this.btnContinue = new gtControls.gtButton();
            this.btnProgress = new gtControls.gtButton();
            this.lblProgress = new gtControls.gtTransLabel();
            this.lblToday = new gtControls.gtTransLabel();
            this.btnToday = new gtControls.gtButton();
            this.pnlRight = new Panel();
            this.tmrAnimate = new System.Windows.Forms.Timer();
            this.pnlMain.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.pnlWelcome.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.Add(this.mnuBack);
            this.mnuMain.MenuItems.Add(this.mnuExit);
            // 
            // mnuBack
            // 
            this.mnuBack.Text = "Back";
            this.mnuBack.Click += new EventHandler(this.mnuBack_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = Color.White;
            this.pnlMain.Controls.Add(this.pnlLeft);
            this.pnlMain.Controls.Add(this.pnlRight);
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(480, 268);
            // 
            // pnlLeft
            // 
            this.pnlLeft.BackColor = Color.FromArgb(142, 182, 210);
            this.pnlLeft.Controls.Add(this.pnlWelcome);
            this.pnlLeft.Controls.Add(this.btnProgress);
            this.pnlLeft.Controls.Add(this.lblProgress);
            this.pnlLeft.Controls.Add(this.lblToday);
            this.pnlLeft.Controls.Add(this.btnToday);
            this.pnlLeft.Location = new Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new Size(240, 268);
            // 
            // pnlWelcome
            // 
            this.pnlWelcome.ArcSize = 16;
            this.pnlWelcome.BackColor = Color.FromArgb(142, 182, 210);
            this.pnlWelcome.BlendColor1 = Color.FromArgb(72, 132, 194);
            this.pnlWelcome.BlendColor2 = Color.FromArgb(142, 182, 210);
            this.pnlWelcome.Controls.Add(this.pnlMessage);
            this.pnlWelcome.Controls.Add(this.btnCancel);
            this.pnlWelcome.Controls.Add(this.btnContinue);
            this.pnlWelcome.Location = new Point(3, 141);
            this.pnlWelcome.Name = "pnlWelcome";
            this.pnlWelcome.Size = new Size(234, 124);
            this.pnlWelcome.Visible = false;
            // 
            // pnlMessage
            // 
            this.pnlMessage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pnlMessage.BackColor = Color.FromArgb(72, 132, 194);
            this.pnlMessage.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.pnlMessage.ForeColor = Color.White;
            this.pnlMessage.Location = new Point(9, 13);
            this.pnlMessage.Name = "pnlMessage";
            this.pnlMessage.Size = new Size(217, 69);
            this.pnlMessage.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.ArcSize = 16;
            this.btnCancel.BackColor = Color.FromArgb(142, 182, 210);
            this.btnCancel.ButtonSize = 55;
            this.btnCancel.EndColor = Color.FromArgb(0, 128, 255);
            this.btnCancel.FillDirection = 1;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.IsRoundRectangle = true;
            this.btnCancel.Location = new Point(138, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(88, 31);
            this.btnCancel.StartColor = Color.FromArgb(72, 132, 194);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnContinue.ArcSize = 16;
            this.btnContinue.BackColor = Color.FromArgb(142, 182, 210);
            this.btnContinue.ButtonSize = 55;
            this.btnContinue.EndColor = Color.FromArgb(0, 128, 255);
            this.btnContinue.FillDirection = 1;
            this.btnContinue.ForeColor = Color.White;
            this.btnContinue.IsRoundRectangle = true;
            this.btnContinue.Location = new Point(9, 88);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(88, 31);
            this.btnContinue.StartColor = Color.FromArgb(72, 132, 194);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "Continue";
            this.btnContinue.Click += new EventHandler(this.btnContinue_Click);
            // 
            // btnProgress
            // 
            this.btnProgress.ArcSize = 16;
            this.btnProgress.BackColor = Color.FromArgb(124, 168, 193);
            this.btnProgress.ButtonSize = 55;
            this.btnProgress.EndColor = Color.FromArgb(0, 128, 255);
            this.btnProgress.FillDirection = 1;
            this.btnProgress.ForeColor = Color.FromArgb(26, 87, 116);
            this.btnProgress.IsRoundRectangle = true;
            this.btnProgress.Location = new Point(17, 80);
            this.btnProgress.Name = "btnProgress";
            this.btnProgress.Size = new Size(55, 55);
            this.btnProgress.StartColor = Color.FromArgb(72, 132, 194);
            this.btnProgress.TabIndex = 2;
            this.btnProgress.Click += new EventHandler(this.btnProgress_Click);
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = Color.FromArgb(142, 182, 210);
            this.lblProgress.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblProgress.ForeColor = Color.White;
            this.lblProgress.Location = new Point(78, 97);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(140, 20);
            this.lblProgress.TabIndex = 3;
            this.lblProgress.Text = "Progress";
            this.lblProgress.TextAlignment = StringAlignment.Near;
            this.lblProgress.TextPosition = StringAlignment.Near;
            // 
            // lblToday
            // 
            this.lblToday.BackColor = Color.FromArgb(142, 182, 210);
            this.lblToday.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblToday.ForeColor = Color.White;
            this.lblToday.Location = new Point(78, 36);
            this.lblToday.Name = "lblToday";
            this.lblToday.Size = new Size(140, 20);
            this.lblToday.TabIndex = 1;
            this.lblToday.Text = "Todays Programme";
            this.lblToday.TextAlignment = StringAlignment.Near;
            this.lblToday.TextPosition = StringAlignment.Near;
            // 
            // btnToday
            // 
            this.btnToday.ArcSize = 16;
            this.btnToday.BackColor = Color.FromArgb(124, 168, 193);
            this.btnToday.ButtonSize = 55;
            this.btnToday.EndColor = Color.FromArgb(0, 128, 255);
            this.btnToday.FillDirection = 1;
            this.btnToday.ForeColor = Color.FromArgb(26, 87, 116);
            this.btnToday.IsRoundRectangle = true;
            this.btnToday.Location = new Point(17, 19);
            this.btnToday.Name = "btnToday";
            this.btnToday.Size = new Size(55, 55);
            this.btnToday.StartColor = Color.FromArgb(72, 132, 194);
            this.btnToday.TabIndex = 0;
            this.btnToday.Click += new EventHandler(this.btnToday_Click);
            // 
            // pnlRight
            // 
            this.pnlRight.BackColor = Color.FromArgb(49, 106, 255);
            this.pnlRight.Location = new Point(240, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new Size(240, 268);
            // 
            // tmrAnimate
            // 
            this.tmrAnimate.Tick += new EventHandler(this.tmrAnimate_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.pnlMain);
            this.Menu = this.mnuMain;
            this.Name = "frmMain";
            this.Text = "100 Push-ups BETA";
            this.pnlMain.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlWelcome.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 1 means the left panel is showing and 2 the right. It changes only when a slide
        /// finishes, so it keeps its old value while a slide is running.
        /// </summary>
        int CurrentPanel = 1;

        /// <summary>
        /// InitializeComponent must run first, because every later step uses the controls it
        /// creates. When LoadPlan fails, no sizes, images or animSpeed are set and the form only
        /// closes.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            if (Core.LoadPlan())
            {
                // Uses the full form height rather than ClientSize.Height, so pnlMain can reach
                // past the client area at the bottom.
                pnlMain.Height = this.Height;
                // Twice the width so both panels fit and one of them is always off-screen.
                pnlMain.Width = this.Width * 2;
                // The chained assignment gives both panels the same client size, so each one fills
                // the window exactly when it is in view.
                pnlLeft.Size = pnlRight.Size = this.ClientSize;
                // The right panel starts just past the visible edge.
                pnlRight.Left = this.ClientSize.Width;
                btnToday.ButtonImage = Pushups.Properties.Resources.Today;
                btnProgress.ButtonImage = Pushups.Properties.Resources.Prog;
                // Pixels moved per tick. For a width of 240 this is 60. Because the end test is
                // strict, Left goes 0, -60, -120, -180, -240, and a fifth tick overshoots to -300
                // and is clamped back to -240.
                animSpeed = (int)Math.Ceiling(this.ClientSize.Width / (double)4);
                // On first run the log folder is created and the welcome text is shown over the
                // menu. The log is loaded only when this is not the first run.
                if(Core.CheckFirstRun())
                {
                    (new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\PushupLog\\")).Create();
                    // Insets the welcome panel by 10 pixels on every side. With a 240 by 268
                    // client area this gives 220 by 248, replacing the layout-time position of
                    // 3,141.
                    pnlWelcome.Left = 10;
                    pnlWelcome.Top = 10;
                    pnlWelcome.Height = this.ClientSize.Height - 20;
                    pnlWelcome.Width = this.ClientSize.Width - 20;
                    pnlMessage.Text = "Welcome to 100 Push-ups for windows mobile. The aim of this program it to get you to do 100 push-ups in just 6 weeks. To get you started we need to find out what programme level to put you on. For this we need to see how many push-ups you can perform by doing a test. Each week you will be asked to perform this test so that we can ensure you are on the right level and to track your progress. Don't worry if the program repeats a week. This is done purposely for your benefit as we don't want you to fail :) So now its time to see what you can do. On the next screen you will be asked to perform the maximum number of push-ups you can do. Perform as many 'good form' push-ups as you can. Please don't cheat as you will only be cheating yourself.";
                    pnlWelcome.Visible = true;
                    // Called after the text is set and the panel is made visible.
                    pnlMessage.Start();
                }
                else
                {
                    if(!Core.LoadLog())
                    {
                        MessageBox.Show("Error loading log. Program will now exit");
                        // The message loop has not started yet: closing the form once it shows
                        // ends Application.Run.
                        this.Shown += delegate { this.Close(); };
                    }
                }
            }
            else
            {
                // Uses the same close-on-Shown pattern as the log failure, since closing inside
                // the constructor would come before the form has been shown.
                MessageBox.Show("Error loading the plan.\nApplication will now Exit");
                this.Shown += delegate { this.Close(); };
            }
        }

        /// <summary>
        /// Ends the application directly, with no slide back and no save.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Only hides the prompt. Nothing is loaded into pnlRight and no slide starts, so the menu
        /// stays in view.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            pnlWelcome.Hide();
        }

        /// <summary>
        /// Handles Continue for both uses of the welcome panel: the first-run introduction and the
        /// final-attempt prompt set by btnToday_Click. Program.AtFinalTest decides which view is
        /// built.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            pnlWelcome.Hide();
            // Only one view is kept in the right panel at a time.
            while (pnlRight.Controls.Count > 0) pnlRight.Controls[0].Dispose();
            
            // At the final attempt, Continue opens the programme screen instead of the test.
            if (Program.AtFinalTest)
            {
                // Loads today's plan before the programme view is created, in the same order as
                // btnToday_Click.
                Core.GetTodaysPlan();
                ucProgramme testScreen = new ucProgramme();
                testScreen.ParentWidth = this.ClientSize.Width;
                testScreen.ProgramFinished += new ucProgramme.ProgramFinishedHandler(programme_ProgramFinished);
                pnlRight.Controls.Add(testScreen);
                // The size is set after the view is added, so it matches the panel that now holds
                // it.
                testScreen.Size = pnlRight.Size;
            }
            else
            {
                ucTestTime testScreen = new ucTestTime();
                testScreen.TestResult += new ucTestTime.TestResultHandler(testScreen_TestResult);
                pnlRight.Controls.Add(testScreen);
                testScreen.Size = pnlRight.Size;
            }
            // The direction must be set before the timer is enabled, because the first tick reads
            // it.
            isAnimatingRight = true;
            BeginAnimation();
        }

        /// <summary>
        /// When HasResult is false, nothing is saved and the view only slides back. A test entry is
        /// added only if SetProgram succeeds. It is added after that call, so it records the level
        /// and weeks SetProgram sets.
        /// </summary>
        void testScreen_TestResult(bool HasResult, int Result)
        {
            if (HasResult)
            {
                // Passes the first-run flag so SetProgram knows whether this test sets the
                // starting level.
                if (Core.SetProgram(Result, Core.CheckFirstRun()))
                {
                    Program.Tests.Add(new TestEntry(DateTime.Now, Result, Program.CurrentLevel, Program.ProgramWeek, Program.CurrentWeek, Program.FinalWeek));
                    // When the save fails, the new test entry stays in Program.Tests in memory but
                    // is not written to disk.
                    if (!Core.SaveLog())
                    {
                        MessageBox.Show("Error saving log.");
                    }
                    
                }
                else
                {
                    MessageBox.Show("Error setting the programme.");
                }
            }
            // Slides back whether saving succeeded or failed.
            isAnimatingRight = false;
            BeginAnimation();
        }

        /// <summary>
        /// Only enables the timer; the direction comes from isAnimatingRight on each tick. When
        /// called during a slide, it lets that slide go on from where pnlMain currently is, in
        /// whatever direction is set now.
        /// </summary>
        private void BeginAnimation()
        {
            tmrAnimate.Enabled = true;
        }

        /// <summary>
        /// Read on every tick, so changing it during a slide reverses the slide from its current
        /// position.
        /// </summary>
        bool isAnimatingRight = false;
        int animSpeed;

        /// <summary>
        /// A slide back from -240 with animSpeed 60 goes to -180, -120, -60 and 0. Because the test
        /// is strictly greater than zero, a fifth tick reaches 60 and is clamped back to 0. So each
        /// direction takes five ticks.
        /// </summary>
        private void tmrAnimate_Tick(object sender, EventArgs e)
        {
            if (isAnimatingRight)
            {
                pnlMain.Left -= animSpeed;
                // Clamps the overshoot so the right panel lines up exactly with the form.
                if (pnlMain.Left < -this.ClientSize.Width)
                {
                    pnlMain.Left = -this.ClientSize.Width;
                    tmrAnimate.Enabled = false;
                    CurrentPanel = 2;
                }
            }
            else
            {
                pnlMain.Left += animSpeed;
                if (pnlMain.Left > 0)
                {
                    pnlMain.Left = 0;
                    tmrAnimate.Enabled = false;
                    CurrentPanel = 1;
                }
            }
            // Asks the form to repaint after pnlMain has moved.
            Invalidate();
        }

        private void mnuBack_Click(object sender, EventArgs e)
        {
            // Ignored until a slide to the right panel has finished.
            if (CurrentPanel == 2)
            {
                isAnimatingRight = false;
                BeginAnimation();
            }
        }

        /// <summary>
        /// Opens whatever today calls for: the final-attempt prompt, a test, or the day's
        /// programme. Each path except the prompt replaces the contents of pnlRight and slides
        /// right.
        /// </summary>
        private void btnToday_Click(object sender, EventArgs e)
        {
            // Reuses the welcome panel with the final-attempt text; its Continue button then
            // starts the attempt.
            if (Program.AtFinalTest)
            {
                pnlMessage.Text = "This is it! It's time to try for 100 push-ups. Take your time and make sure you keep good form.\nGood Luck!";
                pnlWelcome.Visible = true;
                return;
            }

            // When a test is due, the test view is shown instead of today's programme.
            if (Core.TestRequired())
            {
                while (pnlRight.Controls.Count > 0) pnlRight.Controls[0].Dispose();
                ucTestTime testScreen = new ucTestTime();
                testScreen.TestResult += new ucTestTime.TestResultHandler(testScreen_TestResult);
                pnlRight.Controls.Add(testScreen);
                testScreen.Size = pnlRight.Size;
            }
            else
            {
                Core.GetTodaysPlan();
                while (pnlRight.Controls.Count > 0) pnlRight.Controls[0].Dispose();
                ucProgramme progPanel = new ucProgramme();
                progPanel.ParentWidth = this.ClientSize.Width;
                progPanel.ProgramFinished += new ucProgramme.ProgramFinishedHandler(programme_ProgramFinished);
                pnlRight.Controls.Add(progPanel);
                progPanel.Size = pnlRight.Size;   
            }

            isAnimatingRight = true;
            BeginAnimation();

        }

        /// <summary>
        /// At the final attempt, "Yes" records the day as completed. Repeating the week removes the
        /// last three log entries, which needs at least three entries. Declining both returns
        /// early, with nothing saved.
        /// </summary>
        void programme_ProgramFinished()
        {
            if (Program.AtFinalTest)
            {
                // Maps the button captions to their results. Both questions below use the same
                // mapping.
                Dictionary<string, DialogResult> btns = new Dictionary<string, DialogResult>();
	            btns.Add("Yes", DialogResult.Yes);
				btns.Add("No", DialogResult.No);
            	// The second question is asked only when the first is not answered Yes, because it
            	// sits in the else-if.
            	if (MessageBoxForm.Show(this, "Did you complete 100 Push-ups?", null, btns) == DialogResult.Yes)
                {
                    MessageBoxForm.Show(this, "Congratulations! You have completed the programme.");
                    Program.TodaysLog.COMPDATE = DateTime.Now;
                    // Called before the entry is added to the log and saved.
                    Program.TodaysLog.ArraysToString();
                    Program.Log.Add(Program.TodaysLog);
                }
                else if (MessageBoxForm.Show(this, "Don't worry if you didn't make it :)\nMaybe you would like to repeat the last week?", null, btns) == DialogResult.Yes)
                {
                    Program.Log.RemoveAt(Program.Log.Count - 1);
                    Program.Log.RemoveAt(Program.Log.Count - 1);
                    Program.Log.RemoveAt(Program.Log.Count - 1);
                }
                else 
                {
                // Early exit: no save and no completion message.
                MessageBoxForm.Show(this, "Ok well have a rest for 2 days and maybe try again. Don't give up!");
                    isAnimatingRight = false;
                    BeginAnimation();
                    return;
                }
            }
            else
            {
                // On a normal day, finishing the programme always counts as completed, and the
                // entry is built the same way as a completed final attempt.
                Program.TodaysLog.COMPDATE = DateTime.Now;
                Program.TodaysLog.ArraysToString();
                Program.Log.Add(Program.TodaysLog);
            }
            // The rule LoadLog applies, so the running program goes on as it would after a restart.
            Program.AtFinalTest = Core.WeekSixDone();
            
            // Reached both after a completed final attempt and after choosing to repeat the week,
            // so the "well done" message shows in both cases.
            if (Core.SaveLog())
            {
                MessageBoxForm.Show(this, "Well done for completing todays program. Make sure you rest before your next workout.");
            }
            else
            {
// Even when saving fails, the view still slides back, and the in-memory log keeps the change.
MessageBoxForm.Show(this, "There was an error saving your progress.");
            }

            isAnimatingRight = false;
            BeginAnimation();
        }

        /// <summary>
        /// The progress view raises no event that this form handles, so only the Back menu item
        /// returns to the menu from it.
        /// </summary>
        private void btnProgress_Click(object sender, EventArgs e)
        {
            while (pnlRight.Controls.Count > 0) pnlRight.Controls[0].Dispose();

            ucNewProgress progPanel = new ucNewProgress();
            pnlRight.Controls.Add(progPanel);
            progPanel.Size = pnlRight.Size;

            // As with the other views, the new control is in place before the slide starts.
            isAnimatingRight = true;
            BeginAnimation();
        }
    }
}
