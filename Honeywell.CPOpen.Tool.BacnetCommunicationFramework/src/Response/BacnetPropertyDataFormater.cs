/*
 * Turns decoded BACnet property values into display strings. The constructor fills a dictionary
 * that maps a .NET type to a formatter delegate. It covers primitives, lists of primitives, and
 * the framework's date, time, schedule, calendar, event, trend and reference types. Format walks
 * the decoded entries and builds one BacnetProperty per entry, taking the object type and instance
 * from the object identifier. It handles null, no-error and error results directly; otherwise it
 * picks the formatter by the entry's declared data type. Formatters share helpers that print
 * wildcard date parts and day-of-week names, and the value-and-type pair formatter looks the map
 * up again for each element.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Date = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes.Date;
using DateTime = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes.DateTime;
using Time = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes.Time;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    /// <summary>
    /// The formatter map is filled only in the constructor and only read afterwards, so one
    /// instance can format any number of responses.
    /// </summary>
    public class BacnetPropertyDataFormater : IBacnetPropertyDataFormater
    {

        /// <summary>
        /// Keyed by exact runtime Type; a lookup has no fallback to base types or interfaces, so a
        /// List&lt;uint&gt; and a List&lt;uint?&gt; need separate entries.
        /// </summary>
        private readonly Dictionary<Type, Func<object, string>> _dataTypeFormattersMap;

        private static readonly string[] Days = new[]
                                         {
                                             "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun"
                                         };

        /// <summary>
        /// Index 0 is "any" and indexes 1 to 7 are Monday to Sunday, so a day-of-week number can be
        /// used directly as the index.
        /// </summary>
        private static readonly IList<string> DayOfWeek = new List<string> { "any", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

        public BacnetPropertyDataFormater()
        {
            // Both fill methods use Dictionary.Add, so registering the same type twice anywhere
            // would throw here and the formatter could not be constructed.
            _dataTypeFormattersMap = new Dictionary<Type, Func<object, string>>();

            AddPrimitiveDataTypesToMapper();
            AddNonPrimitiveDataTypesToMapper();
        }

        private void AddPrimitiveDataTypesToMapper()
        {
            _dataTypeFormattersMap.Add(typeof(int), x => x.ToString());
            _dataTypeFormattersMap.Add(typeof(uint), x => x.ToString());
            _dataTypeFormattersMap.Add(typeof(long), x => x.ToString());
            _dataTypeFormattersMap.Add(typeof(ulong), x => x.ToString());
            _dataTypeFormattersMap.Add(typeof(String), x => x.ToString());
            // Booleans print in upper case, matching the TRUE/FALSE text used for boolean lists
            // and trend log booleans.
            _dataTypeFormattersMap.Add(typeof(Boolean), x => Convert.ToBoolean(x) ? "TRUE" : "FALSE");
            // Double and Decimal use ToString with the current culture, unlike the list
            // formatters, which use the invariant culture.
            _dataTypeFormattersMap.Add(typeof(Double), x => x.ToString());
            _dataTypeFormattersMap.Add(typeof(Decimal), x => x.ToString());

            FillListTypePrimitiveTypes();
        }

        private void FillListTypePrimitiveTypes()
        {
            // The nullable uint and int entries use a formatter that casts to the nullable list.
            // The plain uint and int entries format their values directly.
            _dataTypeFormattersMap.Add(typeof(List<Boolean>), GetBoolListString);
            // A value that is not a List<String> gives an empty string rather than throwing; items
            // are joined with ';', so ["a","b"] becomes "a;b".
            _dataTypeFormattersMap.Add(typeof(List<String>), stringListRaw =>
            {
                var stringList = stringListRaw as List<String>;
                return stringList != null ? string.Join(";", stringList) : String.Empty;
            });
            _dataTypeFormattersMap.Add(typeof(List<uint?>), GetUIntListString);
            _dataTypeFormattersMap.Add(typeof(List<int?>), GetIntListString);
            // The cast is direct, so a value of another type throws InvalidCastException, which
            // Format's catch turns into an empty value.
            _dataTypeFormattersMap.Add(typeof(List<uint>), x => JoinStrings(((List<uint>)x).Select(v => v.ToString(CultureInfo.InvariantCulture))));
            _dataTypeFormattersMap.Add(typeof(List<int>), x => JoinStrings(((List<int>)x).Select(v => v.ToString(CultureInfo.InvariantCulture))));
            _dataTypeFormattersMap.Add(typeof(List<double?>), GetDoubleListString);
        }

        private void AddNonPrimitiveDataTypesToMapper()
        {
            // The DateTime key is the framework's BACnet DateTime type from the using alias, not
            // System.DateTime; its formatter also accepts a TimeStamp.
            _dataTypeFormattersMap.Add(typeof(DateTime), GetDateTimeString);
            _dataTypeFormattersMap.Add(typeof(frScale), GetScaleString);
            _dataTypeFormattersMap.Add(typeof(frPrescale), GetPrescaleString);
            // Single calendar entries and lists of them share one formatter, which tests for each
            // shape in turn.
            _dataTypeFormattersMap.Add(typeof(CalendarEntry), GetCalendarEnrty);
            _dataTypeFormattersMap.Add(typeof(List<CalendarEntry>), GetCalendarEnrty);
            _dataTypeFormattersMap.Add(typeof(List<SpecialEvent>), GetSpecialEvent);
            _dataTypeFormattersMap.Add(typeof(SpecialEvent), GetSpecialEvent);
            _dataTypeFormattersMap.Add(typeof(List<TimeValue>), GetTimeValues);
            _dataTypeFormattersMap.Add(typeof(List<ValueAndTypePair>), GetValueTypePair);
            // Passing GetTimeValue as a Func<object, string> selects the object overload, not the
            // int overload used for hour, minute and second fields.
            _dataTypeFormattersMap.Add(typeof(Time), GetTimeValue);
            _dataTypeFormattersMap.Add(typeof(Date), GetDateValue);
            _dataTypeFormattersMap.Add(typeof(List<ObjectPropertyReference>), GetObjectPropRef);
            _dataTypeFormattersMap.Add(typeof(DeviceObjectPropertyReference), GetDeviceObjectPropReferece);
            _dataTypeFormattersMap.Add(typeof(TrendLogRecord), GetTrendLogRecord);
            _dataTypeFormattersMap.Add(typeof(EventSummaryInformation), GetEventInformation);
            _dataTypeFormattersMap.Add(typeof(List<frAlarmSummary>), GetAlarmInfo);
            _dataTypeFormattersMap.Add(typeof(List<SlaveList>), GetSlaveList);
            // Each time stamp goes through GetTimeString, and the results are joined with ';'.
            _dataTypeFormattersMap.Add(typeof(List<TimeStamp>), x => JoinStrings(((List<TimeStamp>)x).Select(GetTimeString)));
            _dataTypeFormattersMap.Add(typeof(EventParameter), GetEventParametr);
        }

        /// <summary>
        /// Produces a comma-separated list of the parameter fields for event types 4, 5 and 11,
        /// always ending with the event type itself; any other event type yields an empty string.
        /// </summary>
        private string GetEventParametr(object arg)
        {
            var eventParam = arg as EventParameter;
            if (eventParam == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            switch (eventParam.EventType)
            {
                case 4:
                    // SetPointReference is dereferenced for Objid, so a null reference throws
                    // here, and Format's catch turns it into an empty value.
                    builder.Append(string.Format("{0},{1},{2},{3},{4},{5}", eventParam.timeDelay, eventParam.Deadband, eventParam.HighDiffLimit, eventParam.LowDiffLimit, eventParam.SetPointReference.Objid, eventParam.EventType));
                    break;
                case 5:
                    builder.Append(string.Format("{0},{1},{2},{3},{4}", eventParam.timeDelay, eventParam.HighLimit, eventParam.LowLimit, eventParam.Deadband, eventParam.EventType));
                    break;
                case 11:
                    builder.Append(string.Format("{0},{1},{2},{3}", eventParam.timeDelay, eventParam.HighLimits, eventParam.LowLimits, eventParam.EventType));
                    break;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Each alarm becomes "{objid,A,state,x,y,z}", where x, y and z are T or F from the first
        /// three characters of the acknowledged-transitions string. Entries are appended with no
        /// separator between the closing and opening braces.
        /// </summary>
        private string GetAlarmInfo(object arg)
        {
            var alarmsInformation = arg as List<frAlarmSummary>;
            if (alarmsInformation == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            foreach (var alarms in alarmsInformation)
            {
                builder.Append("{");
                builder.Append(string.Format("{0},{1},{2},{3},{4},{5}",
                    alarms.objid,
                    "A",
                    alarms.eventstate,
                    GetTransactionState(alarms.transitionsacked, 0),
                    GetTransactionState(alarms.transitionsacked, 1),
                    GetTransactionState(alarms.transitionsacked, 2)));

                builder.Append("}");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Each event becomes a braced group of four ';'-separated parts. The first is the object
        /// id, A or E from the notify type, and the event state. The other three are the offnormal,
        /// Fault and Normal transitions, each showing acked flag, transition bit, priority and time
        /// stamp. Each event needs at least three priorities and three time stamps, and transition
        /// strings of at least three characters, or an exception falls through to Format.
        /// </summary>
        private string GetEventInformation(object arg)
        {
            var eventInformation = arg as EventSummaryInformation;
            if (eventInformation == null)
            {
                return string.Empty;
            }
            var builder = new StringBuilder();
            foreach (var events in eventInformation.EventList)
            {
                builder.Append("{");
                // A notify type of 0 prints as 'A'; every other value prints as 'E'.
                builder.Append(string.Format("{0},{1},{2};", events.objid, events.notifytype == 0 ? 'A' : 'E', events.eventstate));
                builder.Append(string.Format("{0},{1},{2},{3},{4};", "offnormal", GetTransactionState(events.transitionsacked, 0), GetTransactionState(events.transitionbits, 0), events.eventpriorities[0], GetTimeString(events.timestamp[0])));
                builder.Append(string.Format("{0},{1},{2},{3},{4};", "Fault", GetTransactionState(events.transitionsacked, 1), GetTransactionState(events.transitionbits, 1), events.eventpriorities[1], GetTimeString(events.timestamp[1])));
                builder.Append(string.Format("{0},{1},{2},{3},{4}", "Normal", GetTransactionState(events.transitionsacked, 2), GetTransactionState(events.transitionbits, 2), events.eventpriorities[2], GetTimeString(events.timestamp[2])));
                builder.Append("}");
            }

            return builder.ToString();
        }

        private string GetTimeString(TimeStamp timeStamp)
        {
            return string.Format("{0}/{1}/{2} {3} {4}:{5}:{6}", GetDay(timeStamp.Date), GetMonth(timeStamp.Date), GetYear(timeStamp.Date), GetDow(timeStamp.Date.Dow), GetTimeValue(timeStamp.Time.Hour), GetTimeValue(timeStamp.Time.Minute), GetTimeValue(timeStamp.Time.Second));
        }

        /// <summary>
        /// A field equal to 0xff prints as "**"; other values print unpadded, so 5 prints "5", not
        /// "05".
        /// </summary>
        private static string GetTimeValue(int timeValue)
        {
            return timeValue == 0xff ? "**" : timeValue.ToString();
        }

        /// <summary>
        /// Reads the single character at position i of a bit string: "0" gives "F", anything else
        /// gives "T". For "101" and i = 1 the result is "F". A null or too-short string throws.
        /// </summary>
        private string GetTransactionState(String traString, int i)
        {
            return traString.Substring(i, 1).Trim() == "0" ? "F" : "T";
        }

        private string GetDeviceObjectPropReferece(object arg)
        {
            var deviceObjectPropRef = arg as DeviceObjectPropertyReference;
            if (deviceObjectPropRef == null)
            {
                return string.Empty;
            }

            // Prints object id, property id, array index and device id in that order, separated by
            // commas.
            return string.Format("{0},{1},{2},{3}", deviceObjectPropRef.ObjectId, deviceObjectPropRef.PropertyId, deviceObjectPropRef.ArrayIndex, deviceObjectPropRef.DeviceId);
        }

        /// <summary>
        /// Each record is written as "[d/m/y;h:m:s;value]". The date parts print raw, without the
        /// wildcard mapping that GetDay and GetMonth apply, and records are concatenated with no
        /// separator.
        /// </summary>
        private string GetTrendLogRecord(object arg)
        {
            var trendlogRec = arg as List<TrendLogRecord>;
            if (trendlogRec == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            foreach (var trendlog in trendlogRec)
            {
                var timestamp = trendlog.timestamp.Date;
                var timestamp1 = trendlog.timestamp.Time;
                // The datum type is narrowed to a byte before being mapped to a Logdatatypes value
                // in GetTrendDataValue.
                builder.Append(string.Format("[{0}/{1}/{2};{3}:{4}:{5};{6}]", timestamp.Day, timestamp.Month, timestamp.Year, timestamp1.Hour, timestamp1.Minute, timestamp1.Second, GetTrendDataValue((byte)trendlog.datumtype, trendlog.datum)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Log status records print fixed words, and data records print their value. Any datum type
        /// not listed prints "???".
        /// </summary>
        private string GetTrendDataValue(byte datumtype, object datum)
        {
            switch ((Logdatatypes)datumtype)
            {
                case Logdatatypes.ldtLogDisabled:
                    return "LOG DISABLED";
                case Logdatatypes.ldtLogEnabled:
                    return "LOG ENABLED";
                case Logdatatypes.ldtBufferPurged:
                    return "PURGED";
                case Logdatatypes.ldtFailure:
                    return "FAILURE";
                case Logdatatypes.ldtTimeChange:
                    return "TIME CHANGE";
                case Logdatatypes.ldtAny:
                    return "ANY";
                case Logdatatypes.ldtNull:
                    return "NULL";
                case Logdatatypes.ldtBoolean:
                    // The datum is unboxed as a byte, so only a boxed byte works here; any other
                    // boxed type throws InvalidCastException.
                    return (byte)datum == 0x1 ? "TRUE" : "FALSE";
                case Logdatatypes.ldtReal:
                    // Reals round-trip through their string form and are parsed with the current
                    // culture, so the datum's text must use that culture's decimal separator.
                    return String.Format("{0}", (float.Parse(datum.ToString(), CultureInfo.CurrentCulture)));
                case Logdatatypes.ldtEnum:
                    return String.Format("{0}", (int.Parse(datum.ToString())));
                case Logdatatypes.ldtUnsigned:
                    return String.Format("{0}", (uint.Parse(datum.ToString())));
                case Logdatatypes.ldtSigned:
                    return String.Format("{0}", (int.Parse(datum.ToString())));
            }
            return "???";
        }

        /// <summary>
        /// Prints "year/month/day(Dow)" from the raw fields; unlike GetSpecificDateString, a year
        /// of 2155 or a day of 255 is not shown as a wildcard.
        /// </summary>
        private string GetDateValue(object arg)
        {
            var dateValue = arg as Date;
            if (dateValue != null)
                return string.Format("{0}/{1}/{2}({3})", dateValue.Year, dateValue.Month, dateValue.Day, GetDow(dateValue.Dow));
            // Any non-Date argument, including null, gets this fixed message rather than an empty
            // string.
            return "Not able to format time Data";
        }

        private string GetTimeValue(object arg)
        {
            var timeValue = arg as Time;
            // Prints "h:m:s.hh" from the raw fields, with no wildcard mapping and no zero padding.
            if (timeValue != null)
                return string.Format("{0}:{1}:{2}.{3}", timeValue.Hour, timeValue.Minute, timeValue.Second, timeValue.Hundredths);
            return "Not able to format time Data";
        }

        /// <summary>
        /// Formats each element with the map entry for its own TypeOfData, so pairs can nest any
        /// registered type. The results are joined with ';'. An unregistered TypeOfData throws
        /// KeyNotFoundException, and Format then blanks the whole value, not just that element.
        /// </summary>
        private string GetValueTypePair(object rawListOfValueTypePairs)
        {
            var valueTypePairs = rawListOfValueTypePairs as List<ValueAndTypePair>;
            if (valueTypePairs == null)
            {
                return string.Empty;
            }
            List<String> values = new List<String>();
            foreach (var valueTypePair in valueTypePairs)
            {
                var formatter = _dataTypeFormattersMap[valueTypePair.TypeOfData];
                values.Add(formatter(valueTypePair.Data));
            }
            return string.Join(";", values);
        }

        /// <summary>
        /// Each reference becomes "obj:prop:index:listElement:device", and the references are
        /// joined with ';' inside braces. An empty list gives "{}", while a null or mistyped
        /// argument gives an empty string.
        /// </summary>
        private string GetObjectPropRef(object rawListOfObjectPropRef)
        {
            var objectPropRefValues = rawListOfObjectPropRef as List<ObjectPropertyReference>;
            var objectPropRefs = new List<string>();
            if (objectPropRefValues != null)
            {
                foreach (var objectPropRefValue in objectPropRefValues)
                {
                    var devObjPropPair = string.Format("{0}:{1}:{2}:{3}:{4}", objectPropRefValue.Objid, objectPropRefValue.Propid, objectPropRefValue.Arrayindex, objectPropRefValue.Listelement, objectPropRefValue.DeviceId);
                    objectPropRefs.Add(devObjPropPair);
                }
                return "{" + string.Join(";", objectPropRefs.ToArray()) + "}";
            }
            return string.Empty;
        }

        /// <summary>
        /// Wraps the time-value text in braces. An empty list gives "{}", for example, and two
        /// entries give "{8:0:1;17:30:NULL}".
        /// </summary>
        private static string GetTimeValues(object rawListOfTimeValues)
        {
            var timeValuesList = rawListOfTimeValues as List<TimeValue>;
            if (timeValuesList == null)
            {
                return string.Empty;
            }

            var allTimeValuesString = GetTimeValueString(timeValuesList);
            return "{" + allTimeValuesString + "}";
        }

        /// <summary>
        /// Each slave entry prints as "master:plant", and the entries are joined with ';' inside
        /// braces, so an empty list gives "{}".
        /// </summary>
        private static string GetSlaveList(object rawListOfSlaveValues)
        {
            var slaveList = rawListOfSlaveValues as List<SlaveList>;
            if (slaveList == null)
            {
                return string.Empty;
            }

            var allTimeValuesString = GetSlaveListString(slaveList);
            return "{" + allTimeValuesString + "}";
        }

        /// <summary>
        /// Builds a prefix that describes either the calendar reference or the date, then appends
        /// the event's time values in braces.
        /// </summary>
        private static string GetSpecialEvent(object specialEventRaw)
        {
            var specialEvent = specialEventRaw as SpecialEvent;
            if (specialEvent == null)
            {
                //so this maybe list...
                return GetSpecialEventList(specialEventRaw);
            }

            string calendarEntyStringValue;
            if (specialEvent.IsCalendarReference)
            {
                // A calendar reference prints as "[1] [objectId] ", keeping a trailing space so
                // the time-value braces follow after a blank.
                calendarEntyStringValue = String.Format("[1] [{0}] ", specialEvent.CalendarObjectId);
            }
            else
            {
                calendarEntyStringValue = GetSpecialEventDate(specialEvent);
            }

            var allTimeValuesString = GetTimeValueString(specialEvent.TimeValues);
            return calendarEntyStringValue + "{" + allTimeValuesString + "}";
        }

        /// <summary>
        /// Each element is copied field by field into a new SpecialEvent and formatted through
        /// GetSpecialEvent, and the results are joined with '_'. A null or non-list argument yields
        /// an empty string, which also stops GetSpecialEvent recursing further for unknown objects.
        /// </summary>
        private static string GetSpecialEventList(object specialEventRaw)
        {
            var specialEvents = specialEventRaw as List<SpecialEvent>;
            var decodedSpecialEvent = new List<string>();
            if (specialEvents != null)
                foreach (var specialEvent in specialEvents)
                {
                    var specialEventList = GetSpecialEvent(new SpecialEvent
                    {
                        CalendarEntry = specialEvent.CalendarEntry,
                        CalendarObjectId = specialEvent.CalendarObjectId,
                        IsCalendarReference = specialEvent.IsCalendarReference,
                        TimeValues = specialEvent.TimeValues,
                        Priority = specialEvent.Priority
                    });
                    decodedSpecialEvent.Add(specialEventList);
                }
            return String.Join("_", decodedSpecialEvent.ToArray());
        }

        /// <summary>
        /// Writes "hour:minute:value;" for every entry, then trims the final ';'. Entries 8:00 with
        /// "1" and 17:30 with an empty value give "8:0:1;17:30:NULL".
        /// </summary>
        private static string GetTimeValueString(IEnumerable<TimeValue> timeValues)
        {
            var timevalues = new StringBuilder();
            foreach (var v in timeValues)
            {
                timevalues.Append(String.Format("{0}:{1}", v.Time.Hour, v.Time.Minute));
                timevalues.Append(":");
                timevalues.Append(GetValueString(v));
                timevalues.Append(";");
            }

            // The length check keeps an empty sequence from calling Remove at index -1.
            if (timevalues.Length > 0)
            {
                timevalues.Remove(timevalues.Length - 1, 1);
            }

            return timevalues.ToString();

        }

        /// <summary>
        /// Writes "master:plant;" per entry and trims the last ';', with the same empty-sequence
        /// guard as GetTimeValueString.
        /// </summary>
        private static string GetSlaveListString(IEnumerable<SlaveList> slaveList)
        {
            var builder = new StringBuilder();
            foreach (var v in slaveList)
            {
                builder.Append(String.Format("{0}:{1}", v.MasterDeviceInstance, v.PlantID));
                builder.Append(";");
            }

            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            return builder.ToString();
        }

        private static string GetValueString(TimeValue timeValue)
        {
            // Null and empty values both print as "NULL", so the two cannot be told apart in the
            // output.
            return String.IsNullOrEmpty(timeValue.Value) ? "NULL" : timeValue.Value;
        }

        /// <summary>
        /// Prefixes start with "[0]" and then show the calendar entry kind in a second bracket: [1]
        /// for a range, [0] for a specific date, [2] for a recurring date. Dates use the wildcard
        /// helpers, and an unknown entry type gives an empty prefix.
        /// </summary>
        private static string GetSpecialEventDate(SpecialEvent specialEvent)
        {
            string str = String.Empty;
            switch (specialEvent.CalendarEntry.Type)
            {
                case CalendarEntryType.DateRange:
                    var dateRange = specialEvent.CalendarEntry.StartDate;
                    var dateRange1 = specialEvent.CalendarEntry.EndDate;
                    // The two dates are written back to back with no separator between the first
                    // "(Dow)" and the second year.
                    str = String.Format("[0] [1];{0}.{1}.{2}({3}){4}.{5}.{6}({7}) ",
                        GetYear(dateRange), GetMonth(dateRange), GetDay(dateRange), GetDow(dateRange.Dow),
                        GetYear(dateRange1), GetMonth(dateRange1), GetDay(dateRange1), GetDow(dateRange1.Dow));
                    break;
                case CalendarEntryType.SpecificDate:
                    var dateSpecific = specialEvent.CalendarEntry.StartDate;
                    str = String.Format("[0] [0];{0}.{1}.{2}({3}) ",
                      GetYear(dateSpecific), GetMonth(dateSpecific), GetDay(dateSpecific), GetDow(dateSpecific.Dow));
                    break;
                case CalendarEntryType.RecurringDate:
                    var recurring = specialEvent.CalendarEntry.RecurringEvent;
                    str = String.Format("[0] [2];{0}:{1}:{2} ",
                      recurring.Month, recurring.Week, recurring.WeekDay);
                    break;
            }
            return str;
        }

        /// <summary>
        /// Tries a single CalendarEntry first and then a list; list items are joined with ','
        /// rather than the ';' used by most other list formatters.
        /// </summary>
        private static string GetCalendarEnrty(object arg)
        {
            var calendarEntry = arg as CalendarEntry;
            if (calendarEntry != null)
            {
                return GetCalendarEntryString(calendarEntry);
            }

            var calendarEntries = arg as List<CalendarEntry>;
            if (calendarEntries != null)
            {
                var calName = calendarEntries.Select(GetCalendarEntryString).ToArray();
                return string.Join(",", calName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Calendar entries print with a single kind prefix ("[0] ", "[1] " or "[2] "), unlike
        /// special-event dates, which add the leading "[0]". A specific date with year 2155, month
        /// 255, day 1 and day of week 255 gives "[0] ****.**.1(***)".
        /// </summary>
        private static string GetCalendarEntryString(CalendarEntry calendarEntry)
        {
            switch (calendarEntry.Type)
            {
                case CalendarEntryType.SpecificDate:
                    return GetSpecificDateString(calendarEntry.StartDate);
                case CalendarEntryType.DateRange:
                    // A temporary DateRange is built only so the range can go through the same
                    // formatter as a standalone range.
                    return GetDateRangeString(new DateRange { EndDate = calendarEntry.EndDate, StartDate = calendarEntry.StartDate });
                case CalendarEntryType.RecurringDate:
                    return GetRecurringDateString(calendarEntry.RecurringEvent);
            }
            return string.Empty;
        }

        /// <summary>
        /// Accepts a TimeStamp as well as a BACnet DateTime, and prints both as "y/m/d(Dow)
        /// h:m:s.hh" with raw numeric fields. Any other argument gives an empty string.
        /// </summary>
        private static string GetDateTimeString(object dateTimeRaw)
        {
            var timeStamp = dateTimeRaw as TimeStamp;
            if (timeStamp != null)
            {
                return string.Format("{0}/{1}/{2}({3}) {4}:{5}:{6}.{7}", timeStamp.Date.Year, timeStamp.Date.Month, timeStamp.Date.Day, GetDow(timeStamp.Date.Dow),
                    timeStamp.Time.Hour, timeStamp.Time.Minute, timeStamp.Time.Second, timeStamp.Time.Hundredths);
            }
            var dateTime = dateTimeRaw as DateTime;
            if (dateTime != null)
            {
                return string.Format("{0}/{1}/{2}({3}) {4}:{5}:{6}.{7}", dateTime.Date.Year, dateTime.Date.Month, dateTime.Date.Day, GetDow(dateTime.Date.Dow),
                    dateTime.Time.Hour, dateTime.Time.Minute, dateTime.Time.Second, dateTime.Time.Hundredths);
            }
            return string.Empty;
        }

        /// <summary>
        /// Prints "(multiplier,modulo)"; a null or mistyped argument throws, which Format turns
        /// into an empty value.
        /// </summary>
        private string GetPrescaleString(object prescaleData)
        {
            var prescale = prescaleData as frPrescale;
            return string.Format("({0},{1})", prescale.Multiplier, prescale.ModuloDivide);
        }

        /// <summary>
        /// A Dtype of 0 prints the floating value, and 1 prints the integer value, both with the
        /// invariant culture; any other Dtype prints nothing.
        /// </summary>
        private string GetScaleString(object scaleData)
        {
            var scale = scaleData as frScale;
            if (scale.Dtype == 0)
            {
                return scale.FVal.ToString(CultureInfo.InvariantCulture);
            }
            if (scale.Dtype == 1)
            {
                return scale.IntVal.ToString(CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// Prints "[1] start end" with year.month.day(Dow) for each date, the two parts joined
        /// without a separator.
        /// </summary>
        private static string GetDateRangeString(object dateRangeRaw)
        {
            var dateRange = dateRangeRaw as DateRange;
            if (dateRange != null)
            {
                var startDate = dateRange.StartDate;
                var endDate = dateRange.EndDate;
                return string.Format("[1] {0}.{1}.{2}({3}){4}.{5}.{6}({7})",
                                     GetYear(startDate), GetMonth(startDate), GetDay(startDate), GetDow(startDate.Dow),
                                     GetYear(endDate), GetMonth(endDate), GetDay(endDate), GetDow(endDate.Dow));
            }
            return string.Empty;
        }

        private static string GetDay(Date startDate)
        {
            // A day of 255 prints as "**"; any other value prints as an invariant-culture number.
            return startDate.Day == 255 ? "**" : startDate.Day.ToString(CultureInfo.InvariantCulture);
        }

        private static string GetMonth(Date startDate)
        {
            // Same rule as GetDay: a month of 255 becomes "**".
            return startDate.Month == 255 ? "**" : startDate.Month.ToString(CultureInfo.InvariantCulture);
        }

        private static string GetYear(Date startDate)
        {
            // A year of 2155 prints as "****"; other years print as numbers.
            return startDate.Year == 2155 ? "****" : startDate.Year.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 0 gives "any", 1 to 7 give Mon to Sun, and 255 gives "***". Any other value from 8
        /// upward prints as its number, so 9 gives "9". A negative value fails the index check and
        /// throws.
        /// </summary>
        private static string GetDow(int dow)
        {
            if (dow < DayOfWeek.Count)
                return DayOfWeek[dow];
            if (dow == 255)
                return "***";
            return dow.ToString();
        }

        /// <summary>
        /// Prints a single date as "[0] year.month.day(Dow)" through the wildcard helpers; a
        /// non-Date argument gives an empty string.
        /// </summary>
        private static string GetSpecificDateString(object dateRangeRaw)
        {
            var dateRange = dateRangeRaw as Date;
            if (dateRange != null)
            {
                var startDate = dateRange;
                return string.Format("[0] {0}.{1}.{2}({3})",
                                     GetYear(startDate), GetMonth(startDate), GetDay(startDate), GetDow(startDate.Dow));
            }
            return string.Empty;
        }

        /// <summary>
        /// Prints the month, week and weekday of a recurring event as raw numbers after "[2] ",
        /// with no day-name lookup.
        /// </summary>
        private static string GetRecurringDateString(object dateRangeRaw)
        {
            var recuringEvent = dateRangeRaw as RecurringEvent;
            if (recuringEvent != null)
            {
                return string.Format("[2] {0}:{1}:{2}",
                                     recuringEvent.Month, recuringEvent.Week, recuringEvent.WeekDay);
            }
            return string.Empty;
        }

        /// <summary>
        /// Null items print as "NULL", and items are joined with ';', so [1, null, 3] gives
        /// "1;NULL;3".
        /// </summary>
        private static string GetIntListString(object uintRawList)
        {
            var intList = uintRawList as List<int?>;
            if (intList != null)
            {
                var convertedValues = intList.Select(value =>
                {
                    if (value.HasValue)
                    {
                        return value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    return "NULL";
                }).ToList();
                return JoinStrings(convertedValues);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same scheme as GetIntListString, for unsigned values.
        /// </summary>
        private static string GetUIntListString(object uintRawList)
        {
            var uintList = uintRawList as List<uint?>;
            if (uintList != null)
            {
                var convertedValues = uintList.Select(value =>
                {
                    if (value.HasValue)
                    {
                        return value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    return "NULL";
                }).ToList();
                return JoinStrings(convertedValues);
            }
            return string.Empty;
        }

        /// <summary>
        /// Values use the N4 format with the current culture, so group separators and four decimals
        /// appear. Under a culture with comma grouping, 1234.5 prints "1,234.5000", and null items
        /// print "NULL".
        /// </summary>
        private static string GetDoubleListString(object doubleRawList)
        {
            var doubleList = doubleRawList as List<double?>;

            if (doubleList != null)
            {
                var convertedValues = doubleList.Select(value =>
                {
                    if (value.HasValue)
                    {
                        return String.Format("{0:N4}", value.Value);
                    }
                    return "NULL";
                }).ToList();
                return String.Join(";", convertedValues);
            }
            return string.Empty;
        }

        /// <summary>
        /// Each boolean prints TRUE or FALSE, joined with ';'; a mistyped argument gives an empty
        /// string.
        /// </summary>
        private static string GetBoolListString(object boolArrayRaw)
        {
            var boolList = boolArrayRaw as List<bool>;
            if (boolList != null)
            {
                var convertedValues = boolList.Select(value => Convert.ToBoolean(value) ? "TRUE" : "FALSE");
                return JoinStrings(convertedValues);
            }
            return string.Empty;
        }

        /// <summary>
        /// The shared ';' joiner used by most list formatters.
        /// </summary>
        private static string JoinStrings(IEnumerable<string> listOfString)
        {
            return string.Join(";", listOfString);
        }

        /// <summary>
        /// Returns one property per input entry, in input order. Object type and instance come from
        /// splitting ObjectId. Null, no-error and error results skip the formatter map entirely.
        /// For other results, an unregistered data type leaves Value empty, and any exception from
        /// a formatter is caught so one bad value blanks only its own property.
        /// </summary>
        public IEnumerable<BacnetProperty> Format(IEnumerable<UnformattedBacnetPropertyData> unformatedPropertyDatas)
        {
            var formattedBacnetProperties = new List<BacnetProperty>();
            foreach (var unformatedPropertyData in unformatedPropertyDatas)
            {
                // Each property starts with an empty Value and is marked filled, so every path
                // below only needs to set what differs.
                var bacnetProperty = new BacnetProperty { Value = String.Empty, PropertyId = unformatedPropertyData.PropertyId, Name = String.Empty, IsFilled = true, ArrayIndex = unformatedPropertyData.ArrayIndex, ParentBacnetObjectType = (BacnetObjectType)BitOperationsHelper.GetObjectType(unformatedPropertyData.ObjectId), ParentObjectInstanceId = BitOperationsHelper.GetInstanceId(unformatedPropertyData.ObjectId) };
                if (unformatedPropertyData.ApplicationDataType == ApplicationDatatypes.AdtNull)
                {
                    //Return "NULL".
                    bacnetProperty.Value = "NULL";
                    formattedBacnetProperties.Add(bacnetProperty);
                }
                else if (unformatedPropertyData.ApplicationDataType == ApplicationDatatypes.AdtNoError)
                {
                    //Return empty value.
                    bacnetProperty.Value = String.Empty;
                    formattedBacnetProperties.Add(bacnetProperty);
                }
                else if (unformatedPropertyData.ApplicationDataType == ApplicationDatatypes.AdtError)
                {
                    //Return empty value.
                    bacnetProperty.Value = String.Empty;
                    bacnetProperty.ErrorClass = unformatedPropertyData.ErrorClass;
                    // The error code is cast to uint to fit the property's field.
                    bacnetProperty.ErrorCode = (uint)unformatedPropertyData.ErrorCode;
                    formattedBacnetProperties.Add(bacnetProperty);
                }
                else
                {
                    var dataType = unformatedPropertyData.PropertyDataType;
                    // An unregistered type still adds the property, with an empty Value, so the
                    // output count always matches the input.
                    if (!_dataTypeFormattersMap.ContainsKey(dataType))
                    {
                        formattedBacnetProperties.Add(bacnetProperty);
                        continue;
                    }
                    var formatter = _dataTypeFormattersMap[dataType];
                    try
                    {
                        bacnetProperty.Value = formatter(unformatedPropertyData.Data);
                    }
                    catch (Exception)
                    {
                        bacnetProperty.Value = String.Empty;
                    }
                    formattedBacnetProperties.Add(bacnetProperty);
                }
            }
            return formattedBacnetProperties;
        }

        /// <summary>
        /// Applies the first decoded entry's error class and code to every requested write
        /// property, or to the read properties when no writes were requested. The decoded sequence
        /// must hold at least one entry, or indexing it throws. The returned array is the one whose
        /// entries were updated.
        /// </summary>
        public IEnumerable<BacnetProperty> FormatWriteResponse(IEnumerable<UnformattedBacnetPropertyData> decodedPropertyDatas, BacnetReadWriteRequest bacnetReadWriteRequest)
        {
            var decodedResponse = decodedPropertyDatas.ToList();
            var responsePropertyList = bacnetReadWriteRequest.RequestedPropertiesToWrite.Any()
                ? bacnetReadWriteRequest.RequestedPropertiesToWrite.ToArray()
                : bacnetReadWriteRequest.RequestedPropertiesToRead.ToArray();

            foreach (var property in responsePropertyList)
            {
                property.ErrorClass = decodedResponse[0].ErrorClass;
                property.ErrorCode = (uint)decodedResponse[0].ErrorCode;
            }
            return responsePropertyList;
        }
    }
}
