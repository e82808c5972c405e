/*
 * Holds one session of the log: its place in the program (a running DAY count, WEEK and WEEKDAY),
 * the target reps per set, the rest value, per-set completion and rest taken, and a status. Each
 * array has a comma-joined string twin, and the XML file stores only the strings. The parse
 * methods rebuild the arrays from the strings, and ArraysToString writes them back. The two forms
 * must be brought into step after loading and before saving.
 */
using System;


namespace pushups
{
    public class LogEntry
    {
        public int DAY { get; set; }
        public int WEEK { get; set; }
        public int WEEKDAY { get; set; }
        public int[] REPS { get; set; }    
        public int REST { get; set; }
        public int[] RESTTAKEN { get; set; }
        public bool[] REPSCOMP { get; set; }
        public int PROG { get; set; }
        public DateTime COMPDATE { get; set; }
        public EntryStatus Status { get; set; }
        public string REPS_S { get; set; }
        public string RESTTAKEN_S { get; set; }
        public string REPSCOMP_S { get; set; }

        /// <summary>
        /// One-element arrays let ArraysToString produce parseable "0", "False" and "0" strings for
        /// a blank placeholder. The date is a fixed early value.
        /// </summary>
        public LogEntry()
        {
            this.DAY = 0;
            this.WEEKDAY = 0;
            this.WEEK = 0;
            this.REPS = new int[1];
            this.REST = 0;
            this.RESTTAKEN = new int[1];
            this.REPSCOMP = new bool[1];
            this.PROG = 0;
            this.COMPDATE = new DateTime(1900, 01, 01);
            this.Status = EntryStatus.New;

        }

        /// <summary>
        /// Sets only the arrays; the string twins stay null until ArraysToString runs.
        /// </summary>
        public LogEntry(int day, int weekDay, int week, int[] reps, int rest,  
            int[] resttaken, bool[] repscomp, int prog, DateTime compdate, EntryStatus status)
        {
            this.DAY = day;
            this.WEEKDAY = weekDay;
            this.WEEK = week;
            this.REPS = reps;
            this.REST = rest;
            this.RESTTAKEN = resttaken;
            this.REPSCOMP = repscomp;
            this.PROG = prog;
            this.COMPDATE = compdate;
            this.Status = status;
        }

        /// <summary>
        /// Sets only the strings; the arrays stay as the property defaults until the parse methods
        /// run.
        /// </summary>
        public LogEntry(int day, int weekDay, int week, string reps, int rest,
            string resttaken, string repscomp, int prog, DateTime compdate, EntryStatus status)
        {
            this.DAY = day;
            this.WEEK = week;
            this.WEEKDAY = weekDay;
            this.REPS_S = reps;
            this.REST = rest; 
            this.RESTTAKEN_S = resttaken;
            this.REPSCOMP_S = repscomp;
            this.PROG = prog;
            this.COMPDATE = compdate;
            this.Status = status;
        }

        public void GetREPSFromString(string reps)
        {
            this.REPS_S = reps;
            GetREPSFromString();
        }

        /// <summary>
        /// Example: "10,12,8" becomes [10, 12, 8]. An empty string splits to one empty token, so
        /// Int32.Parse throws, as it does for any non-numeric token.
        /// </summary>
        public void GetREPSFromString()
        {
            string[] strReps = REPS_S.Split(',');
            REPS = new int[strReps.Length];

            for (int i = 0; i < strReps.Length; i++)
            {
                REPS[i] = Int32.Parse(strReps[i]);
            }

        }

        public void GetRESTTAKENFromString(string restTaken)
        {
            this.RESTTAKEN_S = restTaken;
            GetRESTTAKENFromString();
        }
        public void GetRESTTAKENFromString()
        {
            string[] strRest = RESTTAKEN_S.Split(',');
            RESTTAKEN = new int[strRest.Length];
            for (int i = 0; i < strRest.Length; i++)
            {
                RESTTAKEN[i] = Int32.Parse(strRest[i]);
            }

        }

        public void GetREPSCOMPFromString(string respComp)
        {
            this.REPSCOMP_S = respComp;
            GetREPSCOMPFromString();
        }
        /// <summary>
        /// bool.Parse accepts the "True" and "False" text that bool.ToString writes in
        /// ArraysToString.
        /// </summary>
        public void GetREPSCOMPFromString()
        {
            string[] strrepscomp = REPSCOMP_S.Split(',');
            REPSCOMP = new bool[strrepscomp.Length];

            for (int i = 0; i < strrepscomp.Length; i++)
            {
                REPSCOMP[i] = bool.Parse(strrepscomp[i]);
            }

        }

        /// <summary>
        /// Iterates over REPS.Length, so RESTTAKEN and REPSCOMP must be at least that long. REPS
        /// needs at least one element, because the strings start as null and are only built inside
        /// the loop. Example: REPS [10, 12], REPSCOMP [true, false] and RESTTAKEN [60, 0] give
        /// "10,12", "True,False" and "60,0".
        /// </summary>
        public void ArraysToString()
        {
            this.REPS_S = null;
            this.REPSCOMP_S = null;
            this.RESTTAKEN_S = null;
            for (int z = 0; z < this.REPS.Length; z++)
            {
                this.RESTTAKEN_S += this.RESTTAKEN[z].ToString() + ",";
                this.REPSCOMP_S += this.REPSCOMP[z].ToString() + ",";
                this.REPS_S += this.REPS[z].ToString() + ",";
            }
            this.RESTTAKEN_S = this.RESTTAKEN_S.TrimEnd(',');
            this.REPSCOMP_S = this.REPSCOMP_S.TrimEnd(',');
            this.REPS_S = this.REPS_S.TrimEnd(',');
        }
    }
}
