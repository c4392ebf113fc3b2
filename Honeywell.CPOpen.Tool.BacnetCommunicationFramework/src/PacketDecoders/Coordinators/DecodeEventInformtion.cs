/*
 * Turns an event-information response buffer into one UnformattedBacnetPropertyData that holds an
 * EventSummaryInformation. Decode skips three bytes, expects the opening byte 0x0e, and then reads
 * event summaries until it finds the closing byte 0x0f. Each summary is an object id, an event
 * state, acked transitions, three timestamps between 0x3E and 0x3F, a notify type, transition bits
 * and three priorities ending in 0x6F. After 0x0f, a 0x19-tagged byte sets MoreToCome. Most
 * structural mismatches return null; the device overload throws.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    public class DecodeEventInformtion : IReadPropertyResponseDecodeCoordinator
    {
        public bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.EventInformation;    
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length)
        {
            var bacnetData = new BacnetByteData(buffer);
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();

            // Before any summary is read, the list must open with 0x0e; otherwise the result is
            // null.
            if (bacnetData.GetByte != 0x0e)
            {
                return null;
            }

            bacnetData.MoveToNextByte();

            var listOfEventSummaries = new List<frEventSummary>();
            bool moreEvents = false;
            // The + 1 means at least two bytes must remain before another summary or closing
            // sequence is read.
            while (bacnetData.NextSeekIndex + 1 < length)
            {
                // After the closing 0x0f, the only accepted form is 0x19 followed by a flag byte,
                // with the buffer then ending. Any other layout returns null.
                if (bacnetData.GetByte == 0x0f)
                {
                    bacnetData.MoveToNextByte();
                    if (bacnetData.GetByte == 0x19)
                    {
                        bacnetData.GetByteAndMoveNext();
                        // For example, a flag byte of 0x01 gives MoreToCome = true, and 0x00 gives
                        // false.
                        moreEvents = (bacnetData.GetByteAndMoveNext() == 0x01);
                        if (bacnetData.NextSeekIndex + 1 >= length)
                        {
                            break;
                        }
                    }

                    return null;
                }

                var eventList = new frEventSummary();
                if (bacnetData.GetByte != 0x0c)
                {
                    return null;
                }

                // Each summary must start with 0x0c before its object id, and 0x19 must come
                // before its event state.
                eventList.objid = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                if (bacnetData.GetByte != 0x19)
                {
                    return null;
                }

                eventList.eventstate = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                eventList.transitionsacked = BacnetDataDecodeHelper.DecodeBitString(0, bacnetData);
                if (bacnetData.GetByte != 0x3E)
                {
                    return null;
                }

                bacnetData.MoveToNextByte();
                for (int timeStampIndex = 0; timeStampIndex < 3; timeStampIndex++)
                {
                    // The high nibble picks the timestamp kind: 0x00 is time only, 0x10 is a
                    // sequence number, and 0x20 is a date and time wrapped in opening and closing
                    // bytes.
                    var data = bacnetData.GetByte & 0xF0;
                    eventList.timestamp[timeStampIndex] = new TimeStamp();
                    switch (data)
                    {
                        case 0x00: // OPEN_TAG - time
                            eventList.timestamp[timeStampIndex].Type = 0;
                            // A time-only stamp has no date in the packet, so every date field is
                            // set to 0xff.
                            eventList.timestamp[timeStampIndex].Date = new Date { Day = 0xff, Month = 0xff, Year = 0xff };
                            eventList.timestamp[timeStampIndex].Time = BacnetDataDecodeHelper.DecodeTimeString(bacnetData);
                            break;

                        case 0x10: // primitive tag- sequence number
                            eventList.timestamp[timeStampIndex].Type = 1;
                            eventList.timestamp[timeStampIndex].Sequence = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                            break;

                        case 0x20: // open tag- date -time
                            // The opening byte is skipped before the date is read, and the closing
                            // byte is skipped after the time.
                            bacnetData.MoveToNextByte();
                            eventList.timestamp[timeStampIndex].Type = 2;
                            eventList.timestamp[timeStampIndex].Date = BacnetDataDecodeHelper.DecodeDateString(bacnetData);
                            eventList.timestamp[timeStampIndex].Time = BacnetDataDecodeHelper.DecodeTimeString(bacnetData);
                            bacnetData.MoveToNextByte();
                            break;
                    }
                }

                // Without 0x3F, the loop ends, and only the summaries already added are returned.
                if (bacnetData.GetByte != 0x3F)
                {
                    break;
                }

                bacnetData.MoveToNextByte();
                eventList.notifytype = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                eventList.transitionbits = BacnetDataDecodeHelper.DecodeBitString(0, bacnetData);
                // One byte between the transition bits and the priorities is skipped without being
                // checked.
                bacnetData.MoveToNextByte();
                for (int priorityIndex = 0; priorityIndex < 3; priorityIndex++)
                {
                    // For all three priorities, the current byte's high nibble must be 0x20.
                    if ((bacnetData.GetByte & 0xF0) != 0x20)
                    {
                        return null;
                    }

                    eventList.eventpriorities[priorityIndex] = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                }

                // Each summary must end with 0x6F, and it is added to the list only after this
                // check passes.
                if (bacnetData.GetByte != 0x6F)
                {
                    return null;
                }

                bacnetData.MoveToNextByte();
                listOfEventSummaries.Add(eventList);
            }

            var eventSummaryInformation = new UnformattedBacnetPropertyData();
            eventSummaryInformation.ObjectId = UInt32.MaxValue;
            eventSummaryInformation.ApplicationDataType = ApplicationDatatypes.AdtAlarmSummary;
            eventSummaryInformation.ArrayIndex = -1;
            eventSummaryInformation.Data = new EventSummaryInformation{EventList = listOfEventSummaries, MoreToCome = moreEvents};
            eventSummaryInformation.PropertyDataType = typeof(EventSummaryInformation);
            return new List<UnformattedBacnetPropertyData> { eventSummaryInformation };
        }
    }
}
