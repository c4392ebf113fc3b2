using System;

namespace Honeywell.CPOpen.Interfaces.Common.DateValidation
{
    /// <summary>
    /// Enum of Week of month
    /// </summary>
    public enum EWeekofMonth
    {
        First = 1,

        Second = 2,

        Third = 3,

        Fourth = 4,

        Fifth = 5, 

        Last = 6,

        Every = 7
    };

    /// <summary>
    /// Enum of day of week
    /// </summary>
    public enum EDayofWeek
    {
        Monday = 1,

        Tuesday = 2,

        Wednesday = 3,

        Thursday = 4,

        Friday = 5,

        Saturday = 6,

        /// <summary>
        /// Sunday 0 to Saturday 6 matches System.DayOfWeek numbering. 7 is unused and Week is 8.
        /// </summary>
        Sunday = 0,

        Week = 8
    };
}
