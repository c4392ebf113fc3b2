/*
 * Turns an alarm-summary response buffer into one UnformattedBacnetPropertyData whose Data is a
 * List<frAlarmSummary>. Decode skips the first three bytes, then reads entries until the cursor
 * reaches length. Each entry is an object id, then an event state, then a transitions-acked bit
 * string, and each of the first two must start with an expected byte. A wrong byte makes Decode
 * return null rather than an error entry. Only the buffer overload is supported.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    public class DecodeAlarmInformation : IReadPropertyResponseDecodeCoordinator
    {
        public bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.AlarmInformation;    
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length)
        {
            var bacnetData = new BacnetByteData(buffer);
            // The three skipped bytes are not checked; the first entry is read from index 3.
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();
            var alarmInformation = new List<frAlarmSummary>();
            // If length is 3 or less, the loop never runs and the result holds an empty list.
            while (bacnetData.NextSeekIndex < length)
            {
                var alarmSummary = new frAlarmSummary();
                // This is the same byte that FillObjectId in PrimitiveTypeDecodeHelper expects
                // before an object id.
                if (bacnetData.GetByte != 0xC4)
                {
                    return null;
                }    

                alarmSummary.objid = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                if (bacnetData.GetByte != 0x91)
                {
                    return null;
                }

                alarmSummary.eventstate = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                alarmSummary.transitionsacked = BacnetDataDecodeHelper.DecodeBitString(0, bacnetData);

                alarmInformation.Add(alarmSummary);
            }

            var alarmSummaryInformation = new UnformattedBacnetPropertyData();
            // ObjectId and ArrayIndex are fixed values here and are not read from the packet.
            alarmSummaryInformation.ObjectId = UInt32.MaxValue;
            alarmSummaryInformation.ApplicationDataType = ApplicationDatatypes.AdtAlarmSummary;
            alarmSummaryInformation.ArrayIndex = -1;
            alarmSummaryInformation.Data = alarmInformation;
            alarmSummaryInformation.PropertyDataType = typeof(List<frAlarmSummary>);
            return new List<UnformattedBacnetPropertyData> { alarmSummaryInformation };
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length)
        {
            throw new NotSupportedException();
        }
    }
}
