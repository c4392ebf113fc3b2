/*
 * Holds a list of frEventSummary entries together with the MoreToCome flag.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    public class EventSummaryInformation
    {
        public IList<frEventSummary> EventList { get; set; }
        public bool MoreToCome { get; set; }
    }
}
