using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// Decodes raw read responses for the response types it reports as supported.
    /// </summary>
    public interface IReadPropertyResponseDecodeCoordinator
    {
        /// <summary>
        /// Callers should check this before passing a buffer to Decode.
        /// </summary>
        bool DoesSupport(ResponseType responseType);

        /// <summary>
        /// This API will decode the read result held in the buffer
        /// </summary>
        /// <param name="buffer">Buffer holds the received data</param>
        /// <param name="length">Length of number of bytes to read from buffer</param>
        /// <returns>Decoded property data of this read result</returns>
        IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length);

        /// <summary>
        /// This API will decode the read result held in the buffer
        /// </summary>
        /// <param name="device">Device on which read property was performed</param>
        /// <param name="buffer">Buffer holds the received data</param>
        /// <param name="length">Length of number of bytes to read from buffer</param>
        /// <returns>Decoded property data of this read result</returns>
        IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length);
    }
}
