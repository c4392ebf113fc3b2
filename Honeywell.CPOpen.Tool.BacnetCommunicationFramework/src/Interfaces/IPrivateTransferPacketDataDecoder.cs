/*
 * Declares decoding of a private transfer packet, or its acknowledgment, from a byte buffer and
 * length.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IPrivateTransferPacketDataDecoder
    {
        PrivateTransferData Decode(byte[] buffer, long length);
        PrivateTransferAck DecodeAcknowledgmentPacket(byte[] buffer, long length);
    }
}
