/*
 * Turns text-formatted property values into the byte layouts for BACnet application data types.
 * The constructor builds a table that maps each supported ApplicationDatatypes value to a private
 * encoder. Callers check DoesSupport and then call Deformat, which dispatches to that encoder.
 * Each encoder splits the string on bracket, brace and separator characters, parses the pieces
 * into stack-data objects and serializes them through ByteEncoder. List-shaped types (daily
 * schedule, calendar entry, special event, object property references) come out as a one-byte
 * count followed by each serialized entry, and schedules and special events share GetTimeValues
 * and GetFrCalendarEntry.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders.BacnetDataObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    public class ApplicationDatatypeDeformater
    {
        /// <summary>
        /// Dispatch table filled once in the constructor; its keys are exactly the types
        /// DoesSupport reports.
        /// </summary>
        private readonly Dictionary<ApplicationDatatypes, Func<string, List<byte>>> _typeToFormater;

        public ApplicationDatatypeDeformater()
        {
            _typeToFormater = new Dictionary<ApplicationDatatypes, Func<string,List<byte>>>
            {
                {ApplicationDatatypes.AdtDailySchedule, EncodeDailyScheduleTimeValues},
                {ApplicationDatatypes.AdtCalendarEntry, EncodeCalendarEntry},
                {ApplicationDatatypes.AdtSpecialEvent, EncodeSpecialEventEntry},
                {ApplicationDatatypes.AdtAnyPrimitive, EncodeAnyPrimitiveDataType},
                {ApplicationDatatypes.AdtObjPropRef, EncodeObjectPropRefDataType},
                {ApplicationDatatypes.AdtDeviceObjectPropertyReference, EncodeAdtDeviceObjectProperty},
                {ApplicationDatatypes.AdtCharString,EncodeStringData },
                {ApplicationDatatypes.AdtOctetString,EncodeOctetString },
                { ApplicationDatatypes.AdtDateTime, EncodeDateTime},
                { ApplicationDatatypes.AdtBitString, EncodeBitString},

            };
        }




        private List<byte> EncodeStringData(string arg)
        {
            return EncodeString(arg).ToList();
        }
        /// <summary>
        /// Each char is cast straight to a byte, keeping only its low 8 bits, so characters above
        /// 255 change value. The length header holds the byte count and TotalBytes adds 8 to it, so
        /// "abc" gives Length 3 and TotalBytes 11.
        /// </summary>
        private byte[] EncodeString(string data)
        {
            var byteData = data.ToCharArray()
                                   .Select(x => (byte) x)
                                   .ToArray();
            var strFrstruct = new FrString {Length = BitConverter.GetBytes(byteData.Length)};

            var sp = GetBytes(strFrstruct);

            int totalbytes = byteData.Length + 8;
            return GetBytes(new StringData { FrString = sp, Data = byteData, TotalBytes = BitConverter.GetBytes((uint)totalbytes) });
        }

        private List<byte> EncodeOctetString(string data)
        {
            // Bytes come from Encoding.Default, so non-ASCII text depends on the platform's
            // default encoding; TotalBytes is the plain byte count with nothing added.
            byte[] dataString = System.Text.Encoding.Default.GetBytes(data);
            int totalbytes = dataString.Length;

            return GetBytes(new OctetStringData
            {
                Data = dataString,
                TotalBytes = BitConverter.GetBytes((uint)totalbytes)
            }).ToList();
        }

        /// <summary>
        /// Packs '0'/'1' characters into one data byte with the first character in the highest bit,
        /// and TotalBytes records the character count, i.e. the number of bits. Example: "101" sets
        /// bits 7 and 5, giving data 0xA0 and TotalBytes 3. Any character other than '1' leaves its
        /// bit clear.
        /// </summary>
        private List<byte> EncodeBitString(string bitString)
        {
            var binArr = bitString.Trim().ToCharArray();

            int totalbytes = binArr.Length;
            byte data = 0;
            for (int i = 0; i < totalbytes; i++)
            {
                if (binArr[i] == '1')
                    data = (byte)(data | 1 << (7 - i));
            }
            return GetBytes(new BitStringData
            {
                TotalBytes = BitConverter.GetBytes((uint)totalbytes),
                Data = new [] { data}
            }).ToList();
        }

        /// <summary>
        /// Expects a date part and a time part separated by spaces: day/month/year(dow) and
        /// hour:minute:second:hundredths, where parentheses act as extra separators. With fewer
        /// than two parts, or fewer than four pieces in either part, the indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        private List<byte> EncodeDateTime(string dateString)
        {
            var datestruct = new DateStackData();
            var tmestruct = new TimeStackData();
            var strArr = dateString.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var datearr = strArr[0].Split("/()".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var timearr = strArr[1].Split(":()".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            datestruct.day = (byte)int.Parse(datearr[0]);
            datestruct.month = (byte)int.Parse(datearr[1]);
            // GetBacnetYear stores the year as an offset from 1900 before the byte cast.
            datestruct.year = (byte)GetBacnetYear(datearr[2]);
            datestruct.dow = (byte)int.Parse(datearr[3]);
            tmestruct.Hour = (byte)int.Parse(timearr[0]);
            tmestruct.Minute = (byte)int.Parse(timearr[1]);
            tmestruct.Second = (byte)GetBacnetYear(timearr[2]);
            tmestruct.Hundredths = (byte)int.Parse(timearr[3]);



            return GetBytes(new DateTimeStackData { date = datestruct, time = tmestruct }).ToList();
        }

        private List<byte> EncodeAdtDeviceObjectProperty(string value)
        {
            // Reads the first bracketed group as comma-separated object id, property id, array
            // index and device id, e.g. "[5,85,-1,2]". Only the array index is parsed as int, so
            // it alone may be negative.
            var valueArray = value.Split("[]".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            uint objectid = uint.Parse(valueArray[0]);
            uint propId = uint.Parse(valueArray[1]);
            var arrayIndex = int.Parse(valueArray[2]);
            uint deviceoId = uint.Parse(valueArray[3]);
            // GetDeviceObjPropEntry takes the device id first, so the arguments are reordered
            // here.
            return GetDeviceObjPropEntry(deviceoId,objectid, propId, arrayIndex).ToList();
        }

        /// <summary>
        /// Each field holds the 4-byte BitConverter form of its number, so byte order follows the
        /// machine's endianness (little-endian on common hardware).
        /// </summary>
        private byte[] GetDeviceObjPropEntry(uint deviceObjectId, uint pointObjectId, uint propId, int arrayIndex)
        {
            var deviceObjectPropertyReference = new DeviceObjPropRefStackData
            {
                objid = BitConverter.GetBytes(pointObjectId),
                propid = BitConverter.GetBytes(propId),
                arrayindex = BitConverter.GetBytes(arrayIndex),
                deviceid = BitConverter.GetBytes(deviceObjectId)
            };

            return GetBytes(deviceObjectPropertyReference);
        }

        /// <summary>
        /// Creates a fresh ByteEncoder on each call and returns its serialization of dataObject.
        /// </summary>
        public static byte[] GetBytes<T>(T dataObject) where T : class
        {
            var encoder = new ByteEncoder();
            return encoder.GetBytes(dataObject);
        }

        private List<byte> EncodeObjectPropRefDataType(string value)
        {
            // Input is a count followed by that many reference tokens, e.g.
            // "[2]{1:85:0:0:3}{4:85:0:0:3}". Brackets, braces and ';' all split, so each
            // reference's own fields must be ':'-separated. Fewer tokens than the count throws
            // IndexOutOfRangeException.
            var valuearr = value.Split("[]{};".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int j = 0;
            var consuctCount = int.Parse(valuearr[j++]);
            var sps = new List<ObjPropRefStackData>();
            for (int i = 0; i < consuctCount; i++)
            {
                var propertyReference = GetObjectPropRef(valuearr[j++]);
                sps.Add(propertyReference);
            }
            // Output is one count byte, so a count above 255 wraps, followed by each serialized
            // reference.
            return GetBytes(consuctCount, sps);
        }

        /// <summary>
        /// Takes five ':'-separated integers in the order object id, property id, array index, list
        /// element, device id, and stores each as its 4-byte BitConverter form; any extra fields
        /// are ignored.
        /// </summary>
        private ObjPropRefStackData GetObjectPropRef(string valueString)
        {
            var propertyReference = new ObjPropRefStackData();
            var valarr = valueString.Split(";:".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int j = 0;
            var pobjectId = int.Parse(valarr[j++]);
            var popertiid = int.Parse(valarr[j++]);
            var arrayIndex = int.Parse(valarr[j++]);
            var listInde = int.Parse(valarr[j++]);
            var diviceid = int.Parse(valarr[j++]);

            propertyReference.objid = BitConverter.GetBytes(pobjectId);
            propertyReference.propid = BitConverter.GetBytes(popertiid);
            propertyReference.arrayindex = BitConverter.GetBytes(arrayIndex);
            propertyReference.listelement = BitConverter.GetBytes(listInde);
            propertyReference.deviceid = BitConverter.GetBytes(diviceid);
            return propertyReference;
        }

        /// <summary>
        /// Input looks like "{R:21.5}": the letter picks the 4-byte type code written first, and a
        /// 4-byte value follows. R writes a float, while E and U parse a double and truncate it to
        /// uint, so "3.7" becomes 3. Parsing uses CurrentCulture, so the decimal separator follows
        /// the thread's culture.
        /// </summary>
        private List<byte> EncodeAnyPrimitiveDataType(string valueString)
        {
            var valueArroy = valueString.Split("{:}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            var bytes = new List<byte>();

            switch (valueArroy[0])
            {
                case "R":
                    bytes.AddRange(BitConverter.GetBytes((int) ApplicationDatatypes.AdtReal));
                    bytes.AddRange(BitConverter.GetBytes(float.Parse(valueArroy[1], CultureInfo.CurrentCulture)));
                    return bytes;

                case "E":
                    bytes.AddRange(BitConverter.GetBytes((int) ApplicationDatatypes.AdtEnumerated));
                    bytes.AddRange(BitConverter.GetBytes((uint) double.Parse(valueArroy[1], CultureInfo.CurrentCulture)));
                    return bytes;
                case "U":
                    bytes.AddRange(BitConverter.GetBytes((int) ApplicationDatatypes.AdtUnsigned));
                    bytes.AddRange(BitConverter.GetBytes((uint) double.Parse(valueArroy[1], CultureInfo.CurrentCulture)));
                    return bytes;
                // NULL writes the real type code followed by four zero bytes. Any other tag also
                // uses the real code, but with its value truncated to uint.
                case "NULL":
                    bytes.AddRange(BitConverter.GetBytes((int) ApplicationDatatypes.AdtReal));
                    bytes.AddRange(BitConverter.GetBytes(0));
                    return bytes;
                default:
                    bytes.AddRange(BitConverter.GetBytes((int) ApplicationDatatypes.AdtReal));
                    bytes.AddRange(BitConverter.GetBytes((uint) double.Parse(valueArroy[1], CultureInfo.CurrentCulture)));
                    return bytes;
            }
        }


        /// <summary>
        /// Throws KeyNotFoundException for a type not in the table; call DoesSupport first to avoid
        /// that.
        /// </summary>
        public IEnumerable<byte> Deformat(string value, ApplicationDatatypes dataTypeId)
        {
            return _typeToFormater[dataTypeId].Invoke(value);
        }

        public bool DoesSupport(ApplicationDatatypes dataType)
        {
            return _typeToFormater.ContainsKey(dataType);
        }


        private List<byte> EncodeDailyScheduleTimeValues(string valueString)
        {
            // Expects three groups, e.g. "[0][2]{8:0:21.5;17:30:18}": point type, count, then
            // ';'-separated hour:minute:value entries. A missing group becomes an empty string
            // through GetscheduleValuesBy.
            var valueArray = valueString.Split("[]{}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return GetTimeValues(GetscheduleValuesBy(0, valueArray), GetscheduleValuesBy(1, valueArray),
                GetscheduleValuesBy(2, valueArray));
        }

        /// <summary>
        /// Returns the token at position, or an empty string when the array is null or too short,
        /// so absent trailing groups do not throw here.
        /// </summary>
        private string GetscheduleValuesBy(int position, string[] scheduleValues)
        {
            var value = string.Empty;
            if (scheduleValues != null && scheduleValues.Count() - 1 >= position)
            {
                value = scheduleValues[position];
            }
            return value;
        }

        /// <summary>
        /// Maps the point-type code "0" to real, "1" to enumerated, and "2" or anything else to
        /// unsigned.
        /// </summary>
        private static ApplicationDatatypes GetApplicationDataTypeBasedOnPointType(string pointType)
        {
            switch (pointType)
            {
                case "0":
                    return ApplicationDatatypes.AdtReal;
                case "1":
                    return ApplicationDatatypes.AdtEnumerated;
                case "2":
                    return ApplicationDatatypes.AdtUnsigned;
                default:
                    return ApplicationDatatypes.AdtUnsigned;
            }
        }

        /// <summary>
        /// The count byte written first comes from countString and not from the number of entries
        /// built, so the two can differ. An empty countString makes int.Parse throw
        /// FormatException. An empty or whitespace-only timevalueStr yields one zeroed entry that
        /// carries only the point's data type.
        /// </summary>
        private static List<byte> GetTimeValues(string pointTypeString, string countString, string timevalueStr)
        {
            var totalList = new List<DailyScheduleStackData>();
            var apptype = GetApplicationDataTypeBasedOnPointType(pointTypeString);
            var count = int.Parse(countString);
            if (timevalueStr.Trim() == string.Empty)
            {
                var strct = new DailyScheduleStackData();
                strct.pdtype = (byte)apptype;
                strct.fval = BitConverter.GetBytes(0.0f);
                strct.uval = BitConverter.GetBytes(0);
                totalList.Add(strct);
            }
            else
            {
                var timevalueArr = timevalueStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var timedata in timevalueArr)
                {
                    var tpsp = new DailyScheduleStackData();
                    var indArr = timedata.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    tpsp.Time.Hour = (byte)int.Parse(indArr[0]);
                    tpsp.Time.Minute = (byte)int.Parse(indArr[1]);
                    tpsp.pdtype = (byte)apptype;

                    // A "NaN" value writes a zero data-type byte and zero values in place of the
                    // point's type.
                    if (indArr[2] == "NaN")
                    {
                        tpsp.fval = BitConverter.GetBytes(0.0f);
                        tpsp.uval = BitConverter.GetBytes(0);
                        tpsp.pdtype = 0;
                        totalList.Add(tpsp);
                    }
                    else
                    {
                        // Real points store the float in fval, and other types parse an int into
                        // the 4 bytes of uval. The unused field is zeroed so every entry has the
                        // same shape.
                        if (apptype == ApplicationDatatypes.AdtReal)
                        {
                            var valuefloat = float.Parse(indArr[2], CultureInfo.CurrentCulture);
                            tpsp.fval = BitConverter.GetBytes(valuefloat);
                            tpsp.uval = BitConverter.GetBytes(0);
                        }
                        else
                        {
                            var uint16Value = int.Parse(indArr[2], CultureInfo.CurrentCulture);
                            tpsp.uval = BitConverter.GetBytes(uint16Value);
                            tpsp.fval = BitConverter.GetBytes(0.0f);
                        }
                        totalList.Add(tpsp);
                    }


                }
            }

            var bytleArr = new List<byte>();
            // The cast keeps only the low byte, so a count above 255 wraps.
            bytleArr.Add((byte)count);
            var by = new ByteEncoder();

            foreach (var sps in totalList)
            {
                bytleArr.AddRange(by.GetBytes(sps));
            }
            return bytleArr;
        }

        private List<byte> EncodeCalendarEntry(string calendarEntryString)
        {
            var formatPointCount = 0;
            // Input is a count and then, for each entry, a type group and a date group, e.g.
            // "[1][0][d:m:y:w]". Each entry consumes two bracketed tokens, so the list must hold 1
            // + 2 × count tokens or the indexing throws.
            var valarr = calendarEntryString.Split("[]".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int count = int.Parse(valarr[formatPointCount++]);
            var totalList = new List<CalendarEntryStackData>();
            for (int i = 0; i < count; i++)
            {
                var frstrct = GetFrCalendarEntry(int.Parse(valarr[formatPointCount++]), valarr[formatPointCount++]);
                totalList.Add(frstrct);
            }

            var bytleArr = new List<byte>();
            bytleArr.Add((byte)count);
            var ps = new ByteEncoder();
            foreach (var sps in totalList)
            {
                bytleArr.AddRange(ps.GetBytes(sps));
            }
            return bytleArr;
        }

        /// <summary>
        /// Type 0 fills StartDate from one date, type 1 splits on ';' into start and end dates, and
        /// type 2 reads three ':'/';'-separated numbers into the recurring fields. Any other type
        /// leaves everything but Type at its default.
        /// </summary>
        private static CalendarEntryStackData GetFrCalendarEntry(int caltype, string calDateString)
        {
            var frstructData = new CalendarEntryStackData();
            frstructData.Type = (byte)caltype;
            switch (caltype)
            {
                case 0:

                    var dateArr = calDateString;
                    frstructData.StartDate = GetFrDate(dateArr);
                    break;
                case 1:
                    var DateArr = calDateString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    var date1 = DateArr[0];
                    frstructData.StartDate = GetFrDate(date1);
                    var date2 = DateArr[1];
                    frstructData.EndDate = GetFrDate(date2);
                    break;
                case 2:
                    var IndArr = calDateString.Split(":;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    frstructData.RecurringEventStackData.wnd1 = (byte)int.Parse(IndArr[0]);
                    frstructData.RecurringEventStackData.wnd2 = (byte)int.Parse(IndArr[1]);
                    frstructData.RecurringEventStackData.wnd3 = (byte)int.Parse(IndArr[2]);
                    break;
            }

            return frstructData;

        }

        /// <summary>
        /// Reads day, month, year and day-of-week from ':'- or ';'-separated parts, with the year
        /// offset by GetBacnetYear.
        /// </summary>
        private static DateStackData GetFrDate(string dateString)
        {
            var frstructData = new DateStackData();
            var splitarr = dateString.Split(":;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            frstructData.day = (byte)int.Parse(splitarr[0]);
            frstructData.month = (byte)int.Parse(splitarr[1]);
            frstructData.year = (byte)GetBacnetYear(splitarr[2]);
            frstructData.dow = (byte)int.Parse(splitarr[3]);
            return frstructData;
        }

        /// <summary>
        /// Years above 1900 are stored as an offset, so 2000 becomes 100, and values of 1900 or
        /// less pass through. The 65535 check comes first because 65535 would otherwise be reduced
        /// by 1900; it is returned unchanged and the callers' byte cast turns it into 255.
        /// </summary>
        private static int GetBacnetYear(string tempSp)
        {
            var temp1 = int.Parse(tempSp);
            if (temp1 == int.Parse("65535"))
            {
                return temp1;
            }

            if (temp1 > 1900)
                temp1 -= 1900;
            return temp1;
        }

        private List<byte> EncodeSpecialEventEntry(string specialEventString)
        {
            // Replacing "{}" with "{ }" keeps an empty brace group as a whitespace token instead
            // of letting RemoveEmptyEntries drop it, so later token positions stay aligned, and
            // GetTimeValues treats that whitespace as no time values. After the leading count,
            // each event takes five tokens: exception type, date or calendar object id, value
            // count, point type and time values.
            var valarr = specialEventString.Replace("{}", "{ }").Split("[]{}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int j = 0;
            int count = int.Parse(valarr[j++]);
            var totalList = new List<SpecialEventStackData>();
            for (int i = 0; i < count; i++)
            {
                var frstrct = new SpecialEventStackData();
                var exceptiontype = GetExceptionType(valarr[j++]);
                // Type 3 refers to a calendar object by id, so the inline calendar entry stays
                // empty and ptype is 1. Other types embed the calendar entry itself with ptype 0
                // and a zero object id.
                if (exceptiontype == 3)
                {
                    frstrct.ptype = 1;
                    frstrct.cal = new CalendarEntryStackData();
                    frstrct.objectid = BitConverter.GetBytes(int.Parse(valarr[j++]));
                }
                else
                {
                    frstrct.ptype = 0;
                    frstrct.objectid = BitConverter.GetBytes(0);
                    frstrct.cal = GetFrCalendarEntry(exceptiontype, valarr[j++]);
                }

                var nvalString = valarr[j++];
                var pointTypeString = valarr[j++];
                var timevalueStr = valarr[j++];
                frstrct.nvalues = BitConverter.GetBytes(int.Parse(nvalString));
                // Priority is fixed at 16 and the 2-byte spare field is zero for every event.
                frstrct.priority = 16;
                frstrct.spare = BitConverter.GetBytes((Int16)0);
                // timeValues holds the output of GetTimeValues, including its own leading count
                // byte.
                frstrct.timeValues = GetTimeValues(pointTypeString, nvalString, timevalueStr).ToArray();
                totalList.Add(frstrct);
            }

            return GetBytes(count, totalList);
        }


        /// <summary>
        /// Writes one count byte truncated to 8 bits, then the ByteEncoder serialization of each
        /// item in list order; the count is not checked against the list length.
        /// </summary>
        private static List<byte> GetBytes<T>(int count, List<T> listofSps)
        {
            var bytleArr = new List<byte>() { (byte)count };
            var by = new ByteEncoder();

            foreach (var sps in listofSps)
            {
                bytleArr.AddRange(by.GetBytes(sps));
            }
            return bytleArr;
        }


        /// <summary>
        /// Returns the integer before the first ':', so "3:..." gives 3; a token with no ':' is
        /// parsed whole.
        /// </summary>
        private int GetExceptionType(string caltypeString)
        {
            return int.Parse(caltypeString.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0]);
        }

       
    }
}
