/*
 * Wraps a byte sequence as a forward-reading cursor for decoders, with NextSeekIndex marking the
 * next byte to read. Reads can peek at the current byte, take it and advance, take a run of bytes,
 * or index by absolute position without moving. The cursor never advances past the end, so
 * IsReadCompletely reports when every byte has been consumed.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class BacnetByteData
    {
        /// <summary>
        /// Sometimes device is required for non Volatile value update
        /// </summary>
        public BacnetDevice device;

        private readonly List<byte> _data;

        private readonly int _length;

        public BacnetByteData(IEnumerable<byte> data)
        {

            // ToList copies the input, so later changes to the source do not reach this reader; an
            // empty source gives a reader that is complete at once.
            _data = data.ToList();
            _length = _data.Count;
        }

        /// <summary>
        /// Gets or sets the index of the next byte that is to be read, value starts with 0
        /// </summary>
        public int NextSeekIndex { get; set; }

        public void MoveToNextByte()
        {
            // Stopping at _length keeps IsReadCompletely exact; any indexed read at that point
            // throws ArgumentOutOfRangeException.
            if (NextSeekIndex < _length)
            {
                NextSeekIndex++;
            }
        }

        public bool IsReadCompletely()
        {
            return NextSeekIndex >= _length;

        }

        public byte GetByte
        {
            get
            {
                return _data[NextSeekIndex];
            }
        }

        public byte GetByteAndMoveNext()
        {
            byte tempByte = _data[NextSeekIndex];
            MoveToNextByte();
            return tempByte;
        }

        public IList<byte> Get(int length)
        {
            var noOfBytesRequested = new byte[length];
            // Example: with five bytes and the index at 3, Get(2) returns bytes 3 and 4 and leaves
            // the index at 5, while Get(3) would throw on its third byte.
            for (int i = 0; i < length; i++)
            {
                noOfBytesRequested[i] = _data[NextSeekIndex];
                MoveToNextByte();
            }
            return noOfBytesRequested;
        }

        public byte GetByteAt(int length)
        {
            // Reads by absolute position and leaves NextSeekIndex unchanged.
            return _data[length];
        }
    }
}
