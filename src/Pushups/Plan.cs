/*
 * One plan row: for a WEEK and a DAY within it, one comma-joined rep list for each of the three
 * program levels, plus the rest value.
 */
namespace pushups
{
    public class Plan
    {
        public int DAY { get; set; }
        public int WEEK { get; set; }
        public string REPS1 { get; set; }
        public string REPS2 { get; set; }
        public string REPS3 { get; set; }
        public int REST { get; set; }
       
        public Plan() { }

        public Plan(int day, int week, string reps1, string reps2, string reps3, int rest)
        {
            this.DAY = day;
            this.REPS1 = reps1;
            this.REPS2 = reps2;
            this.REPS3 = reps3;
            this.REST = rest;
            this.WEEK = week;
        }
    
    }
   
}
