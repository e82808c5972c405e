/*
 * Loads the training plan and the saved log from XML into the static lists on Program, works out
 * which plan week and level follow a test, builds the next day's session, and writes tests and
 * sessions back to the log file. LoadPlan and LoadLog fill ThePlan, Log and Tests, and LoadLog
 * restores ProgramWeek and CurrentWeek from the latest test. GetTodaysPlan then reads all of these
 * to fill TodaysLog. SetProgram moves ProgramWeek on by one per call and picks CurrentLevel from
 * the test result. TestRequired and WeekSixDone both count three log entries per test, and SaveLog
 * writes the same element names that LoadLog reads.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using pushups;

namespace Pushups
{
    public sealed class Core
    {
        public static bool LoadPlan()
        {
            try
            {
                // Each PLAN element becomes one Plan. The int casts throw if DAY, WEEK or REST is
                // missing or not a number, which lands in the catch, while a missing REPS element
                // just gives null.
                var planRows = from e in XElement.Load(Program.AppDir + @"\plan").Elements("PLAN")
                               select new Plan
                               {
                                   DAY = (int)e.Element("DAY"),
                                   WEEK = (int)e.Element("WEEK"),
                                   REPS1 = (string)e.Element("REPS1"),
                                   REPS2 = (string)e.Element("REPS2"),
                                   REPS3 = (string)e.Element("REPS3"),
                                   REST = (int)e.Element("REST")
                               };

                // ThePlan is replaced only after every row has converted, so a failed load leaves
                // the previous list in place and returns false.
                Program.ThePlan = planRows.ToList<Plan>();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool LoadLog()
        {
            try
            {
                // The log file holds both LOGENTRY and TESTENTRY elements under one root, so it is
                // loaded here and loaded again below for the tests.
                var logItems = from e in XElement.Load(Program.LogPath).Elements("LOGENTRY")
                               select new LogEntry
                               {
                                   DAY = (int)e.Element("DAY"),
                                   WEEKDAY = (int)e.Element("WEEKDAY"),
                                   WEEK = (int)e.Element("WEEK"),
                                   REPS_S = (string)e.Element("REPS"),
                                   RESTTAKEN_S = (string)e.Element("RESTTAKEN"),
                                   PROG = (int)e.Element("PROG"),
                                   COMPDATE = (DateTime)e.Element("COMPDATE"),
                                   REPSCOMP_S = (string)e.Element("REPSCOMP"),
                                   REST = (int)e.Element("REST")
                               };

                // Log is replaced before the test entries are read, so if the second part throws,
                // the method returns false with Log already updated and Tests not.
                Program.Log = logItems.ToList<LogEntry>();

                // Only the string forms REPS_S, RESTTAKEN_S and REPSCOMP_S come from the XML, so
                // each entry's conversion methods are run once the list exists.
                foreach (LogEntry log in Program.Log)
                {
                    log.GetREPSCOMPFromString();
                    log.GetREPSFromString();
                    log.GetRESTTAKENFromString();
                }


                var testItems = from e in XElement.Load(Program.LogPath).Elements("TESTENTRY")
                                select new TestEntry
                                {
                                    TestDate = (DateTime)e.Element("TESTDATE"),
                                    Reps = (int)e.Element("REPS"),
                                    CurrentWeek = (short)(int)e.Element("CURRENTWEEK"),
                                    ProgWeek = (short)(int)e.Element("PROGWEEK"),
                                    FinalWeek = (Boolean)e.Element("FINALWEEK"),
                                    ProgramNo = (int)e.Element("PROG")
                                };

                Program.Tests = testItems.ToList<TestEntry>();

                // The latest test decides where the user stands; with no tests, ProgramWeek and
                // CurrentWeek keep their present values.
                if (Program.Tests.Count > 0)
                {
                    Program.ProgramWeek = Program.Tests[Program.Tests.Count - 1].ProgWeek;
                    Program.CurrentWeek = Program.Tests[Program.Tests.Count - 1].CurrentWeek;
                }

                // This must come after ProgramWeek is restored above, since WeekSixDone compares
                // it along with the two list counts.
                if (WeekSixDone())
                {
                    Program.AtFinalTest = true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ProgramWeek moves on by one on every call before the result is looked at, so a first
        /// call from 0 lands on week 1. Returns false only if something in the body throws.
        /// </summary>
        public static bool SetProgram(int TestResult, Boolean FirstRun)
        {
            Program.ProgramWeek++;

            try
            {
                // A first test above 20 skips straight to week 3. Example: a first run with 25
                // reps sets ProgramWeek to 1, then 3, and case 3 gives level 2; with 8 reps it
                // stays at week 1 and case 1 gives level 2.
                if (TestResult > 20)
                {
                    if (FirstRun == true)
                    {
                        Program.ProgramWeek = 3;
                    }
                }

                switch (Program.ProgramWeek)
                {
                    case 1:
                        if (TestResult <= 5)
                        {
                            Program.CurrentLevel = 1;
                        }
                        else if (TestResult >= 6 && TestResult <= 10)
                        {
                            Program.CurrentLevel = 2;
                        }
                        else
                        {
                            Program.CurrentLevel = 3;
                        }
                        break;
                    case 2:
                        // Weeks 2 and 4 don't judge the new result; they reuse the ProgramNo of
                        // the first stored test taken at week 1 (or week 3 below). The inner break
                        // leaves only the foreach.
                        foreach (TestEntry test in Program.Tests)
                        {
                            if (test.ProgWeek == 1)
                            {
                                Program.CurrentLevel = (short)test.ProgramNo;
                                break;
                            }
                        }
                        break;
                    case 3:
                        // In weeks 3, 5 and 6 a result below the lowest range (here 15 or less)
                        // matches no branch, and CurrentLevel keeps its previous value.
                        if (TestResult >= 16 && TestResult <= 20)
                        {
                            Program.CurrentLevel = 1;
                        }
                        else if (TestResult >= 21 && TestResult <= 25)
                        {
                            Program.CurrentLevel = 2;
                        }
                        else if (TestResult > 25)
                        {
                            Program.CurrentLevel = 3;
                        }
                        break;
                    case 4:
                        foreach (TestEntry test in Program.Tests)
                        {
                            if (test.ProgWeek == 3)
                            {
                                Program.CurrentLevel = (short)test.ProgramNo;
                                break;
                            }
                        }
                        break;
                    case 5:
                        if (TestResult >= 31 && TestResult <= 35)
                        {
                            Program.CurrentLevel = 1;
                        }
                        else if (TestResult >= 36 && TestResult <= 40)
                        {
                            Program.CurrentLevel = 2;
                        }
                        else if (TestResult > 40)
                        {
                            Program.CurrentLevel = 3;
                        }
                        break;
                    case 6:
                        if (TestResult >= 46 && TestResult <= 50)
                        {
                            Program.CurrentLevel = 1;
                        }
                        else if (TestResult >= 51 && TestResult <= 60)
                        {
                            Program.CurrentLevel = 2;
                        }
                        else if (TestResult > 60)
                        {
                            Program.CurrentLevel = 3;
                        }
                        break;

                }

                // CurrentWeek does not move on the first run, so it keeps its start value there.
                if (FirstRun == false)
                {
                    Program.CurrentWeek++;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills a fresh TodaysLog from the latest log entry, the latest test and ProgramWeek. It
        /// reads Tests[0] or the last test, and for the final attempt the last log entry, so those
        /// lists must not be empty on those paths.
        /// </summary>
        public static void GetTodaysPlan()
        {
            Program.TodaysLog = new LogEntry();

            if (Program.AtFinalTest)
            {
                // The final attempt is a single set of 100 reps with no rest, set one week after
                // the last test and one day after the last session.
                Program.TodaysLog.WEEK = Program.Tests[Program.Tests.Count - 1].CurrentWeek + 1;
                Program.TodaysLog.WEEKDAY = 1;
                Program.TodaysLog.DAY = Program.Log[Program.Log.Count - 1].DAY + 1;
                Program.TodaysLog.PROG = 1;
                Program.TodaysLog.REPS_S = "100";
                Program.TodaysLog.GetREPSFromString();
                Program.TodaysLog.REST = 0;

                // REPSCOMP and RESTTAKEN get one cleared slot per planned set, so each set can be
                // marked on its own.
                Program.TodaysLog.REPSCOMP = new bool[Program.TodaysLog.REPS.Length];
                Program.TodaysLog.RESTTAKEN = new int[Program.TodaysLog.REPS.Length];

                for (int i = 0; i < Program.TodaysLog.REPSCOMP.Length; i++)
                {
                    Program.TodaysLog.REPSCOMP[i] = false;
                    Program.TodaysLog.RESTTAKEN[i] = 0;
                }
            }
            else
            {
                // With no sessions logged yet, the first day follows the first test's week and
                // program.
                if (Program.Log.Count == 0)
                {
                    Program.TodaysLog.DAY = 1;
                    Program.TodaysLog.WEEK = Program.Tests[0].CurrentWeek;
                    Program.TodaysLog.WEEKDAY = 1;
                    Program.TodaysLog.PROG = Program.Tests[0].ProgramNo;
                }
                else
                {
                    LogEntry last = Program.Log[Program.Log.Count - 1];
                    Program.TodaysLog.WEEK = Program.Tests[Program.Tests.Count - 1].CurrentWeek;

                    // Sessions come three to a week: after weekday 3 the next one starts again at
                    // weekday 1 and takes its program from the latest test. Example: a last entry
                    // on weekday 2, day 5 gives weekday 3, day 6, same program.
                    if (last.WEEKDAY == 3)
                    {
                        Program.TodaysLog.WEEKDAY = 1;
                        Program.TodaysLog.PROG = Program.Tests[Program.Tests.Count - 1].ProgramNo;
                    }
                    else
                    {
                        Program.TodaysLog.WEEKDAY = last.WEEKDAY + 1;
                        Program.TodaysLog.PROG = last.PROG;
                    }

                    Program.TodaysLog.DAY = last.DAY + 1;
                }

                // Plan rows are keyed by program week and weekday 1 to 3, not by the running DAY
                // count. The first matching row is used; if none matches, TodaysLog is left with
                // no reps, arrays or rest.
                foreach (Plan plan in Program.ThePlan)
                {
                    if (plan.WEEK == Program.ProgramWeek && plan.DAY == Program.TodaysLog.WEEKDAY)
                    {
                        // Program 1 takes REPS1, 2 takes REPS2, and any other value, 3 included,
                        // takes REPS3.
                        switch(Program.TodaysLog.PROG)
                        {
                            case 1:
                                Program.TodaysLog.REPS_S = plan.REPS1;
                                Program.TodaysLog.GetREPSFromString();
                                break;
                            case 2:
                                Program.TodaysLog.REPS_S = plan.REPS2;
                                Program.TodaysLog.GetREPSFromString();
                                break;
                            default:
                                Program.TodaysLog.REPS_S = plan.REPS3;
                                Program.TodaysLog.GetREPSFromString();
                                break;
                        }

                        Program.TodaysLog.REPSCOMP = new bool[Program.TodaysLog.REPS.Length];
                        Program.TodaysLog.RESTTAKEN = new int[Program.TodaysLog.REPS.Length];

                        for (int i = 0; i < Program.TodaysLog.REPSCOMP.Length; i++)
                        {
                            Program.TodaysLog.REPSCOMP[i] = false;
                            Program.TodaysLog.RESTTAKEN[i] = 0;
                        }

                        Program.TodaysLog.REST = plan.REST;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The first run is told apart only by the log file not existing yet.
        /// </summary>
        public static bool CheckFirstRun()
        {
            if (System.IO.File.Exists(Program.LogPath))
                return false;

            return true;
        }

        /// <summary>
        /// Week 6 is done when its test has its three sessions, as TestRequired counts them; the
        /// final attempt comes next.
        /// </summary>
        public static bool WeekSixDone()
        {
            return Program.ProgramWeek == 6 && Program.Log.Count == Program.Tests.Count * 3;
        }

        /// <summary>
        /// A test is due when none has been taken, and after that once every three logged sessions.
        /// Example: 2 tests and 6 sessions gives true, 5 sessions gives false; tests with no
        /// sessions give false.
        /// </summary>
        public static bool TestRequired()
        {
            if (Program.Tests.Count == 0)
            {
                return true;
            }
            else if (Program.Log.Count == 0)
            {
                return false;
            }
            else
            if (Program.Tests.Count*3 == Program.Log.Count)
                return true;

            return false;
        }

        public static bool SaveLog()
        {
            try
            {
                // Rebuilds the whole file from Tests and Log, tests first, and overwrites LogPath.
                // It writes the string forms REPS_S, RESTTAKEN_S and REPSCOMP_S, not the arrays.
                // Any exception returns false.
                XElement log = new XElement("LOG");

                foreach (TestEntry t in Program.Tests)
                {
                    log.Add(new XElement("TESTENTRY",
                        new XElement("TESTDATE", t.TestDate),
                        new XElement("REPS", t.Reps),
                        new XElement("PROG", t.ProgramNo),
                        new XElement("FINALWEEK", t.FinalWeek),
                        new XElement("PROGWEEK", t.ProgWeek),
                        new XElement("CURRENTWEEK", t.CurrentWeek)));
                }

                foreach (LogEntry w in Program.Log)
                {
                    log.Add(new XElement("LOGENTRY",
                            new XElement("DAY", w.DAY),
                            new XElement("WEEKDAY", w.WEEKDAY),
                            new XElement("WEEK", w.WEEK),
                            new XElement("REPS", w.REPS_S),
                            new XElement("RESTTAKEN", w.RESTTAKEN_S),
                            new XElement("PROG", w.PROG),
                            new XElement("COMPDATE", w.COMPDATE),
                            new XElement("REPSCOMP", w.REPSCOMP_S),
                            new XElement("REST", w.REST)));
                }

                log.Save(Program.LogPath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
