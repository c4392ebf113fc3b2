using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
{
    /// <summary>
    /// the structure to hold the required dependencies to call the decode methods.
    /// </summary>
    internal class DecoderMethodDependency
    {
        /// <summary>
        /// gets or sets the BACnet byte data to be used by decoder.
        /// </summary>
        public BacnetByteData BanetByteData { get; set; }

        /// <summary>
        /// gets or sets the expected end tag 
        /// </summary>
        public byte EndTag { get; set; }

        /// <summary>
        /// gets or sets the Data length
        /// </summary>
        public int Length { get; set; }
    }
}
