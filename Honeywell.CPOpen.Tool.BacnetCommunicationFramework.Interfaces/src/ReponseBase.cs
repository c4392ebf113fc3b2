/*
 * Holds a response's request id, its byte buffer and the length of the data in it.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class ReponseBase
    {
        public int RequestId { get; set; }
        public int ResponseLength { get; set; }
        public byte[] Buffer { get; set; }
    }
}
