/*
 * Holds a priority, an IsCalendarReference flag, an inline CalendarEntry, a calendar object id and
 * a TimeValue list. Nothing ties the flag to the fields.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class SpecialEvent
    {
        public long Priority { get; set; }
        public bool IsCalendarReference { get; set; }
        public CalendarEntry CalendarEntry { get; set; }
        public uint CalendarObjectId { get; set; }
        public IList<TimeValue> TimeValues { get; set; }
    }
}
