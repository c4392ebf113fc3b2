/*
 * Declares a byte sink that takes single bytes or arrays and exposes a settable byte list.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    public interface IWriter
    {
        void Write(byte data);
        void Write(byte[] data);
        List<byte> ByteBuffer { get; set; }
    }
}
