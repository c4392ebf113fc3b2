using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
{
    /// <summary>
    /// data structure to hold information about the decoder method and the type of data decoded by the delegate.
    /// </summary>
    internal class DecoderInfo
    {
        /// <summary>
        /// gets or sets the type of the decoded data.
        /// </summary>
        public Type DecodedDataType { get; set; }

        /// <summary>
        /// decode method which is using predefined signature to decode the value
        /// </summary>
        public Func<DecoderMethodDependency, UnformattedBacnetPropertyData, int> DecodeMethod;
    }
}
