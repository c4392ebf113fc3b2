/*
 * Groups a success flag, an error number, filled property data and a next seek index that come out
 * of decoding a packet.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    internal class PacketDecodeResult
    {
        public bool IsSuccess { get; set; }

        public int PacketError { get; set; }

        public UnformattedBacnetPropertyData FilledPropertyData { get; set; }

        public int NextSeekIndex { get; set; }
    }
}
