/*
 * Pairs a byte sequence with the index where decoding should start.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class DataToDecode
    {
        public IEnumerable<byte> Data { get; set; }

        public int NextSeekIndex { get; set; }
    }
}
