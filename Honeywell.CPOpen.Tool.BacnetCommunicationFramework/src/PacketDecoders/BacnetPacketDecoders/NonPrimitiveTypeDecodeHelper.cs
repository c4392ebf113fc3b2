/*
 * Decodes compound BACnet values (special events, time-value pairs, calendar entries, recurring
 * day patterns and time stamps) from a shared BacnetByteData cursor. Each method starts at the
 * cursor's current byte and leaves the cursor after what it consumed, so calls chain:
 * DecodeSpecialEvent calls DecodeCalendarEntry and then DecodeTimeValue repeatedly, and
 * DecodeCalendarEntry calls DecodeRecurringEvent. An unexpected marker byte makes
 * DecodeSpecialEvent, DecodeTimeValue and DecodeCalendarEntry return null and DecodeTimeStamp
 * return -1, with the cursor left where decoding stopped.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BacnetDataTypes;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;
    internal static class NonPrimitiveTypeDecodeHelper
    {
        /// <summary>
        /// Reads a length and then copies that many bytes into the result. When the low three bits
        /// of the current byte are 4 or less, they are the length and that byte is consumed; for
        /// example, 0x83 gives 3. Otherwise the byte is skipped, and the next byte, if it is 253 or
        /// less, holds the length.
        /// </summary>
        internal static byte[] DecodeRecurringEvent(BacnetByteData bacnetData, int bitOctlength)
        {
            int daysOfWeekLength;
            if ((bacnetData.GetByte & 7) <= 4)
            {
                daysOfWeekLength = bacnetData.GetByteAndMoveNext() & 7;
            }
            else
            {
                bacnetData.MoveToNextByte();
                if (bacnetData.GetByte <= 253)
                {
                    daysOfWeekLength = bacnetData.GetByteAndMoveNext();
                }
                else
                {
                    bacnetData.MoveToNextByte();
                    daysOfWeekLength = BitConverter.ToInt32(new[] { bacnetData.GetByteAndMoveNext(), bacnetData.GetByteAndMoveNext() }, 0);
                }
            }

            // Clamping keeps the copy within the caller's limit: an encoded length of 5 with
            // bitOctlength 3 copies 3 bytes and leaves the other two unread.
            daysOfWeekLength = daysOfWeekLength > bitOctlength ? bitOctlength : daysOfWeekLength;
            var daysOfWeek = new byte[daysOfWeekLength];
            for (int i = 0; i < daysOfWeekLength; i++)
            {
                byte val = bacnetData.GetByteAndMoveNext();
                daysOfWeek[i] = val;
            }

            return daysOfWeek;
        }

        /// <summary>
        /// A non-null result means the whole structure was consumed, from the leading 14 or 28
        /// through the priority. TimeValues is created up front so it is empty, not null, when no
        /// time values follow.
        /// </summary>
        internal static SpecialEvent DecodeSpecialEvent(BacnetByteData bacnetData, int length)
        {
            var specialEvent = new SpecialEvent();
            specialEvent.TimeValues = new List<TimeValue>();
            // Byte 14 introduces an inline calendar entry that must be closed by byte 15, and byte
            // 28 introduces a calendar object id.
            if (bacnetData.GetByte == 14)
            {
                bacnetData.MoveToNextByte();
                specialEvent.IsCalendarReference = false;
                specialEvent.CalendarEntry = DecodeCalendarEntry(bacnetData, length);
                if (specialEvent.CalendarEntry == null)
                {
                    return null;
                }

                if (bacnetData.GetByteAndMoveNext() != 15)
                {
                    return null;
                }
            }
            else if (bacnetData.GetByte == 28)
            {
                specialEvent.IsCalendarReference = true;
                // The 28 byte is not skipped here; DecodeUnsignedWord starts from it, as the
                // priority read at byte 57 below does.
                specialEvent.CalendarObjectId = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
            }
            else
            {
                return null;
            }

            if (bacnetData.GetByteAndMoveNext() != 46)
            {
                return null;
            }

            // Collects time values until the length limit is reached or DecodeTimeValue returns
            // null, which happens when the current byte is not 180, such as at the closing 47.
            while (bacnetData.NextSeekIndex < length)
            {
                var timeValue = DecodeTimeValue(bacnetData, length);
                if (timeValue == null)
                {
                    break;
                }

                specialEvent.TimeValues.Add(timeValue);
            }

            // The bound check runs first so the closing byte is never read at or past length; if
            // the loop ran to the limit, the event is rejected.
            if (bacnetData.NextSeekIndex >= length || bacnetData.GetByteAndMoveNext() != 47)
            {
                return null;
            }
            if (bacnetData.GetByte != 57)
            {
                return null;
            }

            specialEvent.Priority = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
            return specialEvent;
        }

        /// <summary>
        /// Requires byte 180 before the time, then decodes one primitive value whose type is the
        /// high nibble of the next byte (0x44 gives 4). A null value is stored as the text "NULL",
        /// other values are converted to the decoder's reported PropertyDataType and stored as
        /// their string form, and an unsupported type leaves Value unset.
        /// </summary>
        internal static TimeValue DecodeTimeValue(BacnetByteData bacnetData, int length)
        {
            var primitiveType = new PrimitiveTypeDecodeHelper();
            var timeValue = new TimeValue();
            if (bacnetData.GetByte != 180)
            {
                return null;
            }

            timeValue.Time = BacnetDataDecodeHelper.DecodeTimeString(bacnetData);
            var applicationDataType = (ApplicationDatatypes)((bacnetData.GetByte >> 4) & 0x0F);
            if (primitiveType.IsAdtDataTypeSupported(applicationDataType))
            {
                var data = new UnformattedBacnetPropertyData { ApplicationDataType = applicationDataType };
                if (primitiveType.DecodeData(bacnetData, data, length) < 0)
                {
                    return null;
                }

                if (applicationDataType == ApplicationDatatypes.AdtNull)
                {
                    timeValue.Value = "NULL";
                }
                else
                {
                    timeValue.Value = Convert.ChangeType(data.Data, data.PropertyDataType).ToString();
                }
            }

            return timeValue;
        }

        /// <summary>
        /// The current byte selects the entry type, and the case decides which bytes must follow;
        /// any other byte returns null.
        /// </summary>
        internal static CalendarEntry DecodeCalendarEntry(BacnetByteData bacnetData, int length)
        {
            var calendarEntry = new CalendarEntry();
            var entryType = (BacnetDataTypes.CalendarEntryType)bacnetData.GetByte;
            calendarEntry.Type = entryType;
            switch (entryType)
            {
                case BacnetDataTypes.CalendarEntryType.SpecificDate:
                    var date = BacnetDataDecodeHelper.DecodeDateString(bacnetData);
                    calendarEntry.StartDate = date;
                    break;
                case BacnetDataTypes.CalendarEntryType.DateRange:
                    // A date range skips its entry byte, requires 164 before each of the two
                    // dates, and must end with a 31, which is consumed.
                    bacnetData.MoveToNextByte();
                    if (bacnetData.GetByte != 164)
                    {
                        return null;
                    }

                    calendarEntry.StartDate = BacnetDataDecodeHelper.DecodeDateString(bacnetData);
                    if (bacnetData.GetByte != 164)
                    {
                        return null;
                    }

                    calendarEntry.EndDate = BacnetDataDecodeHelper.DecodeDateString(bacnetData);
                    if (bacnetData.GetByteAndMoveNext() != 31)
                    {
                        return null;
                    }

                    break;
                case BacnetDataTypes.CalendarEntryType.RecurringDate:
                    // The length from DecodeLength caps how many bytes DecodeRecurringEvent
                    // copies. At least three are needed, taken in order as month, week and
                    // weekday, and any extra bytes are ignored.
                    var daysOfWeekLength = BacnetDataDecodeHelper.DecodeLength(bacnetData);
                    var recurringEvents = DecodeRecurringEvent(bacnetData, daysOfWeekLength).ToArray();
                    if (recurringEvents.Length < 3)
                    {
                        return null;
                    }

                    calendarEntry.RecurringEvent = new RecurringEvent();
                    calendarEntry.RecurringEvent.Month = recurringEvents[0];
                    calendarEntry.RecurringEvent.Week = recurringEvents[1];
                    calendarEntry.RecurringEvent.WeekDay = recurringEvents[2];
                    break;
                default:
                    return null;
            }

            return calendarEntry;
        }

        /// <summary>
        /// Returns 1 on success and -1 on an unknown high nibble or a missing 0x2F. Because
        /// timeStamp is assigned before the switch, callers always receive an object, partly filled
        /// on failure. The high nibble picks the form: 0x00 a time (Type 0), 0x10 a sequence number
        /// (Type 1), 0x20 a date then a time (Type 2); for example, 0x2E masks to 0x20.
        /// </summary>
        internal static int DecodeTimeStamp(BacnetByteData bacnetData, out TimeStamp timeStamp)
        {
            timeStamp = new TimeStamp();
            switch (bacnetData.GetByte & 0xF0)
            {
                case 0x00:
                    var time = BacnetDataDecodeHelper.DecodeTimeString(bacnetData);
                    timeStamp.Type = 0;
                    timeStamp.Time = time;
                    break;
                case 0x10:
                    timeStamp.Type = 1;
                    timeStamp.Sequence = BacnetDataDecodeHelper.DecodeUint(bacnetData);
                    break;
                case 0x20:
                    // Only the date-and-time form skips its leading byte; the other two forms
                    // leave it for the helper that reads the value.
                    bacnetData.MoveToNextByte();
                    var dateValue = BacnetDataDecodeHelper.DecodeDateString(bacnetData);
                    var timeValue = BacnetDataDecodeHelper.DecodeTimeString(bacnetData);
                    timeStamp.Type = 2;
                    timeStamp.Time = timeValue;
                    timeStamp.Date = dateValue;
                    if (bacnetData.GetByteAndMoveNext() != 0x2F)
                    {
                        return -1;
                    }

                    break;
                default:
                    return -1;
            }

            return 1;
        }
    }
}
