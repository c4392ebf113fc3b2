/*
 * Decodes one BACnet value of a structured, non-array type from a byte cursor into a typed object,
 * and stores it on the property data. The constructor builds a table that maps each supported
 * ApplicationDatatypes value to a filler delegate and a result type. DoesSupport checks that
 * table, and DecodeData looks up the filler, runs it against the shared BacnetByteData and stamps
 * the registered type on success. Fillers peek at tag bytes through GetByte and advance through
 * the decode helpers or NextSeekIndex, so the cursor position left behind is what the caller gets
 * back. Callers should check DoesSupport before DecodeData, because the lookup uses the dictionary
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using DateTime = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes.DateTime;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
{
    ///<summary>
    ///Non Primitive Non Array Decoder
    ///</summary>
    internal class NonPrimitiveNonArrayDecoder : IBacnetPacketDecoder
    {
        /// <summary>
        /// Application Data Type TO Decoder mapper
        /// </summary>
        private readonly Dictionary<ApplicationDatatypes, DecoderInfo> _adtToDecoderMapper;

        /// <summary>
        /// DecodeData
        /// </summary>
        /// <param name="unformattedBacnetPropertyData"></param>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public PacketDecodeResult DecodeData(UnformattedBacnetPropertyData unformattedBacnetPropertyData, BacnetByteData data, int length)
        {
            // The two DecodeData overloads differ only in parameter order; this one forwards to
            // the int overload and wraps its code. That overload returns either 0 or a negative
            // filler code, so IsSuccess is true exactly when the filler returned a non-negative
            // value, and PacketError carries the negative code otherwise.
            var error = DecodeData(unformattedBacnetPropertyData, length, data);
            // NextSeekIndex is read from data after decoding, so it points past whatever bytes the
            // filler consumed. This holds on failure too, where the cursor may stop partway
            // through the value.
            return new PacketDecodeResult { FilledPropertyData = unformattedBacnetPropertyData, IsSuccess = error == 0, NextSeekIndex = data.NextSeekIndex, PacketError = error };
        }

        /// <summary>
        /// To validate is BacnetPacketDecoder supports the type of data provided.
        /// </summary>
        /// <param name="applicationDatatypes"></param>
        /// <param name="isArray"></param>
        /// <returns></returns>
        public bool DoesSupport(ApplicationDatatypes applicationDatatypes, bool isArray)
        {
            // Array-valued properties are left to other decoders even when the element type is
            // registered here.
            if (isArray)
            {
                return false;
            }
            return _adtToDecoderMapper.ContainsKey(applicationDatatypes);
        }


        /// <summary>
        /// Decoding bacnet byte data to Non Primitive Non Array objects
        /// </summary>
        /// <param name="unformattedBacnetPropertyData"></param>
        /// <param name="length"></param>
        /// <param name="bacnetByteData"></param>
        /// <returns>DecodeResult</returns>
        public int DecodeData(UnformattedBacnetPropertyData unformattedBacnetPropertyData, int length, BacnetByteData bacnetByteData)
        {
            // The dictionary indexer throws KeyNotFoundException for a type not registered in the
            // constructor.
            var decoderInfo = _adtToDecoderMapper[unformattedBacnetPropertyData.ApplicationDataType];
            // Only the byte data is set on the dependency. Every filler reads and moves this same
            // BacnetByteData, so the bytes they consume move the caller's cursor.
            var decoderMethodDependency = new DecoderMethodDependency { BanetByteData = bacnetByteData, };
            // A negative filler return code is passed back to the caller. Otherwise this method
            // reports 0.
            var fillResult = decoderInfo.DecodeMethod(decoderMethodDependency, unformattedBacnetPropertyData);
            // Fillers report success with either 0 or 1 (FillDateRange, FillDateTime and
            // FillTimeStamp return 1), so only the sign is tested.
            if (fillResult < 0)
                return fillResult;
            // This overwrites any PropertyDataType the filler set with the type registered in the
            // mapper. For AdtTimeStamp that is DateTime, whose formatter also takes a TimeStamp.
            unformattedBacnetPropertyData.PropertyDataType = decoderInfo.DecodedDataType;
            return 0;
        }

        ///<summary>
        ///Decoder Constructor
        ///</summary>
        public NonPrimitiveNonArrayDecoder()
        {
            // Each of the nine registrations pairs a type with its filler and with the type
            // stamped on success. FillMapper uses Dictionary.Add, so registering the same type
            // twice would throw ArgumentException. AdtDateTime and AdtTimeStamp share DateTime as
            // their result type.
            _adtToDecoderMapper = new Dictionary<ApplicationDatatypes, DecoderInfo>();
            FillMapper(ApplicationDatatypes.AdtDateRange, FillDateRange, typeof(DateRange));
            FillMapper(ApplicationDatatypes.AdtDateTime, FillDateTime, typeof(DateTime));
            FillMapper(ApplicationDatatypes.AdtTimeStamp, FillTimeStamp, typeof(DateTime));
            FillMapper(ApplicationDatatypes.AdtDeviceObjectPropertyReference, FillObjectPropertyReferences, typeof(DeviceObjectPropertyReference));
            FillMapper(ApplicationDatatypes.AdtEventParameter, FillEventParameters, typeof(EventParameter));
            FillMapper(ApplicationDatatypes.AdtCalendarEntry, FillCalendarEntry, typeof(CalendarEntry));
            FillMapper(ApplicationDatatypes.AdtSpecialEvent, FillSpecialEvent, typeof(SpecialEvent));
            FillMapper(ApplicationDatatypes.AdtScale, FillScale, typeof(frScale));
            FillMapper(ApplicationDatatypes.AdtPreScale, FillPrescale, typeof(frPrescale));
        }

        /// <summary>
        /// Reads a prescale as context tag 0 (multiplier) followed by context tag 1 (modulo
        /// divide), both unsigned. A missing or wrong tag returns -17 and leaves Data untouched. If
        /// the second tag fails, the cursor has already moved past the multiplier.
        /// </summary>
        private int FillPrescale(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var prescale = new frPrescale();
            // Masking with 0xF8 drops the low three bits, which hold the BACnet length, so any
            // length matches: 0x09 (tag 0, one byte) & 0xF8 = 0x08. GetByte is only inspected
            // here; the helper call that follows reads from the same position.
            if ((methodDependency.BanetByteData.GetByte & 0xF8) != 0x08)
                return -17;
            prescale.Multiplier = BacnetDataDecodeHelper.DecodeUint(methodDependency.BanetByteData);
            if ((methodDependency.BanetByteData.GetByte & 0xF8) != 0x18) return -17;
            prescale.ModuloDivide = BacnetDataDecodeHelper.DecodeUint(methodDependency.BanetByteData);
            unformattedBacnetPropertyData.Data = prescale;
            return 0;
        }

        /// <summary>
        /// Reads a scale as a choice: context tag 0 carries a REAL (Dtype 0) and context tag 1
        /// carries a signed integer (Dtype 1). If the current byte is neither tag, nothing is read
        /// and the cursor does not move. In that case the new frScale is still stored, with its
        /// fields as its constructor leaves them, and 0 is returned.
        /// </summary>
        private int FillScale(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var scale = new frScale();
            if ((methodDependency.BanetByteData.GetByte & 0xF8) == 0x08)
            {
                scale.Dtype = 0;
                scale.FVal = BacnetDataDecodeHelper.DecodeReal(methodDependency.BanetByteData);
            }
            else if ((methodDependency.BanetByteData.GetByte & 0xF8) == 0x18)
            {
                scale.Dtype = 1;
                scale.IntVal = BacnetDataDecodeHelper.DecodeInt(methodDependency.BanetByteData);
            }
            unformattedBacnetPropertyData.Data = scale;
            return 0;
        }

        /// <summary>
        /// Hands the whole value to NonPrimitiveTypeDecodeHelper along with the dependency's
        /// Length, and returns 0 whatever the helper produced.
        /// </summary>
        private static int FillSpecialEvent(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var specialEvent = NonPrimitiveTypeDecodeHelper.DecodeSpecialEvent(decoderMethodDependency.BanetByteData, decoderMethodDependency.Length);
            unformattedBacnetPropertyData.Data = specialEvent;
            unformattedBacnetPropertyData.PropertyDataType = typeof(SpecialEvent);
            return 0;
        }

        /// <summary>
        /// Same shape as FillSpecialEvent, for a calendar entry.
        /// </summary>
        private static int FillCalendarEntry(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var calendarEntry = NonPrimitiveTypeDecodeHelper.DecodeCalendarEntry(decoderMethodDependency.BanetByteData, decoderMethodDependency.Length);
            unformattedBacnetPropertyData.Data = calendarEntry;
            unformattedBacnetPropertyData.PropertyDataType = typeof(CalendarEntry);
            return 0;
        }

        /// <summary>
        /// Builds the table entry that DoesSupport and DecodeData consult.
        /// </summary>
        private void FillMapper(ApplicationDatatypes adtType, Func<DecoderMethodDependency, UnformattedBacnetPropertyData, int> decodeMethod, Type decodedDataType)
        {
            var decoderMethodInfo = new DecoderInfo { DecodedDataType = decodedDataType, DecodeMethod = decodeMethod };
            _adtToDecoderMapper.Add(adtType, decoderMethodInfo);
        }

        /// <summary>
        /// Reads a device object property reference. Context tag 0 (object id) and context tag 1
        /// (property id) are required, and each returns -17 if absent; tags 2 and 3 are optional.
        /// All four values are decoded as unsigned words.
        /// </summary>
        private static int FillObjectPropertyReferences(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var deviceObjectPropertyReference = new DeviceObjectPropertyReference();
            var bacnetByteData = decoderMethodDependency.BanetByteData;
            if ((bacnetByteData.GetByte & 0xF8) != 0x08)
                return -17;

            deviceObjectPropertyReference.ObjectId = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);

            if ((bacnetByteData.GetByte & 0xF8) != 0x18)
                return -17;

            deviceObjectPropertyReference.PropertyId = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);

            // The array index and device id are optional trailing fields. When their tag (2 =
            // 0x28, 3 = 0x38) is absent, nothing is read and uint.MaxValue is used. Cast to int in
            // an unchecked context, that gives -1. The closing tag 3 (0x3F) that ends a ReadProperty answer is no device id.
            deviceObjectPropertyReference.ArrayIndex = (int)((bacnetByteData.GetByte & 0xF8) == 0x28 ? BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData) : uint.MaxValue);

            // Example for the device-id test: 0x3C (context tag 3, length 4) masks to 0x38 and its
            // low bits are 4 < 5, so it is decoded. 0x3F also masks to 0x38, but its low bits are
            // 7, so DeviceId becomes -1 and the byte stays for the caller.
            deviceObjectPropertyReference.DeviceId = (int)((bacnetByteData.GetByte & 0xF8) == 0x38 && (bacnetByteData.GetByte & 0x07) < 5 ? BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData) : uint.MaxValue);

            unformattedBacnetPropertyData.Data = deviceObjectPropertyReference;
            unformattedBacnetPropertyData.PropertyDataType = typeof(DeviceObjectPropertyReference);
            return 0;
        }

        /// <summary>
        /// Expects two BACnet application-tagged Dates in a row, start then end. 0xA4 is
        /// application tag 10 with length 4. A missing end tag returns -17 after the start date has
        /// already been consumed.
        /// </summary>
        private static int FillDateRange(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (decoderMethodDependency.BanetByteData.GetByte != 0xA4)
                return -17;
            var startDate = BacnetDataDecodeHelper.DecodeDateString(decoderMethodDependency.BanetByteData);
            if (decoderMethodDependency.BanetByteData.GetByte != 0xA4)
                return -17;
            var endDate = BacnetDataDecodeHelper.DecodeDateString(decoderMethodDependency.BanetByteData);
            var dateRange = new DateRange { StartDate = startDate, EndDate = endDate };
            unformattedBacnetPropertyData.Data = dateRange;
            unformattedBacnetPropertyData.PropertyDataType = typeof(DateRange);
            return 1;
        }

        /// <summary>
        /// Returns 0 in every case, so an unrecognised event type yields an empty EventParameter
        /// rather than an error code. The EventParameter created on the first line is replaced by
        /// the helper's result.
        /// </summary>
        private static int FillEventParameters(DecoderMethodDependency decoderMethodDependency,
                                               UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var eventEnrollmentParams = new EventParameter();
            eventEnrollmentParams = ReadEventEnrollmentParametersBasedOnEventType(decoderMethodDependency);
            unformattedBacnetPropertyData.Data = eventEnrollmentParams;
            unformattedBacnetPropertyData.PropertyDataType = typeof(EventParameter);
            return 0;
        }

        private static EventParameter ReadEventEnrollmentParametersBasedOnEventType(DecoderMethodDependency decoderMethodDependency)
        {
            var eventEnrollmentParams = new EventParameter();

            // The raw current byte, not a decoded value, is compared with the EventType members.
            // On no match nothing is consumed, and a fresh EventParameter is returned with its
            // fields as constructed.
            switch ((EventType)decoderMethodDependency.BanetByteData.GetByte)
            {
                case EventType.OutOfRange:
                    eventEnrollmentParams = FillOutOfRangeParams(decoderMethodDependency);
                    break;

                case EventType.UnsignedRange:
                    eventEnrollmentParams = FillUnsignedRangeParams(decoderMethodDependency);
                    break;

                case EventType.FloatingLimit:
                    eventEnrollmentParams = FillFloatingLimitParams(decoderMethodDependency);
                    break;

                case EventType.ChangeOfStateCount:
                    eventEnrollmentParams = FillChangeOfStateParams(decoderMethodDependency);
                    break;

                case EventType.CommandFailure:
                    eventEnrollmentParams = FillCommandFailureParams(decoderMethodDependency);
                    break;
            }
            return eventEnrollmentParams;
        }

        /// <summary>
        /// Fills Out of Range Event Param
        /// </summary>
        /// <returns>EventParameter</returns>
        private static EventParameter FillOutOfRangeParams(DecoderMethodDependency decoderMethodDependency)
        {
            var eventParam = new EventParameter();
            // Each event-type filler steps past the selector byte before it reads its fields.
            decoderMethodDependency.BanetByteData.MoveToNextByte();

            // Time delay, low limit, high limit and deadband are read in this fixed order without
            // any tag checks; each helper call consumes whatever value comes next. Nothing after
            // the deadband is consumed, and EventType is 5 whenever the reads complete.
            eventParam.timeDelay = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);
            eventParam.LowLimit = BacnetDataDecodeHelper.DecodeReal(decoderMethodDependency.BanetByteData);
            eventParam.HighLimit = BacnetDataDecodeHelper.DecodeReal(decoderMethodDependency.BanetByteData);
            eventParam.Deadband = BacnetDataDecodeHelper.DecodeReal(decoderMethodDependency.BanetByteData);
            eventParam.EventType = 5u;
            return eventParam;
        }

        /// <summary>
        /// Fills Unsigned Range Event Params
        /// </summary>
        /// <returns>EventParameter</returns>
        private static EventParameter FillUnsignedRangeParams(DecoderMethodDependency decoderMethodDependency)
        {
            var eventParam = new EventParameter();
            var bacnetByteData = decoderMethodDependency.BanetByteData;
            bacnetByteData.MoveToNextByte();

            // The three unsigned values are read in fixed order without tag checks.
            eventParam.timeDelay = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);
            eventParam.LowLimits = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);
            eventParam.HighLimits = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);
            // EventType is set only when the closing tag 11 (0xBF) follows, but the limits read above
            // are kept either way.
            if (bacnetByteData.GetByte != 0xBF)
                return eventParam;
            // Consumes the closing tag, so on this path the cursor ends after the whole event
            // parameter.
            bacnetByteData.NextSeekIndex++;

            eventParam.EventType = 11u;
            return eventParam;
        }

        /// <summary>
        /// Reads the properties of Event Enrollment Object
        /// </summary>
        /// <returns>EventParameter</returns>
        private static EventParameter FillChangeOfStateParams(DecoderMethodDependency decoderMethodDependency)
        {
            var eventParam = new EventParameter();
            var bacnetByteData = decoderMethodDependency.BanetByteData;
            bacnetByteData.MoveToNextByte();

            // If the byte after the selector is not context tag 0, the empty parameter is returned
            // with only the selector consumed.
            if ((bacnetByteData.GetByte & 0xF8) != 0x08)
                return eventParam;

            eventParam.timeDelay = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);
            // An opening tag 1 (0x1E) before the alarm value is stepped over when present.
            if (bacnetByteData.GetByte == 0x1E)
                bacnetByteData.NextSeekIndex++;
            // The alarm value is read as an unsigned word. Any closing tags after it are left
            // unread, and EventType 1 is set once the value is read.
            eventParam.AlarmValue = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);
            eventParam.EventType = 1u;

            return eventParam;
        }

        /// <summary>
        /// 0x0A, 0x00, 0x1E, 0x0C, Fills Floating Value Set Point Reference Object
        /// </summary>>
        /// <returns></returns>
        private static EventParameter FillFloatingLimitParams(DecoderMethodDependency decoderMethodDependency)
        {
            // Walks time delay [0], then a set-point reference wrapped in opening and closing tag
            // 1 (0x1E, 0x1F). The reference holds object id [0], property id [1], optional array
            // index [2] and optional device id [3]. After it come low diff limit [2], high diff
            // limit [3] and deadband [4]. Any unexpected tag returns early with the fields read so
            // far kept and EventType left unset.
            var eventParam = new EventParameter();
            var bacnetByteData = decoderMethodDependency.BanetByteData;
            bacnetByteData.MoveToNextByte();

            if ((bacnetByteData.GetByte & 0xF8) != 0x08)
                return eventParam;
            eventParam.timeDelay = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);

            if (bacnetByteData.GetByte != 0x1E)
                return eventParam;
            bacnetByteData.NextSeekIndex++;

            if ((bacnetByteData.GetByte & 0xF8) != 0x08)
                return eventParam;
            eventParam.SetPointReference.Objid = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);

            if ((bacnetByteData.GetByte & 0xF8) != 0x18)
                return eventParam;
            eventParam.SetPointReference.Propid = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);
            // Absent optional fields become -1, through the same uint.MaxValue cast used in
            // FillObjectPropertyReferences.
            eventParam.SetPointReference.Arrayindex = (int)((bacnetByteData.GetByte & 0xF8) == 0x28 ? BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData) : uint.MaxValue);

            eventParam.SetPointReference.DeviceId = (int)((bacnetByteData.GetByte & 0xF8) == 0x38 ? BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData) : uint.MaxValue);

            if (bacnetByteData.GetByte != 0x1F)
                return eventParam;
            bacnetByteData.NextSeekIndex++;

            if ((bacnetByteData.GetByte & 0xF8) != 0x28)
                return eventParam;
            eventParam.LowDiffLimit = BacnetDataDecodeHelper.DecodeReal(decoderMethodDependency.BanetByteData);

            if ((bacnetByteData.GetByte & 0xF8) != 0x38)
                return eventParam;
            eventParam.HighDiffLimit = BacnetDataDecodeHelper.DecodeReal(decoderMethodDependency.BanetByteData);

            if ((bacnetByteData.GetByte & 0xF8) != 0x48)
                return eventParam;
            eventParam.Deadband = BacnetDataDecodeHelper.DecodeReal(decoderMethodDependency.BanetByteData);
            // One byte after the deadband is skipped without being checked. EventType 4 is then
            // set only if the next byte is 0x4F (closing tag 4), and that byte is itself not
            // consumed.
            bacnetByteData.NextSeekIndex++;
            if (bacnetByteData.GetByte != 0x4F)
                return eventParam;
            eventParam.EventType = 4u;
            return eventParam;
        }

        /// <summary>
        /// Fills Cmmand Failure Event Parameters
        /// </summary>
        /// <returns>EventParameter</returns>
        private static EventParameter FillCommandFailureParams(DecoderMethodDependency decoderMethodDependency)
        {
            // Walks time delay [0], then a feedback reference inside opening and closing tag 1,
            // holding object id [0], property id [1], optional array index [2] and optional device
            // id [3]. It then expects closing tag 3 (0x3F). Both closing tags are consumed, so on
            // full success the cursor lands after 0x3F; EventType 3 is set only on that path.
            var eventParam = new EventParameter();
            var bacnetByteData = decoderMethodDependency.BanetByteData;
            // Step past the selector byte, as the other event-type fillers do.
            bacnetByteData.MoveToNextByte();
            if ((bacnetByteData.GetByte & 0xF8) != 0x08)
                return eventParam;
            eventParam.timeDelay = BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);

            if (bacnetByteData.GetByte != 0x1E)
                return eventParam;
            bacnetByteData.NextSeekIndex++;

            if ((bacnetByteData.GetByte & 0xF8) != 0x08)
                return eventParam;
            eventParam.FeedbackReference.Objid = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);

            if ((bacnetByteData.GetByte & 0xF8) != 0x18)
                return eventParam;
            eventParam.FeedbackReference.Propid = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData);

            // Absent optional array index and device id fall back to -1, as uint.MaxValue cast to
            // int.
            eventParam.FeedbackReference.Arrayindex = (int)((bacnetByteData.GetByte & 0xF8) == 0x28 ? BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData) : uint.MaxValue);

            eventParam.FeedbackReference.DeviceId = (int)((bacnetByteData.GetByte & 0xF8) == 0x38 ? BacnetDataDecodeHelper.DecodeUnsignedWord(decoderMethodDependency.BanetByteData) : uint.MaxValue);

            if (bacnetByteData.GetByte != 0x1F)
                return eventParam;
            bacnetByteData.NextSeekIndex++;

            if (bacnetByteData.GetByte != 0x3F)
                return eventParam;
            bacnetByteData.NextSeekIndex++;
            eventParam.EventType = 3u;
            return eventParam;
        }

        /// <summary>
        /// Expects an application Date (0xA4) followed by an application Time (0xB4: tag 11, length
        /// 4). A missing Time tag returns -17 after the date bytes have already been consumed.
        /// </summary>
        private static int FillDateTime(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (decoderMethodDependency.BanetByteData.GetByte != 0xA4)
                return -17;
            var dateString = BacnetDataDecodeHelper.DecodeDateString(decoderMethodDependency.BanetByteData);
            if (decoderMethodDependency.BanetByteData.GetByte != 0xB4)
                return -17;
            var timeString = BacnetDataDecodeHelper.DecodeTimeString(decoderMethodDependency.BanetByteData);
            var dateTime = new DateTime { Date = dateString, Time = timeString };
            unformattedBacnetPropertyData.Data = dateTime;
            unformattedBacnetPropertyData.PropertyDataType = typeof(DateTime);
            return 1;
        }

        /// <summary>
        /// Decodes exactly one timestamp by passing isPropertyArray as false, and stores it. Any
        /// negative code from the list reader becomes -17.
        /// </summary>
        private static int FillTimeStamp(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            List<TimeStamp> listOfTimeStamp;
            if (GetListOfTimeStamps(false, decoderMethodDependency.BanetByteData, out listOfTimeStamp) < 0)
                return -17;

            // In the non-array case the list reader adds one entry before it returns 1, so index 0
            // exists here.
            unformattedBacnetPropertyData.Data = listOfTimeStamp[0];
            unformattedBacnetPropertyData.PropertyDataType = typeof(TimeStamp);
            return 1;
        }

        /// <summary>
        /// Reads up to three timestamps in sequence; with isPropertyArray false the loop stops
        /// after the first. On a helper failure it returns -1 at once, and the out list keeps the
        /// timestamps decoded so far. Example: with isPropertyArray true and a failing third
        /// decode, the result is -1 with two entries in the list.
        /// </summary>
        private static int GetListOfTimeStamps(bool isPropertyArray, BacnetByteData bacnetByteData, out List<TimeStamp> listOfTimeStamp)
        {
            listOfTimeStamp = new List<TimeStamp>();
            for (var i = 0; i < 3; i++)
            {
                TimeStamp timeStamp;
                if (NonPrimitiveTypeDecodeHelper.DecodeTimeStamp(bacnetByteData, out timeStamp) < 0)
                    return -1;
                listOfTimeStamp.Add(timeStamp);
                if (!isPropertyArray)
                    break;
            }
            return 1;
        }
    }
}
