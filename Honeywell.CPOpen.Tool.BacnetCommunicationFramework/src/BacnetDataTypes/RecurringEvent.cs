/*
 * Holds the month, week and weekday values of a recurring pattern, unchecked.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class RecurringEvent
    {
        public int Month { get; set; }
        public int Week { get; set; }
        public int WeekDay { get; set; }
    }
}
