/*
 * Holds one calendar entry: a type value, start and end dates, and a recurring-event pattern, all
 * settable.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class CalendarEntry
    {
        public CalendarEntryType Type { get; set; }
        public Date StartDate { get; set; }
        public Date EndDate { get; set; }

        public RecurringEvent RecurringEvent { get; set; }
    }
}
