/*
 * Holds a read or write reply's error class and code plus a numeric response.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class ReadWriteAck 
    {
        public uint ErrorClass { get; set; }

        public uint ErrorCode { get; set; }

        public int Response { get; set; }
    }
}
