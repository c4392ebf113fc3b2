/*
 * Holds a received private-transfer packet: its byte buffer and length, a data queue index, the
 * request id and the received packet type.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    internal class PrivateTransferResponse
    {
        public int DataQueueIndex { get; set; }

        public int ResponseLength { get; set; }

        public byte[] Buffer { get; set; }

        public PrivateTransferResponseDataType RecievedPacketType { get; set; }

        public int RequestId { get; set; }
    }
}
