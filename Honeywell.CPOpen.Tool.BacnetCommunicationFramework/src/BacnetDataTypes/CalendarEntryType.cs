namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    /// <summary>
    /// The values reuse the ApplicationDatatypes numbers for date, date range and week-n-day.
    /// </summary>
    enum CalendarEntryType
    {
        /// <summary>
        /// Calendar entry is date.
        /// </summary>
        SpecificDate = 12,

        /// <summary>
        /// Calendar entry is date range.
        /// </summary>
        DateRange = 30,

        /// <summary>
        /// Calendar entry is recurring date.
        /// </summary>
        RecurringDate = 43
    }
}
