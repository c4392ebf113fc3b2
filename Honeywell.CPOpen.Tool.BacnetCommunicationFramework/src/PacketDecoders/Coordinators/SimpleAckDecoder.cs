/*
 * Reduces a simple-ack, error, reject or abort response to one UnformattedBacnetPropertyData that
 * records success or an error class and code. Decode takes the type from the high nibble of the
 * first byte, using the AsdUpdutype mask and the AsdUpdutypeshr shift. It then either sets
 * AdtNoError or moves the cursor to the error fields. Nibble 2, and every nibble without its own
 * case, is reported as no error.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    internal class SimpleAckDecoder : IReadPropertyResponseDecodeCoordinator
    {
        #region IReadPropertyResponseDecodeCoordinator Members

        /// <summary>
        ///     DoesSupport
        /// </summary>
        /// <param name="responseType">The response type.</param>
        /// <returns>bool.</returns>
        public bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.SimpleAckRespone;
        }

        /// <summary>
        ///     Decodes the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns>IEnumerable&lt;UnformattedBacnetPropertyData&gt;.</returns>
        public IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length)
        {
            int apduOffset = 0; // Location of data type

            UnformattedBacnetPropertyData unformattedBacnetPropertyData = new UnformattedBacnetPropertyData();
            // For example, a first byte of 0x50 gives (0x50 & 0xF0) >> 4 = 5, which takes the
            // error branch.
            int bacnetDaData = (buffer[apduOffset] & AsdUpdutype) >> AsdUpdutypeshr;
            BacnetByteData bacnetData = new BacnetByteData(buffer) {NextSeekIndex = apduOffset};
            switch (bacnetDaData)
            {
                case 2:
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtNoError;
                    break;
                case 5:
                    // The error branch skips three bytes, then decodes the class before the code.
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtError;
                    unformattedBacnetPropertyData.ErrorClass = BacnetDataDecodeHelper.DecodeEnum(bacnetData);
                    unformattedBacnetPropertyData.ErrorCode = (int) BacnetDataDecodeHelper.DecodeEnum(bacnetData);
                    break;
                case 6: // Reject
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtError;
                    // Reject uses the fixed class 32766. Its code is decoded without moving the
                    // cursor first, so decoding starts at offset 0.
                    unformattedBacnetPropertyData.ErrorClass = 32766;
                    unformattedBacnetPropertyData.ErrorCode = (int) BacnetDataDecodeHelper.DecodeEnum(bacnetData);
                    break;
                case 7: // Abort
                    // Abort skips two bytes but decodes nothing; its class 32766 and code 1 are
                    // fixed.
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtError;
                    unformattedBacnetPropertyData.ErrorClass = 32766;
                    unformattedBacnetPropertyData.ErrorCode = 1;
                    break;
                default:
                    // Types without their own case, such as 3, are reported as no error.
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtNoError;
                    break;
            }
            return new List<UnformattedBacnetPropertyData> {unformattedBacnetPropertyData};
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        /// <summary>
        /// The mask and shift isolate the high nibble of the first byte as the response type.
        /// </summary>
        private const int AsdUpdutype = 0xF0;
        private const int AsdUpdutypeshr = 0x04;
    }
}
