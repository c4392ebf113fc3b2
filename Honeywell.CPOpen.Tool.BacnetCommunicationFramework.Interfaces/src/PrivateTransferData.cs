/*
 * Holds a private transfer's vendor id, service code and parameter bytes with their length.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class PrivateTransferData
    {
        public ulong VendorId { get; set; }

        public ulong ServiceCode { get; set; }

        public int ParamsLength { get; set; }

        public byte[] Params { get; set; }
    }
}
