/*
 * Carries a response's request id, byte buffer, buffer length and a ResponseType classification.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class ReadWriteResponse
    {
        public int RequestId { get; set; }

        public int ResponseLength { get; set; }

        public byte[] Buffer { get; set; }

        public ResponseType ResponseType { get; set; }
    }
}
