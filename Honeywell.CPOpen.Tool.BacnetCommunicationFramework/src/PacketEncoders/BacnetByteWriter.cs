/*
 * Appends written bytes in order to a growable list, either one at a time or as whole arrays.
 * GetWrittenBytes returns an array copy of everything written so far, and Dispose empties the list
 * so the instance starts from zero bytes again.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    public class BacnetByteWriter : IWriter
    {
        public List<byte> ByteBuffer { get; set; }

        public BacnetByteWriter()
        {
            ByteBuffer = new List<byte>();
        }

        public void Write(byte data)
        {
            ByteBuffer.Add(data);
        }

        public void Write(byte[] data)
        {
            foreach (byte data1 in data)
            ByteBuffer.Add(data1);
        }

        public byte[] GetWrittenBytes()
        {
            return ByteBuffer.ToArray();
        }

        public void Dispose()
        {
            ByteBuffer.Clear();
        }
    }
}
