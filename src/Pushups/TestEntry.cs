/*
 * Holds one fitness test: when it was taken, the reps done, the program number, the plan week, the
 * running week and a final-week flag.
 */
using System;

namespace Pushups
{
    public class TestEntry
    {
        public DateTime TestDate { get; set; }
        public int Reps { get; set; }
        public int ProgramNo { get; set; }
        public short ProgWeek { get; set; }
        public short CurrentWeek { get; set; }
        public bool FinalWeek { get; set; }

        public TestEntry() { }

        /// <summary>
        /// progWeek comes before currentWeek in the arguments.
        /// </summary>
        public TestEntry(DateTime testDate, int reps, int progNo, short progWeek, short currentWeek, bool finalWeek)
        {
            this.TestDate = testDate;
            this.Reps = reps;
            this.ProgramNo = progNo;
            this.CurrentWeek = currentWeek;
            this.ProgWeek = progWeek;
            this.FinalWeek = finalWeek;
        }
    }
}
