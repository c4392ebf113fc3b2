/*
 * Decodes BACnet property values that are arrays of constructed types from one shared byte cursor:
 * object lists, timestamps, daily schedules, calendar entries, special events, object property
 * references and slave lists. The constructor builds a table that maps each application data type
 * to its decode method. DoesSupport checks that table, and DecodeData looks up the method, runs it
 * against the BacnetByteData and the end index, and wraps the result. Each decode method advances
 * the same cursor and, on success, stores a typed list in the property's Data and
 * PropertyDataType; it returns DecodeValueOutOfRange when the bytes do not fit its layout.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
{
    internal class NonPrimitiveArrayTypeDecoder : IBacnetPacketDecoder
    {
        /// <summary>
        /// Keyed by application data type; holds the result list type and the method that fills it.
        /// Only the constructor writes to it.
        /// </summary>
        private readonly Dictionary<ApplicationDatatypes, DecoderInfo> _appDataTypeToDecoderMapper;

        private const Int32 BinaryThreeBits = 7;
        private const Int32 WordLength = 4;

        /// <summary>
        /// Number of timestamps read for a timestamp array; the byte length is not consulted for
        /// this type.
        /// </summary>
        private const Int32 TimeStampArrayDecodeLimit = 3;
        /// <summary>
        /// Negative error code returned by the decode methods; DecodeData reports any nonzero
        /// result as a failure.
        /// </summary>
        private const Int32 DecodeValueOutOfRange = -17;
        /// <summary>
        /// Tag bytes compared whole against the current byte: an entry starts with opening tag 1,
        /// and the whole array ends with closing tag 4.
        /// </summary>
        private const Int32 OpeningTagNumber1 = 30;
        private const Int32 ClosingTagNumber4 = 79;
        /// <summary>
        /// Keeps the high four bits of a tag byte, where the tag number sits. TagNumber0, 1 and 2
        /// are those tag numbers shifted left by four, so 46 &amp; 240 = 32 selects TagNumber2.
        /// </summary>
        private const Int32 TagNumberMask = 240;
        private const Int32 TagNumber0 = 0;
        private const Int32 TagNumber1 = 16;
        private const Int32 TagNumber2 = 32;

        public NonPrimitiveArrayTypeDecoder()
        {
            // Dictionary.Add throws on a duplicate key, so each data type can be registered only
            // once.
            _appDataTypeToDecoderMapper = new Dictionary<ApplicationDatatypes, DecoderInfo>();
            FillMapper(typeof (List<ValueAndTypePair>),
                ApplicationDatatypes.AdtObjectList, FillObjectList);
            FillMapper(typeof (List<TimeStamp>),
                ApplicationDatatypes.AdtTimeStamp, FillTimeStamp);
            FillMapper(typeof (List<TimeValue>),
                ApplicationDatatypes.AdtDailySchedule, FillDailyScheduleTimeValue);
            FillMapper(typeof (List<CalendarEntry>),
                ApplicationDatatypes.AdtCalendarEntry, FillCalendarEntryList);
            FillMapper(typeof (List<SpecialEvent>),
               ApplicationDatatypes.AdtSpecialEvent, FillSpecialEventList);
            FillMapper(typeof(List<ObjectPropertyReference>),
               ApplicationDatatypes.AdtObjPropRef, FillObjPropRef);
            FillMapper(typeof(List<SlaveList>),
               ApplicationDatatypes.AdtSlaveList, FillSlaveList);
        }

        /// <summary>
        /// Pairs the list type with its decode method so that GetDecodeData can find both from the
        /// data type alone.
        /// </summary>
        private void FillMapper(Type decodedDataType, ApplicationDatatypes adtType, Func<DecoderMethodDependency, UnformattedBacnetPropertyData, int> method)
        {
            var decoderInfo = new DecoderInfo
            {
                DecodedDataType = decodedDataType,
                DecodeMethod = method
            };
            _appDataTypeToDecoderMapper.Add(adtType, decoderInfo);
        }

        public PacketDecodeResult DecodeData(UnformattedBacnetPropertyData unformattedBacnetPropertyData,
            BacnetByteData data, int length)
        {
            // The decoder moves data's cursor as it reads, so NextSeekIndex below is read after
            // decoding and points past the bytes consumed.
            var decodingResult = GetDecodeData(unformattedBacnetPropertyData, length, data);
            // Success means exactly 0. Any other value, such as -17, is passed through as
            // PacketError.
            return new PacketDecodeResult
            {
                FilledPropertyData = unformattedBacnetPropertyData,
                IsSuccess = decodingResult == 0,
                NextSeekIndex = data.NextSeekIndex,
                PacketError = decodingResult
            };
        }

        public bool DoesSupport(ApplicationDatatypes applicationDatatypes, bool isArray)
        {
            // Only array values are handled here, even for a mapped type.
            return _appDataTypeToDecoderMapper.ContainsKey(applicationDatatypes) & isArray;
        }

        private int GetDecodeData(UnformattedBacnetPropertyData unformattedBacnetPropertyData, int length,BacnetByteData bacnetByteData)
        {
            // The indexer throws KeyNotFoundException for an unmapped type, so callers must check
            // DoesSupport first.
            var decoderInfo = _appDataTypeToDecoderMapper[unformattedBacnetPropertyData.ApplicationDataType];
            var decoderMethodDependency = new DecoderMethodDependency
            {
                BanetByteData = bacnetByteData,
                Length = length
            };
            return decoderInfo.DecodeMethod(decoderMethodDependency, unformattedBacnetPropertyData);
        }

        /// <summary>
        /// Reads a sequence of opening-tag-1 entries, each holding a master device instance and a
        /// plant id, until the end index or closing tag 4.
        /// </summary>
        private static int FillSlaveList(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var slaveLists = new List<SlaveList>();
            BacnetByteData bacnetByteData = decoderMethodDependency.BanetByteData;
            while (bacnetByteData.NextSeekIndex < decoderMethodDependency.Length)
            {
                var startIndex = bacnetByteData.NextSeekIndex;
                // A byte other than opening tag 1 is not consumed here; the progress check below
                // then ends decoding with an error, so the loop cannot spin.
                if (bacnetByteData.GetByte == OpeningTagNumber1)
                {
                    bacnetByteData.MoveToNextByte();
                    // The two unsigned values are read in this order, and Convert.ToInt32 throws
                    // OverflowException if either is above Int32.MaxValue.
                    uint masterDeviceInstId = BacnetDataDecodeHelper.DecodeUint(bacnetByteData);
                    uint plantId = BacnetDataDecodeHelper.DecodeUint(bacnetByteData);
                    slaveLists.Add(new SlaveList { MasterDeviceInstance = Convert.ToInt32(masterDeviceInstId), PlantID = Convert.ToInt32(plantId) });
                    // Skips the byte that follows the two values, the entry's closing tag.
                    bacnetByteData.MoveToNextByte();
                }
                // Stops at closing tag 4 and leaves the cursor on it, without consuming it.
                if (bacnetByteData.NextSeekIndex >= decoderMethodDependency.Length || bacnetByteData.GetByte == ClosingTagNumber4)
                    break;
                // Guards against an entry that consumed nothing, which would otherwise loop
                // forever.
                if (bacnetByteData.NextSeekIndex <= startIndex)
                {
                    return DecodeValueOutOfRange;
                }
            }
            unformattedBacnetPropertyData.Data = slaveLists;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<SlaveList>);
            return PacketError.fre_noerror;
        }

        /// <summary>
        /// Reads a list of schedules, each wrapped in opening and closing tag 0 and holding
        /// time-value pairs, into one flat list. The boundaries between schedules are not kept in
        /// the result.
        /// </summary>
        private static int FillDailyScheduleTimeValue(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var timeValues = new List<TimeValue>();
            BacnetByteData bacnetByteData = decoderMethodDependency.BanetByteData;
            while (bacnetByteData.NextSeekIndex < decoderMethodDependency.Length)
            {
                // Steps past a schedule's opening tag so that the byte after it is checked for an
                // immediate closing tag, which marks an empty schedule.
                if (bacnetByteData.GetByte == BacnetDataDecodeHelper.OpeningTagStaticNumberAndDataLength0)
                {
                    bacnetByteData.MoveToNextByte();
                }
                if (bacnetByteData.GetByte == BacnetDataDecodeHelper.ClosingTagStaticNumberAndDataLength0)
                {
                    bacnetByteData.MoveToNextByte();
                    // After a schedule closes, the array ends at the end tag or closing tag 4. Any
                    // byte other than a new opening tag is rejected.
                    if (bacnetByteData.GetByte == decoderMethodDependency.EndTag || bacnetByteData.GetByte == ClosingTagNumber4)
                    {
                        break;
                    }
                    if (bacnetByteData.GetByte != BacnetDataDecodeHelper.OpeningTagStaticNumberAndDataLength0)
                    {
                        return DecodeValueOutOfRange;
                    }
                    // The next schedule's opening tag (and a closing tag right after it, for an
                    // empty schedule) is handled at the top of the loop.
                    continue;
                }
                // Each pass that reaches here must yield one time-value pair; a null result aborts
                // the whole array.
                TimeValue timeValue = NonPrimitiveTypeDecodeHelper.DecodeTimeValue(bacnetByteData, decoderMethodDependency.Length);
                if(timeValue == null)
                {
                    return DecodeValueOutOfRange;
                }
                timeValues.Add(timeValue);
            }
            unformattedBacnetPropertyData.Data = timeValues;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<TimeValue>);
            return PacketError.fre_noerror;
        }

        /// <summary>
        /// Reads object property references until the end index or closing tag 4. The progress
        /// check turns a reference that consumed no bytes into an error instead of an endless loop.
        /// </summary>
        private int FillObjPropRef(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var objectPropertRefernces = new List<ObjectPropertyReference>();

            while (decoderMethodDependency.BanetByteData.NextSeekIndex < decoderMethodDependency.Length &&
                   decoderMethodDependency.BanetByteData.GetByte != ClosingTagNumber4)
            {
                var startIndex = decoderMethodDependency.BanetByteData.NextSeekIndex;
                ObjectPropertyReference objecPropertyRef = GetObjectPropRef(decoderMethodDependency.BanetByteData);
                if (decoderMethodDependency.BanetByteData.NextSeekIndex <= startIndex)
                {
                    return DecodeValueOutOfRange;
                }
                objectPropertRefernces.Add(objecPropertyRef);
            }
            unformattedBacnetPropertyData.Data = objectPropertRefernces;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<ObjectPropertyReference>);
            return PacketError.fre_noerror;
        }

        /// <summary>
        /// Context tags 0 and 1, the object id and property id, are required. If either is missing,
        /// the partly filled reference is returned and the byte is not consumed. Tags 2 and 3, the
        /// array index and device id, are optional.
        /// </summary>
        private ObjectPropertyReference GetObjectPropRef(BacnetByteData bacnetByteData)
        {
            var objecRef = new ObjectPropertyReference();
            // The byte is masked before the comparison, so only the bits the mask keeps decide
            // which context tag this is.
            if ((bacnetByteData.GetByte & BacnetDataDecodeHelper.ContextClassTagAndDataLength0) != BacnetDataDecodeHelper.ContextTagStaticNumberAndDataLength0)
            {
                return objecRef;
            }
            objecRef.Objid = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);
            if ((bacnetByteData.GetByte & BacnetDataDecodeHelper.ContextClassTagAndDataLength0) != BacnetDataDecodeHelper.ContextTagStaticNumberAndDataLength1)
            {
                return objecRef;
            }
            objecRef.Propid = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);
            // An absent array index is stored as UInt32.MaxValue cast to int. The same holds for
            // the device id below.
            objecRef.Arrayindex = (int)((bacnetByteData.GetByte & BacnetDataDecodeHelper.ContextClassTagAndDataLength0) == BacnetDataDecodeHelper.ContextTagStaticNumberAndDataLength2 ? BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData) : UInt32.MaxValue);
            // The device id is decoded on context tag 3, or when the byte equals
            // ClosingTagStaticNumberAndDataLength3.
            objecRef.DeviceId = (int)((bacnetByteData.GetByte & BacnetDataDecodeHelper.ContextClassTagAndDataLength0) == BacnetDataDecodeHelper.ContextTagStaticNumberAndDataLength3 || bacnetByteData.GetByte == BacnetDataDecodeHelper.ClosingTagStaticNumberAndDataLength3 ? BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData) : UInt32.MaxValue);
            return objecRef;
        }

        private static int FillTimeStamp(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            List<TimeStamp> listOfTimeStamp;
            // Passing true reads all TimeStampArrayDecodeLimit entries. Any failure discards the
            // list and returns the error code.
            if (GetListOfTimeStamps(true, decoderMethodDependency.BanetByteData, out listOfTimeStamp) < 0)
            {
                return DecodeValueOutOfRange;
            }
            unformattedBacnetPropertyData.Data = listOfTimeStamp;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<TimeStamp>);
            return PacketError.fre_noerror;
        }

        /// <summary>
        /// Reads calendar entries until the end index or closing tag 4; an entry that consumes no
        /// bytes aborts decoding with an error.
        /// </summary>
        private int FillCalendarEntryList(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var calEntryList = new List<CalendarEntry>();

            while (decoderMethodDependency.BanetByteData.NextSeekIndex < decoderMethodDependency.Length &&
                   decoderMethodDependency.BanetByteData.GetByte != ClosingTagNumber4)
            {
                var startIndex = decoderMethodDependency.BanetByteData.NextSeekIndex;
                CalendarEntry obj = NonPrimitiveTypeDecodeHelper.DecodeCalendarEntry(decoderMethodDependency.BanetByteData, decoderMethodDependency.Length);
                if (decoderMethodDependency.BanetByteData.NextSeekIndex <= startIndex)
                {
                    return DecodeValueOutOfRange;
                }
                calEntryList.Add(obj);
            }
            unformattedBacnetPropertyData.Data = calEntryList;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<CalendarEntry>);
            return PacketError.fre_noerror;
        }

        /// <summary>
        /// Reads special events in the same loop shape as the calendar entries, with the same
        /// progress guard against zero-length decodes.
        /// </summary>
        private int FillSpecialEventList(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var specialEventList = new List<SpecialEvent>();

            while (decoderMethodDependency.BanetByteData.NextSeekIndex < decoderMethodDependency.Length &&
                   decoderMethodDependency.BanetByteData.GetByte != ClosingTagNumber4)
            {
                var startIndex = decoderMethodDependency.BanetByteData.NextSeekIndex;
                SpecialEvent obj = NonPrimitiveTypeDecodeHelper.DecodeSpecialEvent(decoderMethodDependency.BanetByteData, decoderMethodDependency.Length);
                if (decoderMethodDependency.BanetByteData.NextSeekIndex <= startIndex)
                {
                    return DecodeValueOutOfRange;
                }
                specialEventList.Add(obj);
            }
            unformattedBacnetPropertyData.Data = specialEventList;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<SpecialEvent>);
            return PacketError.fre_noerror;
        }

        /// <summary>
        /// Returns 1 on success and -1 if any timestamp fails. With isPropertyArray false it stops
        /// after the first entry, so it reads one timestamp instead of three.
        /// </summary>
        private static int GetListOfTimeStamps(bool isPropertyArray, BacnetByteData bacnetByteData, out List<TimeStamp> listOfTimeStamp)
        {
            listOfTimeStamp = new List<TimeStamp>();

            for (int count = 0; count < TimeStampArrayDecodeLimit; count++)
            {
                TimeStamp timeStamp;
                var decodingResult = DTimeStamp(bacnetByteData, out timeStamp);
                if (decodingResult < 0)
                    return -1;
                listOfTimeStamp.Add(timeStamp);
                // Leaves the loop after the first timestamp when a single value, not an array, is
                // being read.
                if (isPropertyArray == false)
                    break;
            }
            return 1;
        }

        /// <summary>
        /// Chooses the timestamp form from the tag number in the high four bits. For tags 0 and 1
        /// the helper reads from the tag byte itself. Tag 2 is constructed: its opening tag is
        /// skipped, a date and then a time are read, and a matching closing tag must follow.
        /// </summary>
        private static int DTimeStamp(BacnetByteData bacnetByteData, out TimeStamp timeStamp)
        {
            timeStamp = new TimeStamp();
            switch (bacnetByteData.GetByte & TagNumberMask)
            {
                case TagNumber0:
                    var decodedTime = BacnetDataDecodeHelper.DecodeTimeString(bacnetByteData);
                    timeStamp.Type = TimeStampType.Time;
                    timeStamp.Time = decodedTime;
                    break;
                case TagNumber1:
                    timeStamp.Type = TimeStampType.Sequence;
                    timeStamp.Sequence = BacnetDataDecodeHelper.DecodeUint(bacnetByteData);
                    break;
                case TagNumber2:
                    bacnetByteData.MoveToNextByte();
                    var date = BacnetDataDecodeHelper.DecodeDateString(bacnetByteData);
                    var time = BacnetDataDecodeHelper.DecodeTimeString(bacnetByteData);
                    timeStamp.Type = TimeStampType.DateTime;
                    timeStamp.Time = time;
                    timeStamp.Date = date;
                    // Consumes the closing tag whether or not it matches; a mismatch fails the
                    // decode after the date and time have been read.
                    if (bacnetByteData.GetByteAndMoveNext() != BacnetDataDecodeHelper.ClosingTagStaticNumberAndDataLength2)
                        return -1;
                    break;
                default:
                    // Any other tag number, such as tag 3, is rejected with -1.
                    return -1;
            }
            return 1;
        }

        /// <summary>
        /// Reads a sequence of primitive values, each with its own type, until one fails to decode
        /// or only the last byte is left. That final byte must be closing tag 3 or closing tag 4.
        /// </summary>
        private static int FillObjectList(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var length = decoderMethodDependency.Length;
            var objectType = new List<ValueAndTypePair>();
            var primitiveTypeDecodeHelper = new PrimitiveTypeDecodeHelper();
            // Stopping one byte short leaves the closing tag unread. With a length of 10, the loop
            // ends once the cursor reaches index 9.
            while (decoderMethodDependency.BanetByteData.NextSeekIndex < length -1)
            {
                var historyType = new UnformattedBacnetPropertyData();
                // A fresh holder per value lets the primitive decoder report each element's own
                // data and type. A decode failure ends the list, but it is not an error by itself.
                if (primitiveTypeDecodeHelper.DecodeData(decoderMethodDependency.BanetByteData, historyType, length) < 0)
                {
                    break;
                }
                objectType.Add(new ValueAndTypePair { Data = historyType.Data, TypeOfData = historyType.PropertyDataType });
            }
            // The list is accepted only when the cursor rests on one of the two closing tags. The
            // check reads the byte but does not consume it.
            if (decoderMethodDependency.BanetByteData.GetByte != BacnetDataDecodeHelper.ClosingTagStaticNumberAndDataLength3 &&
                    decoderMethodDependency.BanetByteData.GetByte != ClosingTagNumber4)
            {
                return DecodeValueOutOfRange;
            }
            unformattedBacnetPropertyData.Data = objectType;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<ValueAndTypePair>);
            return PacketError.fre_noerror;
        }
    }

}
