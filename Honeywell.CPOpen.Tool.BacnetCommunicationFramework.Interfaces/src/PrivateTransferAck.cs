/*
 * Returns a private transfer reply with its data, or with an error flag, class and code.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class PrivateTransferAck
    {
        public PrivateTransferData PrivateTransferData { get; set; }
        public bool IsError { get; set; }
        public uint ErrorCode { get; set; }
        public uint ErrorClass { get; set; }
    }
}
