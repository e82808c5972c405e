using System.IO;
using pushups;
using Xunit;

namespace Pushups.Tests
{
    /// <summary>
    /// The rules of the plan, read through the shipped plan file.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the shared static Program state is reset
        /// before every test.
        /// </summary>
        public CoreTests()
        {
            App.Reset();
        }

        /// <summary>
        /// On a first run the result alone picks the week (22 starts at week 3). Otherwise
        /// ProgramWeek steps on by one from weekBefore.
        /// </summary>
        [Theory]
        [InlineData(0, 5, true, 1, 1, 1)]
        [InlineData(0, 6, true, 1, 2, 1)]
        [InlineData(0, 11, true, 1, 3, 1)]
        [InlineData(0, 22, true, 3, 2, 1)]
        [InlineData(2, 18, false, 3, 1, 2)]
        [InlineData(2, 26, false, 3, 3, 2)]
        [InlineData(4, 36, false, 5, 2, 2)]
        [InlineData(5, 65, false, 6, 3, 2)]
        public void SetProgramBandsTheResultForTheWeek(int weekBefore, int result, bool firstRun, int week, int level, int currentWeek)
        {
            // ProgramWeek is a short, so the int test data is cast.
            Program.ProgramWeek = (short)weekBefore;

            Assert.True(Core.SetProgram(result, firstRun));

            Assert.Equal(week, Program.ProgramWeek);
            Assert.Equal(level, Program.CurrentLevel);
            Assert.Equal(currentWeek, Program.CurrentWeek);
        }

        [Fact]
        public void SetProgramKeepsTheLevelOfTheWeekBeforeInEvenWeeks()
        {
            // The week-1 test is at level 2. In week 2 that level stays, whatever result 30 would
            // band to.
            Program.Tests.Add(App.Test(1, 8, 2));
            Program.ProgramWeek = 1;

            Assert.True(Core.SetProgram(30, false));

            Assert.Equal(2, Program.ProgramWeek);
            Assert.Equal(2, Program.CurrentLevel);
        }

        [Fact]
        public void GetTodaysPlanFollowsTheLog()
        {
            Program.Tests.Add(App.Test(1, 12, 3));
            Program.ProgramWeek = 1;

            // The first session is day 1 of the test's level.
            Core.GetTodaysPlan();
            Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { Program.TodaysLog.DAY, Program.TodaysLog.WEEK, Program.TodaysLog.WEEKDAY, Program.TodaysLog.PROG });
            // These are the shipped plan's reps for level 3, day 1.
            Assert.Equal(new[] { 10, 12, 7, 7, 9 }, Program.TodaysLog.REPS);
            Assert.Equal(60, Program.TodaysLog.REST);
            Assert.Equal(new bool[5], Program.TodaysLog.REPSCOMP);

            // Within the week the level of the last session stays.
            Program.Log.Add(App.Session(1));
            Core.GetTodaysPlan();
            Assert.Equal(2, Program.TodaysLog.WEEKDAY);
            Assert.Equal(new[] { 6, 8, 6, 6, 7 }, Program.TodaysLog.REPS);

            // After day 3 the next week's test sets the level.
            Program.Log.Add(App.Session(2));
            Program.Log.Add(App.Session(3));
            Program.Tests.Add(App.Test(2, 12, 1));
            Program.ProgramWeek = 2;
            Core.GetTodaysPlan();
            // DAY counts every session so far. WEEKDAY restarts at 1 in the new week, and the
            // level comes from the new test.
            Assert.Equal(new[] { 4, 2, 1, 1 }, new[] { Program.TodaysLog.DAY, Program.TodaysLog.WEEK, Program.TodaysLog.WEEKDAY, Program.TodaysLog.PROG });
            Assert.Equal(new[] { 4, 6, 4, 4, 6 }, Program.TodaysLog.REPS);

            // The final attempt is one set of 100.
            Program.AtFinalTest = true;
            Core.GetTodaysPlan();
            Assert.Equal(new[] { 100 }, Program.TodaysLog.REPS);
            // The final attempt is reported as the week after ProgramWeek.
            Assert.Equal(3, Program.TodaysLog.WEEK);
        }

        [Fact]
        public void TestRequiredBeforeTheFirstSessionAndAfterEveryThird()
        {
            // No test has been taken yet.
            Assert.True(Core.TestRequired());
            Program.Tests.Add(App.Test(1, 12, 3));
            Assert.False(Core.TestRequired());
            Program.Log.Add(App.Session(1));
            Program.Log.Add(App.Session(2));
            Assert.False(Core.TestRequired());
            Program.Log.Add(App.Session(3));
            Assert.True(Core.TestRequired());
        }

        [Fact]
        public void SaveLogThenLoadLogGivesTheHistoryBack()
        {
            // This writes six tests and 18 sessions, that is all three days of every week, to the
            // log file.
            App.SaveHistory(6, 18);

            // Once a log exists on disk, the run is no longer a first run.
            Assert.False(Core.CheckFirstRun());
            Assert.True(Core.LoadLog());

            Assert.Equal(6, Program.Tests.Count);
            Assert.Equal(60, Program.Tests[5].Reps);
            Assert.Equal(18, Program.Log.Count);
            Assert.Equal(new[] { 60, 0 }, Program.Log[17].RESTTAKEN);
            Assert.Equal(new[] { true, true }, Program.Log[17].REPSCOMP);
            Assert.Equal(6, Program.ProgramWeek);
            Assert.Equal(6, Program.CurrentWeek);
            // All three sessions of week 6 are done, so the final attempt comes next.
            Assert.True(Program.AtFinalTest);
        }

        [Fact]
        public void WeekSixJustTestedIsNotTheFinalAttempt()
        {
            // With 15 sessions, week 6 is tested but none of its days is done yet.
            App.SaveHistory(6, 15);

            Assert.True(Core.LoadLog());

            Assert.False(Program.AtFinalTest);
        }

        [Fact]
        public void LoadPlanFailsOnABrokenPlan()
        {
            // The folder is shared between runs. The plan file in it is rewritten every time.
            string dir = Path.Combine(Path.GetTempPath(), "pushups-broken-plan");
            Directory.CreateDirectory(dir);
            // This plan entry has no days or reps.
            File.WriteAllText(Path.Combine(dir, "plan"), "<PLANS><PLAN><WEEK>1</WEEK><REST>60</REST></PLAN></PLANS>");
            Program.AppDir = dir;

            Assert.False(Core.LoadPlan());
            // 18 is the full six weeks of three days, so the broken file's single entry did not
            // replace the plan.
            Assert.Equal(18, Program.ThePlan.Count);
        }

        [Fact]
        public void LogEntryTurnsCommaStringsToArraysAndBack()
        {
            LogEntry entry = new LogEntry();
            entry.GetREPSFromString("10,12,7");
            entry.GetRESTTAKENFromString("60,45,0");
            // Reading ignores letter case. Writing back uses .NET's "True" and "False".
            entry.GetREPSCOMPFromString("True,false,TRUE");
            Assert.Equal(new[] { 10, 12, 7 }, entry.REPS);
            Assert.Equal(new[] { 60, 45, 0 }, entry.RESTTAKEN);
            Assert.Equal(new[] { true, false, true }, entry.REPSCOMP);

            entry.ArraysToString();
            Assert.Equal("10,12,7", entry.REPS_S);
            Assert.Equal("60,45,0", entry.RESTTAKEN_S);
            Assert.Equal("True,False,True", entry.REPSCOMP_S);

            // A trailing comma leaves an empty item that cannot be parsed as a number.
            Assert.Throws<System.FormatException>(() => entry.GetREPSFromString("10,12,"));
        }
    }
}
