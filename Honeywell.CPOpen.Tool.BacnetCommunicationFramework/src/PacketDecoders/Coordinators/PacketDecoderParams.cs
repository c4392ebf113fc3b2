/*
 * Carries a raw byte buffer, a read position, a length and the UnformattedBacnetPropertyData being
 * filled, as a plain container with no logic of its own.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    internal class PacketDecoderParams
    {
        public byte[] RawData
        {
            get; set;
        }

        public int NextSeekIndex
        {
            get; set;
        }

        public UnformattedBacnetPropertyData UnformattedBacnetPropertyData
        {
            get; set;
        }

        public int Length
        {
            get; set;
        }
    }
}
