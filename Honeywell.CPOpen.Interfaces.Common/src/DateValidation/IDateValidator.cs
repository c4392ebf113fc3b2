namespace Honeywell.CPOpen.Interfaces.Common.DateValidation
{
    /// <summary>
    /// interface for schedule validator
    /// </summary>
    public interface IDateValidator
    {
        /// <summary>
        /// Check specific date contained in the given dateRange
        /// </summary>
        /// <param name="startDate">Start date</param>
        /// <param name="endDate">End date</param>
        /// <param name="specificDate">Specific date</param>
        /// <returns>True if specific date is contained in the given date range</returns>
        bool CompareSpecificDatewithDateRange(string startDate, string endDate, string specificDate); 

        /// <summary>
        /// Compares two date range
        /// </summary>
        /// <param name="firstStartTime">Start time of first event</param>
        /// <param name="firstEndTime">End time of first event</param>
        /// <param name="secondStartTime">Start time of second event</param>
        /// <param name="secondEndTime">End time second event</param>
        /// <returns>True if both the event overlap</returns>
        bool CompareDateRangewithDateRange(string firstStartTime, string firstEndTime, string secondStartTime, string secondEndTime);

        /// <summary>
        /// Compare specific dates
        /// </summary>
        /// <param name="startDate1">first specific date</param>
        /// <param name="startDate2">Second specific date</param>
        /// <returns>True if both the specific dates are equal</returns>
        bool CompareSpecificDatewithSpecificDate(string startDate1, string startDate2); 

        /// <summary>
        /// Compare recuring dates
        /// </summary>
        /// <param name="recurringDatesDtoA">First recuring date</param>
        /// <param name="recurringDatesDtoB">Second recuring date</param>
        /// <returns>True if both the dates are equal</returns>
        bool CompareRecurringDates(RecurringDatesDto recurringDatesDtoA, RecurringDatesDto recurringDatesDtoB);

        /// <summary>
        /// Compare the DateRange with recurring date
        /// </summary>
        /// <param name="dateRangeDto">Specific date range rto validate</param>
        /// <param name="recurringDatesDto">Recurring date object</param>
        /// <param name="dateType">Indicates weather the recurring dates is a default or exception date</param>
        /// <returns>True if specific date range overlapped with recurring dates</returns>
        bool CompareRecurringDateRange(DateRangeDto dateRangeDto, RecurringDatesDto recurringDatesDto, int dateType);
    }
}
