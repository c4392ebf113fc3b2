/*
 * Holds a week-of-month, month and day-of-week triple as plain, unchecked integers.
 */
namespace Honeywell.CPOpen.Interfaces.Common.DateValidation
{
    public class RecurringDatesDto
    {
        public int WeekofMonth { get; set; }
        public int MonthofYear { get; set; }
        public int DayofWeek { get; set; }
    }
}
