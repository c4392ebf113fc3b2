/*
 * Combines a Date and a Time. Inside this namespace the class hides System.DateTime.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class DateTime
    {
        public Date Date { get; set; }
        public Time Time { get; set; }
    }
}
