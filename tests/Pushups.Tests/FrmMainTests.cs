/*
 * Runs the app from its main form, invoking private handlers by name through the App helper and
 * replying to message boxes in order through App.Answering, which returns the texts shown. Each
 * test may seed a saved history with App.SaveHistory before App.Start. It then checks the static
 * Program state, the log file, calendar appointments or the screen shown in pnlRight. Together the
 * tests cover first run, the fitness test, a day's sets and rests, the final 100 attempt, the
 * progress screen and the sliding navigation.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using pushups;
using pushups.UserControls;
using Xunit;

namespace Pushups.Tests
{
    /// <summary>
    /// What the program does, each started from the main window as a user starts it.
    /// </summary>
    public class FrmMainTests : IDisposable
    {
        /// <summary>
        /// Set by each test that starts the app; it stays null if none does, which Dispose allows
        /// for.
        /// </summary>
        private frmMain form;

        public FrmMainTests()
        {
            // xUnit builds a new instance for every test, so this reset runs before each one and
            // keeps Program's static state from carrying over.
            App.Reset();
        }

        public void Dispose()
        {
            if (form != null)
                form.Dispose();
        }

        private Control Screen()
        {
            // The screen shown is the first control in pnlRight. Callers cast it to the type they
            // expect, and the cast throws if another screen is up.
            return App.Field<Panel>(form, "pnlRight").Controls[0];
        }

        private void EnterTest(string text)
        {
            // Only valid while the fitness test screen is showing; it types the value and presses
            // OK as a user would.
            ucTestTime test = (ucTestTime)Screen();
            App.Field<TextBox>(test, "tbxTestValue").Text = text;
            App.Click(test, "btnOK_Click");
        }

        [Fact]
        public void FirstRunWelcomesAndMakesTheLogFolder()
        {
            form = App.Start();

            gtControls.gtPanel welcome = App.Field<gtControls.gtPanel>(form, "pnlWelcome");
            Assert.True(welcome.Visible);
            // The welcome panel must also fit inside the client area, not just be visible.
            Assert.True(welcome.Bottom <= form.ClientSize.Height);
            Assert.StartsWith("Welcome to 100 Push-ups", App.Field<gtControls.gtFlickText>(form, "pnlMessage").Text);
            Assert.True(Directory.Exists(App.LogDir));
            Assert.Equal("100 Push-ups BETA", form.Text);
        }

        [Fact]
        public void StartEndsWhenThePlanOrTheLogFailsToLoad()
        {
            // Pointing AppDir at an empty temp folder leaves no plan to load. The error box is
            // answered OK and the form ends up disposed.
            Program.AppDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pushups-no-plan")).FullName;
            App.Answering(() => form = App.Start(), "OK");
            Assert.True(form.IsDisposed);

            // Reset clears the first case's state before a second failure case, a log holding one
            // empty TESTENTRY, which also leaves the form disposed.
            App.Reset();
            Directory.CreateDirectory(App.LogDir);
            File.WriteAllText(Program.LogPath, "<LOG><TESTENTRY /></LOG>");
            App.Answering(() => form = App.Start(), "OK");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void StartLoadsTheLogOnFile()
        {
            // A history of two tests and four sessions is loaded at start, setting the week to 2
            // and keeping the welcome panel hidden.
            App.SaveHistory(2, 4);

            form = App.Start();

            Assert.False(App.Field<gtControls.gtPanel>(form, "pnlWelcome").Visible);
            Assert.Equal(2, Program.Tests.Count);
            Assert.Equal(4, Program.Log.Count);
            Assert.Equal(2, Program.ProgramWeek);
        }

        [Fact]
        public void FitnessTestSetsTheProgrammeSavesAndBooksTheWeek()
        {
            form = App.Start();
            // Continue on the welcome panel opens the fitness test. 12 reps put the user on
            // programme 3, week 1, write the log file and book that week's three days in the
            // calendar.
            App.Click(form, "btnContinue_Click");

            EnterTest("12");

            TestEntry test = Assert.Single(Program.Tests);
            Assert.Equal(12, test.Reps);
            Assert.Equal(3, test.ProgramNo);
            Assert.Equal(1, test.ProgWeek);
            Assert.True(File.Exists(Program.LogPath));
            AppointmentCollection calendar = new OutlookSession().Appointments.Items;
            Assert.Equal(new[] { "100 Push-ups - Week 1 Day 1", "100 Push-ups - Week 1 Day 2", "100 Push-ups - Week 1 Day 3" },
                Enumerable.Range(0, calendar.Count).Select(i => calendar[i].Subject));

            // A week of sessions later, Today asks for the next test.
            for (int day = 1; day <= 3; day++)
                Program.Log.Add(App.Session(day));
            // With three sessions logged, Today opens the test screen instead of a programme. 14
            // reps move to week 2 on the same programme, and the last day booked is Day 3.
            App.Click(form, "btnToday_Click");
            EnterTest("14");

            Assert.Equal(2, Program.Tests.Count);
            Assert.Equal(2, Program.Tests[1].ProgWeek);
            Assert.Equal(2, Program.Tests[1].CurrentWeek);
            Assert.Equal(3, Program.Tests[1].ProgramNo);
            Assert.Equal("100 Push-ups - Week 2 Day 3", calendar[calendar.Count - 1].Subject);
        }

        [Fact]
        public void FitnessTestRefusesAnEmptyBox()
        {
            form = App.Start();
            App.Click(form, "btnContinue_Click");
            ucTestTime test = (ucTestTime)Screen();

            // An empty box brings up a message answered OK. Nothing is recorded, no log file is
            // written and the test screen stays open.
            App.Answering(() => EnterTest(""), "OK");

            Assert.Empty(Program.Tests);
            Assert.False(File.Exists(Program.LogPath));
            Assert.False(test.IsDisposed);
        }

        [Fact]
        public void TodaysProgrammeRunsTheSetsAndRestsThenLogsTheDay()
        {
            // One test and no sessions, so Today opens the first day's programme.
            App.SaveHistory(1, 0);
            form = App.Start();

            App.Click(form, "btnToday_Click");
            ucProgramme programme = (ucProgramme)Screen();
            Timer rest = App.Field<Timer>(programme, "tmrRest");

            // The first rest runs out; the others end early when the next set is started.
            App.Click(programme, "btnDone_Click");
            for (int second = 0; second < 60; second++)
                App.Click(programme, "tmrRest_Tick");
            Assert.False(rest.Enabled);
            // Each pass finishes a set with Done, lets one tick of rest pass, then Done again cuts
            // the rest short, so sets two to four record a rest of 1.
            for (int set = 1; set < 4; set++)
            {
                App.Click(programme, "btnDone_Click");
                App.Click(programme, "tmrRest_Tick");
                App.Click(programme, "btnDone_Click");
            }
            // Nothing is logged until the last set is done.
            Assert.Empty(Program.Log);
            // Finishing the fifth set shows the Well done message and logs the day; its rest is 0
            // because no rest follows it.
            var messages = App.Answering(() => App.Click(programme, "btnDone_Click"), "OK");

            Assert.StartsWith("Well done", messages[0]);
            LogEntry day = Assert.Single(Program.Log);
            Assert.Equal(new[] { 6, 6, 4, 4, 5 }, day.REPS);
            Assert.All(day.REPSCOMP, Assert.True);
            Assert.Equal(new[] { 60, 1, 1, 1, 0 }, day.RESTTAKEN);
            // Clearing memory and reloading from file shows the rests were saved as a
            // comma-separated string.
            App.ClearMemory();
            Assert.True(Core.LoadLog());
            Assert.Equal("60,1,1,1,0", Assert.Single(Program.Log).RESTTAKEN_S);
        }

        [Fact]
        public void TodaysProgrammeShowsEveryNumberWholeOnANineSetDay()
        {
            App.SaveHistory(6, 17);
            form = App.Start();

            App.Click(form, "btnToday_Click");
            ucProgramme programme = (ucProgramme)Screen();
            Label[] sets = App.Field<Label[]>(programme, "lblSets");
            // The nine sets of the day that follows 17 sessions.
            Assert.Equal(new[] { 22, 22, 30, 30, 25, 25, 18, 18, 55 }, Program.TodaysLog.REPS);
            for (int current = 0; current < 2; current++)
            {
                // Each pass checks that the first highlighted label is the current set and that
                // every label's text fits its width. Two Done clicks then finish the set and end
                // its rest.
                Assert.Equal(current, Array.FindIndex(sets, s => s.BackColor != programme.BackColor));
                Assert.All(sets, s => Assert.True(s.PreferredWidth <= s.Width, s.Text + ": " + s.PreferredWidth + " > " + s.Width));
                App.Click(programme, "btnDone_Click");
                App.Click(programme, "btnDone_Click");
            }
        }

        private ucProgramme StartFinalAttempt()
        {
            // Eighteen sessions bring the final test. Today shows the This is it! message on the
            // welcome panel, and Continue opens a single set of 100.
            App.SaveHistory(6, 18);
            form = App.Start();
            Assert.True(Program.AtFinalTest);

            App.Click(form, "btnToday_Click");
            Assert.StartsWith("This is it!", App.Field<gtControls.gtFlickText>(form, "pnlMessage").Text);
            Assert.True(App.Field<gtControls.gtPanel>(form, "pnlWelcome").Visible);
            App.Click(form, "btnContinue_Click");
            ucProgramme programme = (ucProgramme)Screen();
            Assert.Equal(new[] { 100 }, Program.TodaysLog.REPS);
            return programme;
        }

        [Fact]
        public void FinalAttemptDoneIsLogged()
        {
            ucProgramme programme = StartFinalAttempt();

            // Answering Yes to the question gives the congratulations and logs a nineteenth entry
            // of 100 reps.
            var messages = App.Answering(() => App.Click(programme, "btnDone_Click"), "Yes", "OK", "OK");

            Assert.Equal("Did you complete 100 Push-ups?", messages[0]);
            Assert.StartsWith("Congratulations", messages[1]);
            Assert.Equal(19, Program.Log.Count);
            Assert.Equal("100", Program.Log[18].REPS_S);
        }

        [Fact]
        public void FinalAttemptMissedCanRepeatTheLastWeek()
        {
            ucProgramme programme = StartFinalAttempt();

            // Answering No, then Yes to repeating, cuts the log from 18 to 15 entries, so Today
            // offers week 6 day 1 level 2 again.
            var messages = App.Answering(() => App.Click(programme, "btnDone_Click"), "No", "Yes", "OK");

            Assert.StartsWith("Don't worry", messages[1]);
            Assert.Equal(15, Program.Log.Count);
            App.Click(form, "btnToday_Click");
            Assert.IsType<ucProgramme>(Screen());
            Assert.Equal("Week 6 Day 1 Level 2", App.Field<Label>(Screen(), "lblDay").Text);
            Assert.Equal(new[] { 40, 50, 25, 25, 50 }, Program.TodaysLog.REPS);
            // Reloading from file still gives 15 entries, so the shortened log was saved.
            App.ClearMemory();
            Assert.True(Core.LoadLog());
            Assert.Equal(15, Program.Log.Count);
        }

        [Fact]
        public void FinishingWeekSixLeadsToTheFinalAttemptWithoutARestart()
        {
            App.SaveHistory(6, 17);
            form = App.Start();
            App.Click(form, "btnToday_Click");
            ucProgramme programme = (ucProgramme)Screen();
            // Eight sets are each finished and their rest ended; the ninth Done ends the day, and
            // its message is answered OK.
            for (int set = 1; set < 9; set++)
            {
                App.Click(programme, "btnDone_Click");
                App.Click(programme, "btnDone_Click");
            }
            App.Answering(() => App.Click(programme, "btnDone_Click"), "OK");

            // Today then leads straight to the final attempt on the same form.
            App.Click(form, "btnToday_Click");

            Assert.StartsWith("This is it!", App.Field<gtControls.gtFlickText>(form, "pnlMessage").Text);
        }

        [Fact]
        public void FinalAttemptMissedWithoutRepeatSavesNothing()
        {
            ucProgramme programme = StartFinalAttempt();

            // Answering No twice leaves the log at 18 entries and ends with the rest message.
            var messages = App.Answering(() => App.Click(programme, "btnDone_Click"), "No", "No", "OK");

            Assert.StartsWith("Ok well have a rest", messages[2]);
            Assert.Equal(18, Program.Log.Count);
        }

        [Fact]
        public void ProgressShowsWeeksGraphAndLog()
        {
            App.SaveHistory(2, 4);
            form = App.Start();

            App.Click(form, "btnProgress_Click");
            ucNewProgress progress = (ucNewProgress)Screen();
            // Two tests and four sessions show as week 2 day 1, four days in total and a bar at
            // 20.
            Assert.Equal("Week: 2 Day: 1", App.Field<Label>(progress, "lblWeek").Text);
            Assert.Equal("Total Days: 4", App.Field<Label>(progress, "lblDays").Text);
            Assert.Equal(20, App.Field<ProgressBar>(progress, "pbar").Value);

            gtControls.gtPanel view = App.Field<gtControls.gtPanel>(progress, "gpnl");
            App.Click(progress, "gbtnGraph_Click");
            gtControls.gtGraph graph = (gtControls.gtGraph)view.Controls[0];
            Assert.Equal(new[] { 10, 20 }, graph.ChartData);
            // Clicking the graph hides the view panel again.
            App.Call(progress, "graph_Click", graph, EventArgs.Empty);
            Assert.False(view.Visible);

            // The log view is a FlickPanel with one item per session. The fourth item describes
            // week 2 day 1 with reps of 10 and 12, totalling 22.
            App.Click(progress, "gbtnLog_Click");
            zalreTor.FlickPanel log = (zalreTor.FlickPanel)view.Controls[0];
            Assert.Equal(4, log.TestList.Count);
            Assert.Equal("Week 2 Day 1 Level 2 Total Reps 22", log.TestList[3].Line2);
            Assert.Equal("Reps performed 10,12", log.TestList[3].Line3);

            // A test past the bar's range fills it.
            Program.Tests.Add(App.Test(3, 120, 2));
            App.Click(form, "btnProgress_Click");
            Assert.Equal(100, App.Field<ProgressBar>(Screen(), "pbar").Value);
        }

        [Fact]
        public void BackSlidesOnlyOnceTheSlideHasFinished()
        {
            App.SaveHistory(1, 0);
            form = App.Start();
            Panel main = App.Field<Panel>(form, "pnlMain");
            Timer slide = App.Field<Timer>(form, "tmrAnimate");

            // Progress starts the slide. Back is pressed after one tick, while the slide is still
            // running, and is ignored, so once the timer stops the main panel sits a full width to
            // the left.
            App.Click(form, "btnProgress_Click");
            App.Click(form, "tmrAnimate_Tick");
            App.Click(form, "mnuBack_Click");
            while (slide.Enabled)
                App.Click(form, "tmrAnimate_Tick");
            Assert.Equal(-form.ClientSize.Width, main.Left);

            // Back after the slide has finished is honoured and brings the main panel back to 0.
            App.Click(form, "mnuBack_Click");
            while (slide.Enabled)
                App.Click(form, "tmrAnimate_Tick");
            Assert.Equal(0, main.Left);
        }
    }
}
