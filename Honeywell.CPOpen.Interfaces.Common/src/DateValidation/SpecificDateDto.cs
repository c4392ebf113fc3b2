/*
 * Holds one date string with its repeat options, which the constructor fixes; only RepeatMonth
 * stays publicly settable afterwards.
 */
namespace Honeywell.CPOpen.Interfaces.Common.DateValidation
{
    public class SpecificDateDto
    {
        /// <summary>
        /// This overload sets the boolean monthly flag and leaves RepeatMonth at its enum default.
        /// </summary>
        public SpecificDateDto(string specificDate, bool repeatsEveryDay, bool repeatsEveryMonth, bool repeatsEveryYear)
        {
            SpecificDate = specificDate;
            RepeatsEveryDay = repeatsEveryDay;
            RepeatsEveryMonth = repeatsEveryMonth;
            RepeatsEveryYear = repeatsEveryYear;
        }

        /// <summary>
        /// This overload sets RepeatMonth and leaves RepeatsEveryMonth false, so readers must check
        /// the property that matches the constructor used.
        /// </summary>
        public SpecificDateDto(string specificDate, bool repeatsEveryDay, MonthRecursiveChoice repeatsEveryMonth, bool repeatsEveryYear)
        {
            SpecificDate = specificDate;
            RepeatsEveryDay = repeatsEveryDay;
            RepeatMonth = repeatsEveryMonth;
            RepeatsEveryYear = repeatsEveryYear;
        }

        public string SpecificDate { get; private set; }
        public bool RepeatsEveryDay { get; private set; }
        public bool RepeatsEveryMonth { get; private set; }
        public MonthRecursiveChoice RepeatMonth { get; set; }
        public bool RepeatsEveryYear { get; private set; }
    }
}
