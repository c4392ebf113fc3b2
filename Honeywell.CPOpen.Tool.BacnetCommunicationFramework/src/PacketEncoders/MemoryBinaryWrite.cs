/*
 * Implements IBinaryWrite by appending values to an in-memory byte list. GetWrittenBytes returns
 * the list as an array, and Dispose empties it. Multi-byte numbers are written in BitConverter
 * order, which follows the machine's endianness.
 */
using Honeywell.CPOpen.Interfaces.Common.BinaryDataProcessors;
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    public class MemoryBinaryWrite : IBinaryWrite, IDisposable
    {
        public List<byte> ByteBuffer { get; set; }

        public MemoryBinaryWrite()
        {
            ByteBuffer = new List<byte>();
        }

        public void Write(byte data)
        {
            ByteBuffer.Add(data);
        }

        /// <summary>
        /// Only the first BitConverter byte is kept, which is the low-order byte on little-endian
        /// machines, so 0x0102 writes just 0x02.
        /// </summary>
        public void Write(short data)
        {
            ByteBuffer.Add(BitConverter.GetBytes(data)[0]);
        }

        public void Write(byte[] data)
        {
            foreach (byte data1 in data)
            ByteBuffer.Add(data1);
        }

        /// <summary>
        /// uint, int and float each write 4 bytes; ushort writes 2.
        /// </summary>
        public void Write(uint data)
        {
            foreach (byte data1 in BitConverter.GetBytes(data))
              ByteBuffer.Add(data1);
        }

        public void Write(ushort data)
        {
            foreach (byte data1 in BitConverter.GetBytes(data))
                ByteBuffer.Add(data1);
        }

        public void Write(int data)
        {
            foreach (byte data1 in BitConverter.GetBytes(data))
                ByteBuffer.Add(data1);
        }

        public void Write(float data)
        {
            foreach (byte data1 in BitConverter.GetBytes(data))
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
