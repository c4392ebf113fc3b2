/*
 * Pairs a Time with a value kept as a string.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class TimeValue
    {
        public Time Time { get; set; }
        public string Value { get; set; }
    }
}
