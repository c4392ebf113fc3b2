/*
 * Holds one event summary: object id, event state, notify type, transition strings, and per-slot
 * priorities and timestamps.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    public class frEventSummary
    {
        public frEventSummary()
        {
            // Both arrays are created with three slots. The TimeStamp slots start null and the
            // priorities start at 0 until filled.
            timestamp = new TimeStamp[3];
            eventpriorities = new uint[3];
        }
        public uint objid { get; set; }
        public uint[] eventpriorities { get; set; }
        public TimeStamp[] timestamp { get; set; }
        public uint eventstate { get; set; }
        public string transitionsacked { get; set; }
        public string transitionbits { get; set; }
        public uint notifytype { get; set; }
    }
}
