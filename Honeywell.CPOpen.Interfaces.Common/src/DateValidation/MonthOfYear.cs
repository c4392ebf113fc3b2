using System;

namespace Honeywell.CPOpen.Interfaces.Common.DateValidation
{
    /// <summary>
    /// Enumeration of month of year
    /// </summary>
    public enum MonthOfYear
    {

        /// <summary>
        /// all month
        /// </summary>
        EveryMonth,

        /// <summary>
        /// January
        /// </summary>
        January,

        /// <summary>
        /// Febraray
        /// </summary>
        Febraray,

        /// <summary>
        /// March
        /// </summary>
        March,

        /// <summary>
        /// April
        /// </summary>
        April,

        /// <summary>
        /// May
        /// </summary>
        May,

        /// <summary>
        /// June
        /// </summary>
        June,

        /// <summary>
        /// July
        /// </summary>
        July,

        /// <summary>
        /// August
        /// </summary>
        August,

        /// <summary>
        /// September
        /// </summary>
        September,

        /// <summary>
        /// October
        /// </summary>
        October,

        /// <summary>
        /// November
        /// </summary>
        November,

        /// <summary>
        /// December
        /// </summary>
        December,

        /// <summary>
        /// all odd month
        /// </summary>
        EveryOddMonth,

        /// <summary>
        /// all even month
        /// </summary>
        EveryEvenMonth
    };

    /// <summary>
    /// Enum of month recursive choice
    /// </summary>
    public enum MonthRecursiveChoice
    {
        /// <summary>
        /// Invalid choice
        /// </summary>
        InvalidMonthChoice = 0,

        /// <summary>
        /// every month
        /// </summary>
        EveryMonth = 1,

        /// <summary>
        /// every odd month
        /// </summary>
        EveryOddMonth = 2,

        /// <summary>
        /// every even month
        /// </summary>
        EveryEvenMonth = 3
    }

    /// <summary>
    /// Enum of Recuring types
    /// </summary>
    public enum RecursiveType
    {
        /// <summary>
        /// Implicit values are Day 0, EveryMonth 1, EveryOddMonth 2, EveryEvenMonth 3, Year 4 and
        /// SpecificDate 5. The three month members match MonthRecursiveChoice by number but not
        /// MonthOfYear. There EveryMonth is 0, January to December are 1 to 12, and the odd and
        /// even choices are 13 and 14.
        /// </summary>
        Day,
        EveryMonth,
        EveryOddMonth,
        EveryEvenMonth,
        Year,
        /// <summary>
        /// Reordering members here would put them out of step with MonthRecursiveChoice.
        /// </summary>
        SpecificDate,
    }
}
