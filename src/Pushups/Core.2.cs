/*
 * Keeps the workout plan and the session log as XML files, works out which session the user is on,
 * and mirrors the log into the device calendar. IntializeNew must run first: it sets the file
 * paths, loads the plan and then the log, and moves the last log row into CurrentLogEntry. The
 * rest of the class depends on that state, because the plan lookups read PushupPlan and most
 * methods index the tail of Log. SaveLog appends CurrentLogEntry and, after a completed session, a
 * placeholder whose Status marks what comes next; GetCurrentLogEntry takes that last row back off
 * on the next load. ResetLogBack and ResetLogForward rewrite Log to jump to a chosen week and day,
 * then save, rebuild the calendar and reload the current entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml.Linq;
using Microsoft.WindowsMobile.PocketOutlook;
using Pushups;


namespace pushups
{
    class Core
    {
        /// <summary>
        /// Version string of the running assembly, read once when the object is built.
        /// </summary>
        public string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// User's personal documents folder; the log lives in a PushupLog subfolder under it.
        /// </summary>
        public string MyDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public string LogPath;
        public string PlanPath;
        /// <summary>
        /// CodeBase yields a URI-style location, so removing the file prefix after taking the
        /// directory leaves a plain folder path. The plan and the seed copy of the log are read
        /// from here.
        /// </summary>
        public string AppDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "");
        /// <summary>
        /// Session being worked on. While it is in memory it is not part of Log; SaveLog appends
        /// it.
        /// </summary>
        public LogEntry CurrentLogEntry;
        /// <summary>
        /// One row per week and weekday, filled by LoadPlan and searched by GetTodaysPlan and
        /// GetPlan.
        /// </summary>
        public List<Plan> PushupPlan = new List<Plan>();
        /// <summary>
        /// Session history in file order. After a load, its last row is the one GetCurrentLogEntry
        /// takes off as the current entry.
        /// </summary>
        public List<LogEntry> Log = new List<LogEntry>();

        //DEBUG PROPERTIES
        public int RestTimer;
        public bool RestTimerDebug;
        public bool NoLimit;

        /// <summary>
        /// Sets nothing; LogPath and PlanPath stay null until IntializeNew runs.
        /// </summary>
        public Core()
        {
        }

        /// <summary>
        /// Returns false when either file fails to load, and then leaves CurrentLogEntry unset. The
        /// log is loaded only after the plan because GetCurrentLogEntry may call GetTodaysPlan,
        /// which needs PushupPlan.
        /// </summary>
        public Boolean IntializeNew()
        {
            PlanPath = AppDir + @"\plan";
            LogPath = MyDocs + @"\PushupLog\log";
            // The seed log next to the executable is copied only when no user log exists yet, so
            // an existing history is never overwritten here.
            if (!File.Exists(LogPath))
            {
                Directory.CreateDirectory(MyDocs + @"\PushupLog");
                File.Copy(AppDir + @"\log", LogPath);
            }

            if (LoadPlan())
            {
                if (LoadLog())
                {
                    GetCurrentLogEntry();
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// The query is deferred and only runs at ToList, so a missing element, which makes the
        /// explicit XElement casts throw, or a bad number is raised inside the try and reported as
        /// false.
        /// </summary>
        public bool LoadLog()
        {
            //XML CONTROLS
            try
            {
                IEnumerable<LogEntry> LogEntries =
                from e in XElement.Load(LogPath).Elements("LOGENTRY")
                select new LogEntry
                {
                    // STATUS is stored as an integer and cast back to the enum; SaveLog writes it
                    // the same way.
                    DAY = (int)e.Element("DAY"),
                    WEEKDAY = (int)e.Element("WEEKDAY"),
                    WEEK = (int)e.Element("WEEK"),
                    REPS_S = (string)e.Element("REPS"),
                    RESTTAKEN_S = (string)e.Element("RESTTAKEN"),
                    PROG = (int)e.Element("PROG"),
                    COMPDATE = (DateTime)e.Element("COMPDATE"),
                    REPSCOMP_S = (string)e.Element("REPSCOMP"),
                    Status = (EntryStatus)(int)e.Element("STATUS"),
                    REST = (int)e.Element("REST")
                };
                // Log is replaced here, before the strings are parsed, so a parse failure below
                // returns false while the new list is already in place.
                Log = LogEntries.ToList<LogEntry>();


                //PARSE STRINGS INTO ARRAYS
                foreach (LogEntry l in Log)
                {
                    // The file keeps the arrays as comma-joined strings; each row's arrays are
                    // rebuilt from them, and a malformed token throws and makes the load fail.
                    l.GetREPSCOMPFromString();
                    l.GetREPSFromString();
                    l.GetRESTTAKENFromString();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// When the last stored session was weekday 3, prepares CurrentLogEntry as day 1 of the
        /// next week, with DAY continuing the running count. Example: last row WEEK 2, WEEKDAY 3,
        /// DAY 6 gives WEEK 3, WEEKDAY 1, DAY 7. CurrentLogEntry must already be set.
        /// </summary>
        public bool CheckTestRequired()
        {
            if (Log.Count > 0)
            {
                if (Log[Log.Count - 1].WEEKDAY == 3)
                {
                    CurrentLogEntry.WEEKDAY = 1;
                    CurrentLogEntry.WEEK = Log[Log.Count - 1].WEEK + 1;
                    CurrentLogEntry.DAY = Log[Log.Count - 1].DAY + 1;
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

         /// <summary>
         /// Same check limited to week 6 day 3: the entry becomes week 7 with a single target of
         /// 100 reps. A week 6 day 3 row also satisfies CheckTestRequired, which sets WEEK 7
         /// without this REPS target.
         /// </summary>
         public bool CheckAtFinalTest()
        {
            if (Log.Count > 0)
            {
                if (Log[Log.Count - 1].WEEK == 6 && Log[Log.Count - 1].WEEKDAY == 3)
                {
                    CurrentLogEntry.WEEK = 7;
                    CurrentLogEntry.WEEKDAY = 1;
                    CurrentLogEntry.DAY = Log[Log.Count - 1].DAY + 1;
                    CurrentLogEntry.REPS = new int[1];
                    //Current log always has set to 100
                    CurrentLogEntry.REPS[0] = 100;
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
      
         /// <summary>
         /// Reads every PLAN row. The three rep columns stay as raw comma-joined strings and are
         /// only parsed once a program level is chosen. Any failure returns false and leaves
         /// PushupPlan as it was.
         /// </summary>
         public bool LoadPlan()
        {
            //XML CONTROLS
            try
            {
                IEnumerable<Plan> PlanRows =
                from e in XElement.Load(PlanPath).Elements("PLAN")
                select new Plan
                {
                    DAY = (int)e.Element("DAY"),
                    WEEK = (int)e.Element("WEEK"),
                    REPS1 = (string)e.Element("REPS1"),
                    REPS2 = (string)e.Element("REPS2"),
                    REPS3 = (string)e.Element("REPS3"),
                    REST = (int)e.Element("REST")
                };
                PushupPlan = PlanRows.ToList<Plan>();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the last log row off the list and makes it the current entry. A New placeholder
        /// gets its position from the row before it: same WEEK and PROG, next WEEKDAY, DAY plus
        /// one. Its reps come from the plan. Example: previous WEEK 1, WEEKDAY 2, DAY 2 gives WEEK
        /// 1, WEEKDAY 3, DAY 3. The New branch reads that earlier row, so it needs at least two
        /// rows in the log.
        /// </summary>
        public void GetCurrentLogEntry()
        {
            
            //EXISTING LOG DETECTED, GET LATEST COMPLETED/TEST_REQUIRED ENTRY
            CurrentLogEntry = Log[Log.Count - 1];
            Log.RemoveAt(Log.Count - 1);

            if (CurrentLogEntry.Status == EntryStatus.New)
            {
                CurrentLogEntry.WEEK = Log[Log.Count-1].WEEK;
                CurrentLogEntry.DAY = (Log[Log.Count - 1].DAY) + 1;
                CurrentLogEntry.WEEKDAY = (Log[Log.Count - 1].WEEKDAY + 1);
                CurrentLogEntry.PROG = Log[Log.Count - 1].PROG;
                GetTodaysPlan();
            }
            else if (CurrentLogEntry.Status == EntryStatus.TestRequired && Log.Count > 0)
            {
                CurrentLogEntry.WEEK = Log[Log.Count - 1].WEEK + 1;
                CurrentLogEntry.DAY = (Log[Log.Count - 1].DAY) + 1;
                CurrentLogEntry.WEEKDAY = 1;
            }
        }

        /// <summary>
        /// WEEK of the second-to-last row; the log needs at least two rows.
        /// </summary>
        public int GetPreviousWeekNumber()
        {
            return Log[Log.Count - 2].WEEK;
        }

        /// <summary>
        /// Maps a test result to program level 1, 2 or 3 using score bands that depend on the
        /// current week, then loads that level's reps. Example: week 3 with 23 reps falls in the
        /// 21–25 band, so PROG is 2. A week outside 1–6, such as week 7, leaves PROG unchanged. Any
        /// exception, such as CurrentLogEntry being unset, returns false.
        /// </summary>
        public bool SetProgram(int TestResult)
        {
            try
            {
                //Override first run test result for users with a history of working out
                //Was complicated as same result on day 2 of week 1 requires a different
                //program to day 1 of week 2
                if (TestResult > 20 && Program.CoreStatus == ProgramStatus.FirstRun)
                {
                    // Moving the entry to week 3 makes the week-3 bands below apply. Example: a
                    // first-run result of 23 gives PROG 2 instead of PROG 3 under the week-1
                    // bands.
                    CurrentLogEntry.WEEK = 3;
                    
                }


                switch (CurrentLogEntry.WEEK)
                {
                    // Weeks 1, 2 and 4 share the bands: up to 5, 6 to 10, above 10.
                    case 1:
                        if (TestResult <= 5)
                        {
                            CurrentLogEntry.PROG = 1;
                        }
                        else if (TestResult >= 6 && TestResult <= 10)
                        {
                            CurrentLogEntry.PROG = 2;
                        }
                        else
                        {
                            CurrentLogEntry.PROG = 3;
                        }
                        break;
                    case 2:
                        if (TestResult <= 5)
                        {
                            CurrentLogEntry.PROG = 1;
                        }
                        else if (TestResult >= 6 && TestResult <= 10)
                        {
                            CurrentLogEntry.PROG = 2;
                        }
                        else
                        {
                            CurrentLogEntry.PROG = 3;
                        }
                        break;
                    // Week 3 bands: up to 20, 21 to 25, above 25.
                    case 3:
                        if (TestResult <= 20)
                        {
                            CurrentLogEntry.PROG = 1;
                        }
                        else if (TestResult >= 21 && TestResult <= 25)
                        {
                            CurrentLogEntry.PROG = 2;
                        }
                        else
                        {
                            CurrentLogEntry.PROG = 3;
                        }
                        break;
                    case 4:
                        if (TestResult <= 5)
                        {
                            CurrentLogEntry.PROG = 1;
                        }
                        else if (TestResult >= 6 && TestResult <= 10)
                        {
                            CurrentLogEntry.PROG = 2;
                        }
                        else
                        {
                            CurrentLogEntry.PROG = 3;
                        }
                        break;
                    // Week 5 bands: up to 35, 36 to 40, above 40.
                    case 5:
                        if (TestResult <= 35)
                        {
                            CurrentLogEntry.PROG = 1;
                        }
                        else if (TestResult >= 36 && TestResult <= 40)
                        {
                            CurrentLogEntry.PROG = 2;
                        }
                        else
                        {
                            CurrentLogEntry.PROG = 3;
                        }
                        break;
                    // Week 6 bands: up to 50, 51 to 60, above 60. Example: 55 gives PROG 2.
                    case 6:
                        if (TestResult <= 50)
                        {
                            CurrentLogEntry.PROG = 1;
                        }
                        else if (TestResult >= 51 && TestResult <= 60)
                        {
                            CurrentLogEntry.PROG = 2;
                        }
                        else
                        {
                            CurrentLogEntry.PROG = 3;
                        }
                        break;

                }
                GetTodaysPlan();
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the first plan row whose WEEK matches and whose DAY equals the entry's WEEKDAY,
        /// and copies the reps for the entry's level. It then starts the session fresh, with no
        /// sets done and no rest taken. If no row matches, the entry is left unchanged.
        /// </summary>
        public void GetTodaysPlan()
        {
            foreach (Plan p in PushupPlan)
            {
                if (p.WEEK == CurrentLogEntry.WEEK && p.DAY == CurrentLogEntry.WEEKDAY)
                {
                    // Any level other than 1 or 2, including an unset PROG of 0, takes the third
                    // column.
                    switch (CurrentLogEntry.PROG)
                    {
                        case 1:
                            CurrentLogEntry.REPS_S = p.REPS1;
                            break;
                        case 2:
                            CurrentLogEntry.REPS_S = p.REPS2;
                            break;
                        default:
                            CurrentLogEntry.REPS_S = p.REPS3;
                            break;
                    }
                    CurrentLogEntry.GetREPSFromString();
                    // The flag and rest arrays are sized to match REPS, which keeps ArraysToString
                    // within bounds.
                    CurrentLogEntry.REPSCOMP = new bool[CurrentLogEntry.REPS.Length];
                    CurrentLogEntry.RESTTAKEN = new int[CurrentLogEntry.REPS.Length];
                    for (int i = 0; i < CurrentLogEntry.REPSCOMP.Length; i++)
                    {
                        CurrentLogEntry.REPSCOMP[i] = false;
                        CurrentLogEntry.RESTTAKEN[i] = 0;
                    }
                    CurrentLogEntry.REST = p.REST;
                    break;
                }
            }
        }

        /// <summary>
        /// Appends the current entry and rewrites the whole log file. With ProgramSetSave true, no
        /// follow-up placeholder is added. Returns false on any exception; by then CurrentLogEntry
        /// may already have been added to Log.
        /// </summary>
        public bool SaveLog(bool ProgramSetSave)
        {
 
            //ADD LOGENTRY TO LOG
            try
            {
                // Refreshes the string fields from the arrays so that what is written below
                // matches the in-memory state.
                CurrentLogEntry.ArraysToString();
                Log.Add(CurrentLogEntry);

                //SETUP NEW ENTRY DETAILS
                if (!ProgramSetSave)
                {              
                    LogEntry newEntry = new LogEntry();
                    // A default entry has one-element arrays, so this gives the strings "0",
                    // "False" and "0". LoadLog can parse these back when the placeholder is read.
                    newEntry.ArraysToString();
                    
                    if (CurrentLogEntry != null)
                    {
                        // Only a completed session gets a follow-up row. Other statuses are saved
                        // as the last row with nothing after them.
                        switch (CurrentLogEntry.Status)
                        {
                            case EntryStatus.Completed:

                                // A finished week 6 day 3 leads to the final test; any other day 3
                                // to the next week's test.
                                if (CurrentLogEntry.WEEKDAY == 3 && CurrentLogEntry.WEEK == 6)
                                {
                                    newEntry.Status = EntryStatus.FinalTest;
                                }
                                else if (CurrentLogEntry.WEEKDAY == 3)
                                    newEntry.Status = EntryStatus.TestRequired;
                                else
                                    newEntry.Status = EntryStatus.New;

                                Log.Add(newEntry);
                                break;
                        }
                    }
                }

              

            //INIT AS LOG OBJECT TO XML
             
                XElement DataItem = new XElement("LOG");
                foreach (LogEntry l in Log)
                {
                    
                    // Element names and order mirror LoadLog. Status is written as its integer
                    // value.
                    DataItem.Add(new XElement("LOGENTRY", new XElement("DAY", l.DAY), new XElement("WEEKDAY", l.WEEKDAY), new XElement("WEEK", l.WEEK), new XElement("REPS", l.REPS_S), new XElement("RESTTAKEN", l.RESTTAKEN_S), new XElement("PROG", l.PROG), new XElement("COMPDATE", l.COMPDATE), new XElement("REPSCOMP", l.REPSCOMP_S), new XElement("STATUS", (int)l.Status), new XElement("REST", l.REST)));
                }
                // Overwrites the file at LogPath with the full list.
                DataItem.Save(LogPath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Rolls the log back so that the chosen week and weekday become the next session, then
        /// saves, rebuilds the calendar and reloads the current entry. Returns false if the save or
        /// any step throws.
        /// </summary>
        public bool ResetLogBack(int WeekNumber, int DayOfWeek)
        {
         
            try
            {
                //IF BACK TO BEGINING, RESET LOG TO NEW WITH FIRST RUN IN CURRENT
                if (WeekNumber == 1 && DayOfWeek == 1)
                {
                    // Starting over discards every row. The lone current entry is a week 1 day 1
                    // test, which SaveLog stores without a placeholder and GetCurrentLogEntry then
                    // takes back unchanged, since the log is empty.
                    Log = new List<LogEntry>();
                    CurrentLogEntry = new LogEntry();
                    CurrentLogEntry.ArraysToString();
                    CurrentLogEntry.Status = EntryStatus.TestRequired;
                    CurrentLogEntry.WEEK = 1;
                    CurrentLogEntry.DAY = 1;
                    CurrentLogEntry.WEEKDAY = 1;
                }
                else
                {
                    //CHECK LOG AGAINST SELECTED WEEK AND DAY DELETE APPROPRIATELY
                    for (int i = 0; i < Log.Count; i++)
                    {
                        // Rows from later weeks are dropped. Stepping i back after each RemoveAt
                        // keeps the next row, which has shifted into slot i, from being skipped.
                        if (Log[i].WEEK > WeekNumber)
                        {
                            Log.RemoveAt(i);
                            i--;
                        }
                        else if (Log[i].WEEK == WeekNumber)
                        {

                            // Within the target week, day 1 removes every row, day 2 keeps only
                            // weekday 1, and any other day keeps weekdays 1 and 2. Example: target
                            // week 2 day 2 keeps all of week 1 plus week 2 weekday 1.
                            switch (DayOfWeek)
                            {
                                case 1:
                                    if (Log[i].WEEKDAY > 0)
                                    {
                                        Log.RemoveAt(i);
                                        i--;
                                    }
                                    break;
                                case 2:
                                    if (Log[i].WEEKDAY > 1)
                                    {
                                        Log.RemoveAt(i);
                                        i--;
                                    }
                                    break;
                                default:
                                    if (Log[i].WEEKDAY > 2)
                                    {
                                        Log.RemoveAt(i);
                                        i--;
                                    }
                                    break;

                            }

                        }
                    }
                }
                //Check if the last currentlogentry will be set to a final test
                if (Log.Count > 0)
                {
                    //Check log count just in case new log
                    if (Log[Log.Count - 1].WEEK == 6 && Log[Log.Count - 1].WEEKDAY == 3)
                    {
                        // A log that now ends on week 6 day 3 keeps the existing current entry,
                        // marked as the final test.
                        CurrentLogEntry.Status = EntryStatus.FinalTest;
                    }
                    else
                    {
                        // The last kept row becomes the current entry again. If it is completed,
                        // SaveLog puts it back followed by a New placeholder, from which
                        // GetCurrentLogEntry derives the chosen day.
                        CurrentLogEntry = Log[Log.Count - 1];
                        Log.RemoveAt(Log.Count - 1);
                    }
                }
                if (SaveLog(false))
                {
                    // The calendar is rebuilt while the placeholder is still the last row of Log,
                    // because its New case reads the row before it. GetCurrentLogEntry then takes
                    // the placeholder off.
                    ResetCalender();
                    GetCurrentLogEntry();
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
                   
        }

        /// <summary>
        /// Fast-forwards the log to the chosen week and weekday by filling in completed sessions
        /// from the plan with every set marked done. It then re-dates them, saves, rebuilds the
        /// calendar and reloads. Any exception, including an empty log, returns false.
        /// </summary>
        public bool ResetLogForward(int WeekNumber, int DayOfWeek)
        {
            //Assumes that the last completed log entry is a first run entry
            try
            {
                //Clear existing log
                
                Log.Clear();
                // Reloading from disk discards in-memory changes, so the last row is the stored
                // pending entry.
                LoadLog();

                //Variables to use in calculations
                int week = 1;
                int day = 1;
                int weekday = 1;
                int prog = 1;
                DateTime currentCompDate = DateTime.Now;

                //If timed out wait for test again set last log entry as first run
                if(Log[Log.Count-1].Status == EntryStatus.TestEntered || Log[Log.Count-1].Status == EntryStatus.TestRequired)
                {
                    //If there's only 1 entry then it's a test done before exercise
                    if(Log.Count == 1)
                    {
                        // A single pending test becomes a completed week 1 day 1 session. It keeps
                        // its level if one was set; otherwise it gets level 1.
                        Log[Log.Count - 1].DAY = 1;
                        Log[Log.Count - 1].WEEK = 1;
                        Log[Log.Count - 1].WEEKDAY = 1;
                        if (Log[Log.Count - 1].PROG > 0)
                            prog = Log[Log.Count - 1].PROG;
                        else
                            Log[Log.Count - 1].PROG = 1;
                        Log[Log.Count - 1].Status = EntryStatus.Completed;
                        Log[Log.Count - 1].COMPDATE = currentCompDate;
                        GetPlan(Log[Log.Count - 1], prog);                 
                    }
                    else
                    {
                        // The pending test takes the slot after the previous row. After weekday 3
                        // it moves to day 1 of the next week, three days later; otherwise it moves
                        // to the next weekday, two days later. Example: previous week 1, weekday
                        // 3, DAY 3 gives week 2, weekday 1, DAY 4.
                        week = Log[Log.Count - 2].WEEK;
                        weekday = Log[Log.Count - 2].WEEKDAY;
                        day = Log[Log.Count - 2].DAY;
                        prog = Log[Log.Count - 2].PROG;
                        currentCompDate = Log[Log.Count - 2].COMPDATE;

                        if (weekday == 3)
                        {
                            week++;
                            weekday = 1;
                            currentCompDate = currentCompDate.AddDays(3);
                        }
                        else
                        {
                            currentCompDate = currentCompDate.AddDays(2);
                            weekday++;
                        }

                        day++;                    
                        Log[Log.Count - 1].DAY = day;
                        Log[Log.Count - 1].WEEK = week;
                        Log[Log.Count - 1].WEEKDAY = weekday;
                        Log[Log.Count - 1].PROG = prog;
                        Log[Log.Count - 1].COMPDATE = currentCompDate;
                        Log[Log.Count - 1].Status = EntryStatus.Completed;
                        GetPlan(Log[Log.Count - 1], prog);
                    }                  
                }
                else if (Log[Log.Count - 1].Status == EntryStatus.New)
                {
                    // DAY 0 marks a bare placeholder, as built by SaveLog, so its position and
                    // level are taken from the previous row.
                    if(Log[Log.Count-1].DAY == 0)
                    {
                        Log[Log.Count - 1].WEEK = Log[Log.Count - 2].WEEK;
                        Log[Log.Count - 1].WEEKDAY = Log[Log.Count - 2].WEEKDAY + 1;
                        Log[Log.Count - 1].DAY = Log[Log.Count - 2].DAY + 1;
                        Log[Log.Count - 1].PROG = Log[Log.Count - 2].PROG;
                    }
                    currentCompDate = Log[Log.Count - 2].COMPDATE;
                    currentCompDate = currentCompDate.AddDays(2);
                    Log[Log.Count - 1].COMPDATE = currentCompDate;
                    Log[Log.Count - 1].Status = EntryStatus.Completed;
                    GetPlan(Log[Log.Count - 1], Log[Log.Count - 1].PROG);
                }

                //Clear current entry string arrays and parse arrays into string for saving
                Log[Log.Count - 1].ArraysToString();

                // Works out the slot after the last row, using the same weekday-3 rollover as
                // above, as the loop's starting point.
                week = Log[Log.Count - 1].WEEK;
                weekday = Log[Log.Count - 1].WEEKDAY;
                day = Log[Log.Count - 1].DAY;
                prog = Log[Log.Count - 1].PROG;
                currentCompDate = Log[Log.Count-1].COMPDATE;
              
                if (weekday == 3)
                {
                    week++;
                    weekday = 1;
                    currentCompDate = currentCompDate.AddDays(3);
                }
                else
                {
                    currentCompDate = currentCompDate.AddDays(2);
                    weekday++;
                }
                day++;

                //Loop that adds data until it reaches the selected day. Final increments the counters once more
                //so that when the save button is pressed next date is at the top of the list
                bool complete = false;
                while (!complete)
                {
                    // Choosing day 1 stops as soon as the target week is reached. A target that
                    // was already passed stops the loop at once.
                    if ((week == WeekNumber && weekday >= DayOfWeek) || week > WeekNumber)
                    {
                        // The check runs before anything is added, so the target slot itself is
                        // never created.
                        complete = true;
                        break;
                    }
                    else
                    {
                        // Each filled-in session is also held in CurrentLogEntry, so after the
                        // loop it refers to the last one added.
                        CurrentLogEntry = new LogEntry();
                        CurrentLogEntry.DAY = day;
                        CurrentLogEntry.WEEK = week;
                        CurrentLogEntry.WEEKDAY = weekday;
                        CurrentLogEntry.PROG = prog;
                        CurrentLogEntry.COMPDATE = currentCompDate;
                        GetPlan(CurrentLogEntry, prog);
                        CurrentLogEntry.ArraysToString();
                        CurrentLogEntry.Status = EntryStatus.Completed;
                        Log.Add(CurrentLogEntry);

                        //UPDATE WEEK AND DAY COUNTERS
                        if (weekday == 3)
                        {
                            week++;
                            weekday = 1;
                            currentCompDate = currentCompDate.AddDays(3);
                        }
                        else
                        {
                            currentCompDate = currentCompDate.AddDays(2);
                            weekday++;
                        }
                        day++;
                    }

                }

                //ADJUST COMPLETE DATES TO BE IN SYNC AS THE PROGS HAVE BEEN COMPLETED
                DateTime dateToCalcFrom = DateTime.Now.AddDays(-2);
                for (int i = Log.Count - 1; i >= 0; i--)
                {
                    Log[i].COMPDATE = dateToCalcFrom;
                    dateToCalcFrom = dateToCalcFrom.AddDays(-2);
                }

                //Remove last entry. This is the target day
                Log.Remove(CurrentLogEntry);
                
                if (SaveLog(false))
                {
                    ResetCalender();
                    GetCurrentLogEntry();
                    return true;
                }
                else
                    return false;
              }
            catch (Exception)
            {
                return false;
            }
          }

        /// <summary>
        /// Removes this app's appointments from the device calendar by their subject prefix and
        /// adds one back for each log row, based on its status. The Outlook session is released in
        /// the finally block on every path. Returns false if any calendar call throws.
        /// </summary>
        private bool ResetCalender()
        {

            OutlookSession session =
         new OutlookSession();
            try
            {
                AppointmentCollection apptItems;
                Appointment appt;

                //Delete items from calendar
                apptItems = session.Appointments.Items;
                for (int i = 0; i < apptItems.Count; i++)
                {
                    appt = apptItems[i];
                    if (appt.Subject.StartsWith("100 Push-ups"))
                    {
                        appt.Delete();
                        // Stepping back re-reads the same index, on the basis that the deleted
                        // item leaves the collection and the next item moves into its slot.
                        i--;
                    }
                }
                
                //Add app entries into calendar
                for (int z = 0; z < Log.Count; z++)
                {
                    switch(Log[z].Status)
                    {
                        case EntryStatus.Completed:
                            appt = session.Appointments.Items.AddNew();
                            appt.Subject = "100 Push-ups - Week " + Log[z].WEEK + " Day " + Log[z].WEEKDAY;
                            // A completed session is shown as a one-hour slot ending at its
                            // completion time.
                            appt.Start = Log[z].COMPDATE.AddHours(-1);
                            appt.End = Log[z].COMPDATE;
                            appt.Duration = new TimeSpan(1, 0, 0);
                            appt.Update();
                            break;
                        case EntryStatus.TestRequired:
                            appt = session.Appointments.Items.AddNew();
                            // With only one row in the log, the pending test is the first run;
                            // otherwise it is a weekly test. Both are booked for the next hour
                            // from now.
                            if (Log.Count > 1)
                            {
                                appt.Subject = "100 Push-ups - End of week test";
                            }
                            else
                            {
                                appt.Subject = "100 Push-ups - First Run";
                            }
                            appt.Start = System.DateTime.Now;
                            appt.End = System.DateTime.Now.AddHours(1);
                            appt.Duration = new TimeSpan(1, 0, 0);
                            appt.Update();
                            break;
                        case EntryStatus.FinalTest:
                            appt = session.Appointments.Items.AddNew();
                            appt.Subject = "100 Push-ups - Final Test";
                            appt.Start = System.DateTime.Now;
                            appt.End = System.DateTime.Now.AddHours(1);
                            appt.Duration = new TimeSpan(1, 0, 0);
                            appt.Update();
                            break;
                        case EntryStatus.New:
                                //LOAD INFORMATION ABOUT LAST LOG ENTRY THAT IS COMPLETED 
                                //AND ADD ENTRIES FROM THERE TO THE END OF THE WEEK
                                
                                int week = Log[Log.Count-2].WEEK;
                                int day = Log[Log.Count - 2].WEEKDAY + 1;
                                DateTime compDate = Log[Log.Count-2].COMPDATE.AddDays(2);
                                //Code to pickup if not first run or in middle of week, adds entries
                                //until end of week
                                for (int i = day; i <= 3; i++)
                                {
                                    appt = session.Appointments.Items.AddNew();
                                    appt.Start = compDate;
                                    appt.End = compDate.AddHours(1);
                                    appt.Subject = "100 Push-ups - Week " + week + " Day" + i.ToString();
                                    compDate = compDate.AddDays(2);
                                    appt.Update();
                                }

                            break;

                    }
                }
                return true;
            }
            catch (Exception)
            {

                session.Dispose();
                return false;

            }
            finally
            {
                session.Dispose();
            }
        }

        /// <summary>
        /// Fills a filled-in entry from the plan row for its week and weekday. Unlike
        /// GetTodaysPlan, it records the session as finished: every set is marked done and its rest
        /// taken equals the plan's rest. A level outside 1–3 keeps whatever REPS_S already held. If
        /// no row matches, the entry is not changed.
        /// </summary>
        private void GetPlan(LogEntry logEntry, int ProgNo)
        {

            foreach (Plan p in PushupPlan)
            {
                if (p.WEEK == logEntry.WEEK && p.DAY == logEntry.WEEKDAY)
                {
                    switch (ProgNo)
                    {
                        case 1:
                            logEntry.REPS_S = p.REPS1;
                            break;
                        case 2:
                            logEntry.REPS_S = p.REPS2;
                            break;
                        case 3:
                            logEntry.REPS_S = p.REPS3;
                            break;
                    }

                    //Get reps
                    logEntry.GetREPSFromString();

                    //Get size of array then create rest and comp arrays
                    //Create arrays and set default settings
                    logEntry.REPSCOMP = new bool[logEntry.REPS.Length];
                    logEntry.RESTTAKEN = new int[logEntry.REPS.Length];
                    logEntry.PROG = ProgNo;
                    logEntry.REST = p.REST;
                    for (int i = 0; i < logEntry.REPSCOMP.Length; i++)
                    {
                        logEntry.REPSCOMP[i] = true;
                        logEntry.RESTTAKEN[i] = logEntry.REST;
                    }
                    break;
                }
            }
        }

   
      }

}
