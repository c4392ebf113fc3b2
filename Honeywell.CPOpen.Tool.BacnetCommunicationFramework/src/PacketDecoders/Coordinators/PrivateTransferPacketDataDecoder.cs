/*
 * Parses private-transfer packets into PrivateTransferData, either from a request buffer through
 * Decode or from an acknowledgment through DecodeAcknowledgmentPacket. Both entry points clamp the
 * claimed length to the buffer size and hand a cursor to GetPrivateTransferData. That method
 * checks the tag nibble before the vendor id and before the service code, handles an optional
 * 0x2E/0x2F tag pair, and copies the remaining bytes as parameters. A failed check there returns
 * null instead of throwing. The acknowledgment path first skips a three-byte header and, for type
 * nibble 5, reads an error class and code.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// PrivateTransferPacketDataDecoder class.
    /// </summary>
    public class PrivateTransferPacketDataDecoder : IPrivateTransferPacketDataDecoder
    {
        #region IPrivateTransferPacketDataDecoder Members

        /// <summary>
        /// Decodes the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns>PrivateTransferData.</returns>
        public PrivateTransferData Decode(byte[] buffer, long length)
        {
            // Math.Min keeps the length used in the arithmetic below no larger than the buffer.
            // The cast to int assumes the result fits.
            return GetPrivateTransferData((int)System.Math.Min(length, buffer.Length), new BacnetByteData(buffer) {NextSeekIndex = 0});
        }

        /// <summary>
        /// Gets the private transfer data.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <param name="bacnetData">The bacnet data.</param>
        /// <returns>PrivateTransferData.</returns>
        private static PrivateTransferData GetPrivateTransferData(int length, BacnetByteData bacnetData)
        {
            // The vendor id must carry tag nibble 0 and the service code tag nibble 1. A mismatch
            // at either check returns null.
            if ((bacnetData.GetByte & 0xF0) != 0)
            {
                return null;
            }
            ulong vendorId = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
            if ((bacnetData.GetByte & 0xF0) != 0x10)
            {
                return null;
            }
            ulong serviceCode = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
            // When the 0x2E tag is present, the last byte within length must be 0x2F. A length
            // below 1 is rejected before that byte is read.
            if (bacnetData.GetByte == 0x2E) // Opening tag - for PTAReadProperty response
            {
                bacnetData.MoveToNextByte();
                if (length < 1 || bacnetData.GetByteAt(length - 1) != 0x2F) // Closing tag
                {
                    return null;
                }
            }
            // The parameters run from the cursor up to, but not including, the last byte within
            // length, whether or not the tag pair was present. For example, length 10 with the
            // cursor at 6 gives 10 - 6 - 1 = 3 bytes. A negative result returns null.
            int paramsLength = length - bacnetData.NextSeekIndex - 1;
            if (paramsLength < 0)
            {
                return null;
            }
            IList<byte> parameters = bacnetData.Get(paramsLength);
            return new PrivateTransferData
            {
                VendorId = vendorId,
                ServiceCode = serviceCode,
                Params = parameters.ToList().ToArray(),
                ParamsLength = paramsLength
            };
        }

        /// <summary>
        /// Decodes the acknowledgment packet.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns>PrivateTransferAck.</returns>
        public PrivateTransferAck DecodeAcknowledgmentPacket(byte[] buffer, long length)
        {
            length = System.Math.Min(length, buffer.Length);
            var bacnetData = new BacnetByteData(buffer);
            var privateTransferAck = new PrivateTransferAck();
            // The type is taken from the first byte before any skipping. For example, 0x50 gives 5
            // and takes the error branch.
            int type = (bacnetData.GetByte & 0xF0) >> 4;
            // Skip tags 30 00 05
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();
            bacnetData.MoveToNextByte();
            if (type == 0x05) // Error
            {
                bacnetData.MoveToNextByte(); // 0x91
                bacnetData.MoveToNextByte(); // 0x0E
                bacnetData.MoveToNextByte(); // 0x99
                privateTransferAck.IsError = true;
                // The error class and the error code are decoded one after the other. Only the low
                // 16 bits of the code are kept, so 0x10002 becomes 0x0002.
                privateTransferAck.ErrorClass = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                uint errorCode = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetData);
                privateTransferAck.ErrorCode = errorCode & 0xFFFF; // E0 and E1, read only 2 bytes.                             
            }
            // If nothing follows the header or error fields, the ack is returned with
            // PrivateTransferData left unset.
            if (bacnetData.NextSeekIndex >= length)
            {
                return privateTransferAck;
            }
            // The cursor is passed on where it stopped, so the tag checks start after the skipped
            // bytes. The clamped length still counts from the start of the buffer.
            privateTransferAck.PrivateTransferData = GetPrivateTransferData((int) length, bacnetData);
            return privateTransferAck;
        }

        #endregion
    }
}
