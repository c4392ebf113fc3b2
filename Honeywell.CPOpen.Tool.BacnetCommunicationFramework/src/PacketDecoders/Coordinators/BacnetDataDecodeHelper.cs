/*
 * Decodes BACnet primitive values (bit, octet and character strings, lengths, time, date, 64-bit
 * integers, reals, booleans, enums and 32-bit integers) from a BacnetByteData cursor. Each method
 * reads through GetByte, GetByteAndMoveNext and MoveToNextByte, so it works from wherever the
 * cursor stands and leaves it further on. Callers must therefore call these in the order the
 * values sit in the packet. Most methods start on a tag byte, while the date, time and 64-bit
 * decoders first skip bytes before reading. Multi-octet numbers arrive most significant octet
 * first and are stored into reversed arrays before BitConverter turns them into values.
 */
using System;
using System.Text;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    internal static class BacnetDataDecodeHelper
    {
        #region Constants

        /// <summary>
        /// Size of the 32-bit buffers; the word decoders clip any longer tagged length to this many
        /// octets.
        /// </summary>
        private const int WordLength = 4;
        /// <summary>
        /// Masks the low three bits of a tag byte, which BACnet uses for the length, or for the
        /// value in a boolean tag; 5 in this field means an extended length follows.
        /// </summary>
        const int BinaryThreeBits = 7;

        // Tag bytes: tag number in the high nibble, context class 0x08, then 6 opening, 7 closing.
        public const byte OpeningTagStaticNumberAndDataLength0 = 0x0E;
        public const byte ClosingTagStaticNumberAndDataLength0 = 0x0F;
        public const byte ClosingTagStaticNumberAndDataLength2 = 0x2F;
        public const byte ClosingTagStaticNumberAndDataLength3 = 0x3F;
        public const byte ContextTagStaticNumberAndDataLength0 = 0x08;
        public const byte ContextTagStaticNumberAndDataLength1 = 0x18;
        public const byte ContextTagStaticNumberAndDataLength2 = 0x28;
        public const byte ContextTagStaticNumberAndDataLength3 = 0x38;

        /// <summary>
        /// Mask keeping a tag byte's number and class, without its length.
        /// </summary>
        public const byte ContextClassTagAndDataLength0 = 0xF8;

        #endregion

        #region Methods
        public static string DecodeBitString(int bitOctlength, BacnetByteData bacnetByteData)
        {
            int length;
            // Short form: a value of 0 to 4 in the low bits is itself the length. For example, tag
            // 0x82 gives 2 octets, counting the unused-bits octet.
            if ((bacnetByteData.GetByte & BinaryThreeBits) <= 4)
            {
                length = bacnetByteData.GetByteAndMoveNext() & BinaryThreeBits;
            }
            else
            {
                // Extended form: the next octet is the length, unless it is 254, which means two
                // more octets follow.
                bacnetByteData.MoveToNextByte();

                if (bacnetByteData.GetByte <= 253)
                {
                    length = bacnetByteData.GetByteAndMoveNext();
                }
                else
                {
                    bacnetByteData.MoveToNextByte();
                    // Two octets, the high one first.
                    length = (bacnetByteData.GetByteAndMoveNext() << 8) | bacnetByteData.GetByteAndMoveNext();
                }
            }
            StringBuilder stringBuilder = new StringBuilder(length);

            // The first content octet counts the padding bits at the end of the last data octet.
            byte noOfZeroesToAdd = bacnetByteData.GetByteAndMoveNext();

            // The length counts the unused-bits octet, so only length - 1 data octets are expanded
            // into eight '0'/'1' characters each.
            for (int index = 0; index < length - 1; index++)
            {
                string s = Convert.ToString(bacnetByteData.GetByteAndMoveNext(), 2).PadLeft(8, '0');
                stringBuilder.Append(s);
            }

            // Drops the padding bits from the end. For example, length 2, padding 3 and data 0xA0
            // give "10100000" and then "10100". A padding count larger than the text empties it
            // instead of throwing.
            int unusedBits = Math.Min((int)noOfZeroesToAdd, stringBuilder.Length);
            return stringBuilder.Remove((stringBuilder.Length - unusedBits), unusedBits).ToString();
        }

        public static string DecodeOctetString(int bitOctlength, BacnetByteData bacnetByteData)
        {
            int length = 0;

            if ((bacnetByteData.GetByte & BinaryThreeBits) <= WordLength)
            {
                byte longLen = bacnetByteData.GetByte;

                length = bacnetByteData.GetByteAndMoveNext() >> 3;
                length *= 31;
            }
            else
            {
                bacnetByteData.MoveToNextByte();

                if (bacnetByteData.GetByte <= 253)
                {
                    length = bacnetByteData.GetByteAndMoveNext();
                }
                else
                {
                    bacnetByteData.MoveToNextByte();
                    // Two octets, the high one first.
                    length = (bacnetByteData.GetByteAndMoveNext() << 8) | bacnetByteData.GetByteAndMoveNext();
                }
            }

            // Never reads more octets than the caller's limit, even when the tag announces more.
            if (length > bitOctlength)
                length = bitOctlength;

            StringBuilder stringBuilder = new StringBuilder(length);

            for (int index = 0; index < length; index ++)
            {
                byte value = bacnetByteData.GetByteAndMoveNext();
                // Each octet becomes two lowercase hex digits, so 0x0A, 0xFF yields "0aff".
                stringBuilder.AppendFormat("{0:x2}", value);
            }

            return stringBuilder.ToString();
        }

        public static string DecodeCharacterString(int length, BacnetByteData bacnetByteData)
        {
            int actualLength;
            // Same short/extended length decoding as the bit string decoder.
            if ((bacnetByteData.GetByte & BinaryThreeBits) <= 4)
            {
                actualLength = bacnetByteData.GetByteAndMoveNext() & BinaryThreeBits;
            }
            else
            {
                bacnetByteData.MoveToNextByte();

                if (bacnetByteData.GetByte <= 253)
                {
                    actualLength = bacnetByteData.GetByteAndMoveNext();
                }
                else
                {
                    bacnetByteData.MoveToNextByte();
                    // Two octets, the high one first.
                    actualLength = (bacnetByteData.GetByteAndMoveNext() << 8) | bacnetByteData.GetByteAndMoveNext();
                }
            }
            // The encoded length includes the character-set octet read next. For example, tag 0x75
            // then length 6 leaves 5 text octets. A zero length is clamped so the buffer is never
            // negative.
            actualLength--;
            if (actualLength < 0)
            {
                actualLength = 0;
            }

            CharacterSetType charsetType = (CharacterSetType)bacnetByteData.GetByteAndMoveNext();

            byte[] buffer = new byte[actualLength];

            for (int index = 0; index < actualLength; index++)
            {
                buffer[index] = (byte)bacnetByteData.GetByteAndMoveNext();
            }

            string value;
            // The ChrsAnsi set is decoded as UTF-8 bytes.
            if (charsetType == CharacterSetType.ChrsAnsi)
            {
                value = System.Text.Encoding.UTF8.GetString(buffer);

                return value;
            }
            if (charsetType == CharacterSetType.ChrsUcs2)
            {
                // UCS-2 byte order follows the device's EndianType. With no device attached, it
                // falls back to big-endian.
                if (bacnetByteData.device != null && bacnetByteData.device.EndianType == Endian.LittleEndian)
                {
                    value = System.Text.Encoding.Unicode.GetString(buffer);
                }
                else
                {
                    value = System.Text.Encoding.BigEndianUnicode.GetString(buffer);
                }

                return value;
            }

            // Any other character set yields this fixed text instead of an exception, so callers
            // cannot tell it apart from a real string value.
            return "Encoding not supported";
        }

        /// <summary>
        /// Reads a tag's length without consuming its content. The short form leaves the cursor on
        /// the tag byte and the one-octet extended form leaves it on the length octet. The
        /// two-octet form leaves it past both length octets.
        /// </summary>
        public static int DecodeLength(BacnetByteData bacnetByteData)
        {
            if ((bacnetByteData.GetByte & BinaryThreeBits) <= 4)
            {
                return bacnetByteData.GetByte & BinaryThreeBits;
            }
            bacnetByteData.MoveToNextByte();

            if (bacnetByteData.GetByte <= 253)
            {
                return bacnetByteData.GetByte;
            }
            bacnetByteData.MoveToNextByte();
            byte[] dataContent = new byte[WordLength];
            dataContent[0] = 0;
            dataContent[1] = bacnetByteData.GetByteAndMoveNext();
            dataContent[2] = 0;
            dataContent[3] = 0;
            dataContent[0] = bacnetByteData.GetByteAndMoveNext();
            return BitConverter.ToInt32(dataContent, 0);
        }

        public static Time DecodeTimeString(BacnetByteData bacnetByteData)
        {
            // Skips the tag byte. The next four octets are hour, minute, second and hundredths, in
            // that order.
            bacnetByteData.MoveToNextByte();
            var time = new Time
            {
                Hour = bacnetByteData.GetByteAndMoveNext(),

                Minute = bacnetByteData.GetByteAndMoveNext(),

                Second = bacnetByteData.GetByteAndMoveNext(),

                Hundredths = bacnetByteData.GetByteAndMoveNext()
            };

            return time;
        }

        public static Date DecodeDateString(BacnetByteData bacnetByteData)
        {
            // Skips the tag byte, then reads year, month, day and day of week in wire order.
            bacnetByteData.MoveToNextByte();
            var year = (ushort) bacnetByteData.GetByteAndMoveNext();
            // The year octet is an offset from 1900. A byte is at most 255, so the offset is
            // always added; for example, 124 becomes 2024.
            if (year < 1900) year += 1900;
            var month = bacnetByteData.GetByteAndMoveNext();
            var day = bacnetByteData.GetByteAndMoveNext();
            var dow = bacnetByteData.GetByteAndMoveNext();
            var date = new Date
                       {
                           Year = year,
                           Month = month,
                           Dow = dow,
                           Day = day
                       };

            return date;
        }

        /// <summary>
        /// Skips two leading bytes, then reads exactly eight octets most significant first. Storing
        /// them from index 7 down puts the low octet at index 0 for BitConverter.
        /// </summary>
        public static long DecodeSignedDouble(BacnetByteData bacnetByteData)
        {
            //Discard APPL length
            bacnetByteData.MoveToNextByte();
            //Discard app Tag
            bacnetByteData.MoveToNextByte();
            byte[] value = new byte[8];
            for (int index = 7; index >= 0; index--)
            {
                value[index] = bacnetByteData.GetByteAndMoveNext();
            }

            return BitConverter.ToInt64(value, 0);
        }

        public static ulong DecodeUnsignedDouble(BacnetByteData bacnetByteData)
        {
            // Same eight-octet layout as DecodeSignedDouble, read as unsigned.
            byte[] bitStreamValue = new byte[8];
            //Discard APPL length
            bacnetByteData.MoveToNextByte();
            //Discard app Tag
            bacnetByteData.MoveToNextByte();
            for (int index = 7; index >= 0; index--)
            {
                bitStreamValue[index] = bacnetByteData.GetByteAndMoveNext();
            }

            return BitConverter.ToUInt64(bitStreamValue, 0);
        }

        /// <summary>
        /// An enumerated value is encoded like an unsigned integer, so this decodes it the same
        /// way.
        /// </summary>
        public static uint DecodeEnum(BacnetByteData bacnetByteData)
        {
            return DecodeUnsignedWord(bacnetByteData);
        }

        public static float DecodeReal(BacnetByteData bacnetByteData)
        {
            // The tag's low bits give the octet count. A zero count returns 0 without reading
            // content, and any count above 4 is cut to 4.
            int length = bacnetByteData.GetByteAndMoveNext() & BinaryThreeBits;
            byte[] value = new byte[4];
            if (length == 0)
            {
                return 0.0f;
            }
            if (length > 4)
            {
                length = 4;
            }

            // Octets arrive most significant first and are stored in reverse, so a normal 4-octet
            // real lands ready for BitConverter.ToSingle.
            for (int index = length - 1; index >= 0; index--)
            {
                value[index] = bacnetByteData.GetByteAndMoveNext();
            }

            return BitConverter.ToSingle(value, 0);
        }

        public static int DecodeInt(BacnetByteData bacnetByteData)
        {
            return DecodeSignedWord(bacnetByteData);
        }

        public static uint DecodeUint(BacnetByteData bacnetByteData)
        {
            return DecodeUnsignedWord(bacnetByteData);
        }

        public static bool DecodeBool(BacnetByteData bacnetByteData)
        {
            // A BACnet application boolean carries its value in the tag's low bits and has no
            // content octets. Only 1 is true, and any other value is false.
            if ((bacnetByteData.GetByteAndMoveNext() & BinaryThreeBits) == 1)
            {
                return true;
            }

            return false;
        }

        public static uint DecodeUnsignedWord(BacnetByteData bacnetByteData)
        {
            // Unsigned integers use the minimal number of octets. For example, tag 0x22 followed
            // by 0x01 0x2C stores value[1]=0x01 and value[0]=0x2C, giving 300.
            byte length = (byte)(bacnetByteData.GetByteAndMoveNext() & BinaryThreeBits);
            byte[] value = new byte[4];
            // A zero length consumes only the tag and yields 0.
            if (length == 0)
            {
                return 0;
            }
            // Longer encodings are cut to four octets; only these are consumed, and the rest stay
            // under the cursor.
            if (length > 4)
            {
                length = 4;
            }

            for (int index = length - 1; index >= 0; index--)
            {
                value[index] = bacnetByteData.GetByteAndMoveNext();
            }

            return BitConverter.ToUInt32(value, 0);
        }

        public static int DecodeSignedWord(BacnetByteData bacnetByteData)
        {
            // Same length handling as DecodeUnsignedWord, but the result is sign-extended.
            int length = bacnetByteData.GetByteAndMoveNext() & BinaryThreeBits;
            byte[] value = new byte[4];
            if (length == 0)
            {
                return 0;
            }
            if (length > 4)
            {
                length = 4;
            }
            for (int index = length - 1; index >= 0; index--)
            {
                value[index] = bacnetByteData.GetByteAndMoveNext();
            }
            // The octets not sent take the sign of the highest octet sent.
            for (int index = length; index < 4; index++)
            {
                // The highest octet read sits at value[length - 1]. For example, a single octet
                // 0xFE is padded with 0xFF octets and gives -2, while 0x7F is padded with zeros
                // and gives 127.
                value[index] = (byte)(value[length - 1] >= 0x80 ? 0xff : 0);
            }

            return BitConverter.ToInt32(value, 0);
        }

        #endregion
    }
}
