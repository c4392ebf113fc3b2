/*
 * Holds a Type value together with a sequence number, a Time and a Date. Nothing enforces which of
 * them applies.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    public class TimeStamp
    {
        public int Type { get; set; }
        public ulong Sequence { get; set; }
        public Time Time { get; set; }
        public Date Date { get; set; }
    }
}
