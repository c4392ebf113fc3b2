/*
 * Holds an object id, an event state and a transitionsacked string.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    public class frAlarmSummary
    {
        public uint objid { get; set; }
        public uint eventstate { get; set; }
        public string transitionsacked { get; set; }
    }
}
