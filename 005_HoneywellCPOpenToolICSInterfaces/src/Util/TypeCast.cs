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
        /// The value as a whole number, with whether it was one; 0 and false for null or other text.
        /// </summary>
        public static int ToInt(object value, out bool status)
        {
            int result;
            status = int.TryParse(ToString(value), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// The value as a byte; 0 for null.
        /// </summary>
        public static byte ToByte(object value)
        {
            return value == null ? (byte)0 : Convert.ToByte(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The eight bits of a byte, the most significant first.
        /// </summary>
        public static bool[] ByteToBoolArray(byte value)
        {
            var bits = new bool[8];
            for (var i = 0; i < 8; i++)
            {
                bits[i] = (value & (0x80 >> i)) != 0;
            }

            return bits;
        }

        /// <summary>
        /// True for "true" in any case (as the BACnet layer writes TRUE) or "1".
        /// </summary>
        public static bool StringToBool(object value)
        {
            var text = ToString(value);
            return text == "1" || string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A flag read as "1"/"0" or "true"/"false".
        /// </summary>
        public static bool ToBool(object value)
        {
            return StringToBool(value);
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
