/*
 * Holds year, month, day and Dow values as ints, with no range checks.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    public class Date
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
        public int Dow { get; set; }
    }
}
