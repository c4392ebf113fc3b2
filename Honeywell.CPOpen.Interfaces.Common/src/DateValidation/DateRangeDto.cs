/*
 * Carries a date range as strings, plus daily, yearly and monthly repeat choices, with no
 * validation of its own.
 */
namespace Honeywell.CPOpen.Interfaces.Common.DateValidation
{
    public class DateRangeDto
    {
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public bool RepeatEveryDay { get; set; }
        public bool RepeatEveryYear { get; set; }
        public MonthRecursiveChoice RepeatMonth { get; set; }
    }
}
