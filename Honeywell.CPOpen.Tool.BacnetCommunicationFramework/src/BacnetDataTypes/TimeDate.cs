/*
 * Flattens time and date into one object: hour through hundredths, year, month, day, weekday, and
 * the Dst and Utcoffset values. All are unvalidated ints set by callers.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class TimeDate
    {
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Second { get; set; }
        public int Hundredths { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
        public int Weekday { get; set; }
        public int Dst { get; set; }
        public int Utcoffset { get; set; }
    }
}
