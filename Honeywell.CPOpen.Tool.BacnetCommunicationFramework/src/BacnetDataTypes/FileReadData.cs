/*
 * Carries a decoded file-read result: records as byte arrays, an end-of-file flag, the access type
 * and the start position. The uploader reads only Records[0].
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class FileReadData
    {
        public bool EndOfFile { get; set; }
        public List<byte[]> Records { get; set; }
        public BacnetFileAccessType AccessType { get; set; }
        public int StartPosition { get; set; }
    }
}
