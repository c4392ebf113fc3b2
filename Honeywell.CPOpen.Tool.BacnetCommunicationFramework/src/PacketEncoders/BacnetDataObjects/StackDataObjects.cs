using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders.BacnetDataObjects
{
    // The structures the native stack takes for values of constructed types, written by ByteEncoder
    // in PropertyOder order with no padding; multi-byte fields are little-endian byte arrays.

    /// <summary>
    /// Length header of a character string.
    /// </summary>
    internal class FrString
    {
        /// <summary>Number of text bytes (4).</summary>
        [PropertyOder(0, DataType.ByteArray)]
        public byte[] Length { get; set; }
    }

    /// <summary>
    /// A character string: total size (text bytes + 8), the encoded FrString, the text bytes.
    /// </summary>
    internal class StringData
    {
        /// <summary>Text bytes plus the 8 header bytes (4).</summary>
        [PropertyOder(0, DataType.ByteArray)]
        public byte[] TotalBytes { get; set; }

        /// <summary>The encoded <see cref="PacketEncoders.BacnetDataObjects.FrString"/>.</summary>
        [PropertyOder(1, DataType.ByteArray)]
        public byte[] FrString { get; set; }

        /// <summary>The text bytes.</summary>
        [PropertyOder(2, DataType.ByteArray)]
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// An octet string: its length, then its bytes.
    /// </summary>
    internal class OctetStringData
    {
        /// <summary>Number of data bytes (4).</summary>
        [PropertyOder(0, DataType.ByteArray)]
        public byte[] TotalBytes { get; set; }

        /// <summary>The bytes.</summary>
        [PropertyOder(1, DataType.ByteArray)]
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// A bit string: its number of bits, then the bits, most significant first.
    /// </summary>
    internal class BitStringData
    {
        /// <summary>Number of bits (4).</summary>
        [PropertyOder(0, DataType.ByteArray)]
        public byte[] TotalBytes { get; set; }

        /// <summary>The bits.</summary>
        [PropertyOder(1, DataType.ByteArray)]
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// A date: year - 1900, month, day, day of week.
    /// </summary>
    internal class DateStackData
    {
        /// <summary>Year - 1900.</summary>
        [PropertyOder(0, DataType.Byte)]
        public byte year { get; set; }

        /// <summary>Month.</summary>
        [PropertyOder(1, DataType.Byte)]
        public byte month { get; set; }

        /// <summary>Day of month.</summary>
        [PropertyOder(2, DataType.Byte)]
        public byte day { get; set; }

        /// <summary>Day of week.</summary>
        [PropertyOder(3, DataType.Byte)]
        public byte dow { get; set; }
    }

    /// <summary>
    /// A time of day.
    /// </summary>
    internal class TimeStackData
    {
        /// <summary>Hour.</summary>
        [PropertyOder(0, DataType.Byte)]
        public byte Hour { get; set; }

        /// <summary>Minute.</summary>
        [PropertyOder(1, DataType.Byte)]
        public byte Minute { get; set; }

        /// <summary>Second.</summary>
        [PropertyOder(2, DataType.Byte)]
        public byte Second { get; set; }

        /// <summary>Hundredths of a second.</summary>
        [PropertyOder(3, DataType.Byte)]
        public byte Hundredths { get; set; }
    }

    /// <summary>
    /// A date, then a time.
    /// </summary>
    internal class DateTimeStackData
    {
        /// <summary>The date.</summary>
        [PropertyOder(0, DataType.Class)]
        public DateStackData date { get; set; } = new DateStackData();

        /// <summary>The time.</summary>
        [PropertyOder(1, DataType.Class)]
        public TimeStackData time { get; set; } = new TimeStackData();
    }

    /// <summary>
    /// A device object property reference: object, property, array index, device (4 bytes each).
    /// </summary>
    internal class DeviceObjPropRefStackData
    {
        /// <summary>Object identifier.</summary>
        [PropertyOder(0, DataType.ByteArray)]
        public byte[] objid { get; set; }

        /// <summary>Property identifier.</summary>
        [PropertyOder(1, DataType.ByteArray)]
        public byte[] propid { get; set; }

        /// <summary>Array index.</summary>
        [PropertyOder(2, DataType.ByteArray)]
        public byte[] arrayindex { get; set; }

        /// <summary>Device object identifier.</summary>
        [PropertyOder(3, DataType.ByteArray)]
        public byte[] deviceid { get; set; }
    }

    /// <summary>
    /// An object property reference: object, property, array index, list element, device (4 bytes each).
    /// </summary>
    internal class ObjPropRefStackData
    {
        /// <summary>Object identifier.</summary>
        [PropertyOder(0, DataType.ByteArray)]
        public byte[] objid { get; set; }

        /// <summary>Property identifier.</summary>
        [PropertyOder(1, DataType.ByteArray)]
        public byte[] propid { get; set; }

        /// <summary>Array index.</summary>
        [PropertyOder(2, DataType.ByteArray)]
        public byte[] arrayindex { get; set; }

        /// <summary>List element.</summary>
        [PropertyOder(3, DataType.ByteArray)]
        public byte[] listelement { get; set; }

        /// <summary>Device object identifier.</summary>
        [PropertyOder(4, DataType.ByteArray)]
        public byte[] deviceid { get; set; }
    }

    /// <summary>
    /// One time-value of a daily schedule: time, value type, real value, other value.
    /// </summary>
    internal class DailyScheduleStackData
    {
        /// <summary>The time.</summary>
        [PropertyOder(0, DataType.Class)]
        public TimeStackData Time { get; set; } = new TimeStackData();

        /// <summary>Application data type of the value.</summary>
        [PropertyOder(1, DataType.Byte)]
        public byte pdtype { get; set; }

        /// <summary>Real value (4).</summary>
        [PropertyOder(2, DataType.ByteArray)]
        public byte[] fval { get; set; }

        /// <summary>Enumerated or unsigned value (4).</summary>
        [PropertyOder(3, DataType.ByteArray)]
        public byte[] uval { get; set; }
    }

    /// <summary>
    /// Week-n-day pattern of a recurring calendar entry.
    /// </summary>
    internal class RecurringEventStackData
    {
        /// <summary>Month.</summary>
        [PropertyOder(0, DataType.Byte)]
        public byte wnd1 { get; set; }

        /// <summary>Week of month.</summary>
        [PropertyOder(1, DataType.Byte)]
        public byte wnd2 { get; set; }

        /// <summary>Day of week.</summary>
        [PropertyOder(2, DataType.Byte)]
        public byte wnd3 { get; set; }
    }

    /// <summary>
    /// A calendar entry: its type (0 date, 1 date range, 2 week-n-day) and the dates or pattern.
    /// </summary>
    internal class CalendarEntryStackData
    {
        /// <summary>Entry type.</summary>
        [PropertyOder(0, DataType.Byte)]
        public byte Type { get; set; }

        /// <summary>The date, or the first date of the range.</summary>
        [PropertyOder(1, DataType.Class)]
        public DateStackData StartDate { get; set; } = new DateStackData();

        /// <summary>The last date of the range.</summary>
        [PropertyOder(2, DataType.Class)]
        public DateStackData EndDate { get; set; } = new DateStackData();

        /// <summary>The week-n-day pattern.</summary>
        [PropertyOder(3, DataType.Class)]
        public RecurringEventStackData RecurringEventStackData { get; set; } = new RecurringEventStackData();
    }

    /// <summary>
    /// A special event (exception schedule entry).
    /// </summary>
    internal class SpecialEventStackData
    {
        /// <summary>0: calendar entry, 1: calendar object reference.</summary>
        [PropertyOder(0, DataType.Byte)]
        public byte ptype { get; set; }

        /// <summary>The calendar entry.</summary>
        [PropertyOder(1, DataType.Class)]
        public CalendarEntryStackData cal { get; set; } = new CalendarEntryStackData();

        /// <summary>The calendar object identifier (4).</summary>
        [PropertyOder(2, DataType.ByteArray)]
        public byte[] objectid { get; set; }

        /// <summary>Number of time-values (4).</summary>
        [PropertyOder(3, DataType.ByteArray)]
        public byte[] nvalues { get; set; }

        /// <summary>Event priority.</summary>
        [PropertyOder(4, DataType.Byte)]
        public byte priority { get; set; }

        /// <summary>Spare (2).</summary>
        [PropertyOder(5, DataType.ByteArray)]
        public byte[] spare { get; set; }

        /// <summary>The encoded time-values.</summary>
        [PropertyOder(6, DataType.ByteArray)]
        public byte[] timeValues { get; set; }
    }

    /// <summary>
    /// The range of a ReadRange request.
    /// </summary>
    internal class RangeStackData
    {
        /// <summary>Range type.</summary>
        [PropertyOder(0, DataType.Byte)]
        public byte rangetype { get; set; }

        /// <summary>Padding (3).</summary>
        [PropertyOder(1, DataType.ByteArray)]
        public byte[] pad { get; set; }

        /// <summary>Reference index (4).</summary>
        [PropertyOder(2, DataType.ByteArray)]
        public byte[] refindex { get; set; }

        /// <summary>Count (4).</summary>
        [PropertyOder(3, DataType.ByteArray)]
        public byte[] count { get; set; }

        /// <summary>First sequence number (4).</summary>
        [PropertyOder(4, DataType.ByteArray)]
        public byte[] firstseq { get; set; }

        /// <summary>End time.</summary>
        [PropertyOder(5, DataType.Class)]
        public DateTimeStackData etime { get; set; } = new DateTimeStackData();

        /// <summary>Start time.</summary>
        [PropertyOder(6, DataType.Class)]
        public DateTimeStackData stime { get; set; } = new DateTimeStackData();
    }
}
