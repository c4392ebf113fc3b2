/*
 * Decodes a file-read acknowledgement into one UnformattedBacnetPropertyData that holds
 * FileReadData, or into an error entry. Decode skips three bytes, reads the end-of-file flag, and
 * then uses the access-type byte to choose stream or record decoding. Next it reads a start
 * position and a record count. GetLength reads each record's length header, and that many bytes
 * are then copied out. Any length or bounds failure produces the same error entry from
 * CreateErrorData.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using BacnetDataDecodeHelper = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators.BacnetDataDecodeHelper;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    public class FileReadAckDecoder : IReadPropertyResponseDecodeCoordinator
    {
        private const int StreamAccess = 14;
        private const int RecordAccess = 30;

        public bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.FileReadResponse;
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length)
        {
            var eventData = new UnformattedBacnetPropertyData();
            var bacnetData = new BacnetByteData(buffer) { NextSeekIndex = 0 };
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();

            // This is read before the access-type byte, which is then checked at the cursor
            // position DecodeBool leaves.
            var endOfFile = BacnetDataDecodeHelper.DecodeBool(bacnetData);
            byte fileType = bacnetData.GetByte;

            switch (fileType)
            {
                case StreamAccess:
                case RecordAccess:
                    {
                        bacnetData.MoveToNextByte();
                        int startPosition = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);

                        // Stream access always carries one octet string. Record access reads its
                        // record count with DecodeUint.
                        int recordCount = fileType == StreamAccess ? 1 : (int)BacnetDataDecodeHelper.DecodeUint(bacnetData);

                        // If the caller's length is larger than the array, the buffer size is used
                        // as the bound for reading.
                        long availableLength = Math.Min(length, buffer.Length);
                        var records = new List<byte[]>();
                        for (var counter = 0; counter < recordCount; counter++)
                        {
                            if (bacnetData.NextSeekIndex >= availableLength)
                            {
                                return CreateErrorData(eventData);
                            }

                            uint recordLength = this.GetLength(bacnetData);
                            // For example, with availableLength 20, cursor 15 and recordLength 8,
                            // the check is 8 > 5, so error data is returned before any record byte
                            // is read.
                            if (recordLength > availableLength - bacnetData.NextSeekIndex)
                            {
                                return CreateErrorData(eventData);
                            }

                            var eachRecord = new List<byte>();
                            for (int recordByteCounter = 0; recordByteCounter < recordLength; recordByteCounter++)
                            {
                                eachRecord.Add(bacnetData.GetByteAndMoveNext());
                            }

                            records.Add(eachRecord.ToArray());
                        }

                        var fileReadDataList = new FileReadData
                        {
                            AccessType = fileType == StreamAccess ? BacnetFileAccessType.StreamAccess : BacnetFileAccessType.RecordAccess,
                            EndOfFile = endOfFile,
                            Records = records,
                            StartPosition = startPosition
                        };
                        eventData.ApplicationDataType = ApplicationDatatypes.AdtNoError;
                        eventData.Data = fileReadDataList;
                        eventData.PropertyDataType = typeof(FileReadData);
                        return new List<UnformattedBacnetPropertyData> { eventData };
                    }

                // If the access-type byte is neither 14 nor 30, the result is the same error entry
                // as CreateErrorData.
                default:
                    {
                        eventData.ApplicationDataType = ApplicationDatatypes.AdtError;
                        eventData.ErrorClass = 0x0u;
                        eventData.ErrorCode = -14;
                        return new List<UnformattedBacnetPropertyData> { eventData };
                    }
            }
        }

        /// <summary>
        /// This reuses the entry passed in, marks it as an error, and wraps it in a one-item list.
        /// </summary>
        private static IEnumerable<UnformattedBacnetPropertyData> CreateErrorData(UnformattedBacnetPropertyData eventData)
        {
            eventData.ApplicationDataType = ApplicationDatatypes.AdtError;
            eventData.ErrorClass = 0x0u;
            eventData.ErrorCode = -14;
            return new List<UnformattedBacnetPropertyData> { eventData };
        }

        /// <summary>
        /// Reads a length header and leaves the cursor on the first data byte. The low three bits
        /// of the tag byte are either the length itself or a marker for a longer form.
        /// </summary>
        private uint GetLength(BacnetByteData bacnetData)
        {
            // For example, a tag byte of 0x63 has low bits 3, so the length is 3.
            if ((bacnetData.GetByte & 0x07) <= 0x04)
            {
                return (uint)(bacnetData.GetByteAndMoveNext() & 0x07);
            }

            // If the low bits are 5 or more, the next byte holds the length when it is at most
            // 0xFD. For example, 0x65 0x0A gives 10.
            bacnetData.MoveToNextByte();
            if (bacnetData.GetByte <= 0xFD)
            {
                return Convert.ToUInt32(bacnetData.GetByteAndMoveNext());
            }

            // For 0xFE, the next two bytes are big-endian. For example, 0x01 0x2C is reordered and
            // converted to 300 on a little-endian host.
            if (bacnetData.GetByte == 0xFE)
            {
                bacnetData.MoveToNextByte();
                var data2 = bacnetData.GetByteAndMoveNext();
                var data1 = bacnetData.GetByteAndMoveNext();

                return BitConverter.ToUInt16(new[] { data1, data2 }, 0);
            }

            // Otherwise the next four bytes are a big-endian length, and they are reversed the
            // same way before conversion.
            bacnetData.MoveToNextByte();
            var data4 = bacnetData.GetByteAndMoveNext();
            var data3 = bacnetData.GetByteAndMoveNext();
            var data2_ = bacnetData.GetByteAndMoveNext();
            var data1_ = bacnetData.GetByteAndMoveNext();

            return BitConverter.ToUInt32(new[] { data1_, data2_, data3, data4 }, 0);
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length)
        {
            throw new NotSupportedException();
        }
    }
}
