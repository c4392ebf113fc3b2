using System;
using System.Globalization;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// Converts the loosely typed values of entity properties for the screens.
    /// </summary>
    public static class TypeCast
    {
        /// <summary>
        /// The value as text; empty for null.
        /// </summary>
        public static string ToString(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value as a whole number; 0 for null.
        /// </summary>
        public static int ToInt(object value)
        {
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number as an unsigned one (a BACnet property id).
        /// </summary>
        public static uint ToUInt(this int value)
        {
            return (uint)value;
        }
    }
}
