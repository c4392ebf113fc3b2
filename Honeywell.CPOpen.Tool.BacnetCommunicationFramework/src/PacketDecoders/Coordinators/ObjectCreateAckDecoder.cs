/*
 * Turns a create-object response buffer into one UnformattedBacnetPropertyData entry. DoesSupport
 * lets a caller pick this decoder by ResponseType. Decode reads the high nibble of the first byte
 * to choose a branch. One branch yields a uint with AdtNoError, and the other yields an error
 * class and code with AdtError. The list returned by Decode(byte[], long) holds exactly one entry.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    public class ObjectCreateAckDecoder : IReadPropertyResponseDecodeCoordinator
    {
        #region IReadPropertyResponseDecodeCoordinator Members

        /// <summary>
        ///     DoesSupport
        /// </summary>
        /// <param name="responseType">The response type.</param>
        /// <returns>bool.</returns>
        public bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.CreateObject;
        }

        /// <summary>
        ///     Decodes the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns>IEnumerable&lt;UnformattedBacnetPropertyData&gt;.</returns>
        public IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length)
        {
            int apduOffset = 0;
            UnformattedBacnetPropertyData unformattedBacnetPropertyData = new UnformattedBacnetPropertyData();
            // The high nibble of the first byte picks the branch. For example, a first byte of
            // 0x30 gives (0x30 & 0xF0) >> 4 = 3. An empty buffer throws here because index 0 is
            // read directly.
            int bacnetDaData = (buffer[apduOffset] & 0xF0) >> 4;
            BacnetByteData bacnetData = new BacnetByteData(buffer) {NextSeekIndex = apduOffset};
            switch (bacnetDaData)
            {
                case 3:
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtNoError;
                    // The success path skips three bytes, so the uint is decoded starting at
                    // offset 3.
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    uint createObjectData = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                    unformattedBacnetPropertyData.Data = createObjectData;
                    unformattedBacnetPropertyData.PropertyDataType = typeof (uint);

                    break;
                case 5:
                    // The error path skips four bytes before the error fields, one more than the
                    // success path.
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    bacnetData.MoveToNextByte();
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtError;
                    // The error class is decoded before the error code, so these two calls must
                    // keep this order.
                    unformattedBacnetPropertyData.ErrorClass = BacnetDataDecodeHelper.DecodeEnum(bacnetData);
                    unformattedBacnetPropertyData.ErrorCode = (int) BacnetDataDecodeHelper.DecodeEnum(bacnetData);
                    break;
            }
            // A nibble other than 3 or 5 matches no case, so the entry is returned with whatever
            // defaults UnformattedBacnetPropertyData has.
            return new List<UnformattedBacnetPropertyData> {unformattedBacnetPropertyData};
        }


        public IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
