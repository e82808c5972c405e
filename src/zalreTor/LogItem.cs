/*
 * Holds one list entry's three text lines, which FlickPanel draws in bold 10, then 9 and 8 point.
 */
namespace zalreTor
{
    public class LogItem
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }

        public LogItem()
        {

        }

        public LogItem(string l1, string l2, string l3)
        {
            Line1 = l1;
            Line2 = l2;
            Line3 = l3;
        }
    }

}
