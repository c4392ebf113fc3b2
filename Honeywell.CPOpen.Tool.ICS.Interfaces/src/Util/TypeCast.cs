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
        public static int ToInt(this object value)
        {
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value as a whole number; tells through status whether it could be read as one.
        /// </summary>
        public static int ToInt(object value, out bool status)
        {
            status = int.TryParse(ToString(value), NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
            return result;
        }

        /// <summary>
        /// The value as a float; 0 for null or text that is no number.
        /// </summary>
        public static float ToFloat(this object value)
        {
            return (float) ToDouble(value);
        }

        /// <summary>
        /// The value as a double; 0 for null or text that is no number.
        /// </summary>
        public static double ToDouble(this object value)
        {
            double.TryParse(ToString(value), NumberStyles.Float, CultureInfo.InvariantCulture, out double result);
            return result;
        }

        /// <summary>
        /// A bit string ("10", first bit first) or a number as a byte; 0 for anything else.
        /// </summary>
        public static byte ToByte(this object value)
        {
            var text = ToString(value);
            if (text.Length > 0 && text.Length <= 8 && text.Trim('0', '1').Length == 0 && !(value is byte || value is int))
            {
                return Convert.ToByte(text, 2);
            }

            byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out byte result);
            return result;
        }

        /// <summary>
        /// The eight bits of the byte, the most significant first.
        /// </summary>
        public static bool[] ByteToBoolArray(this byte value)
        {
            var bits = new bool[8];
            for (var i = 0; i < 8; i++)
            {
                bits[i] = (value & (0x80 >> i)) != 0;
            }

            return bits;
        }

        /// <summary>
        /// "true"/"1" (any case) as true, anything else as false.
        /// </summary>
        public static bool ToBool(this object value)
        {
            var text = ToString(value).Trim();
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The same as ToBool, for values read as text.
        /// </summary>
        public static bool StringToBool(object value)
        {
            return ToBool(value);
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
