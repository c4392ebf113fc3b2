/*
 * Pairs a start Date and an end Date, and does not enforce their order.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class DateRange
    {
        public Date StartDate { get; set; }
        public Date EndDate { get; set; }
    }
}
