/*
 * The result of reading one file, passed to the upload callback: the bytes and type on success,
 * otherwise a reason and any BACnet error code and class.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader
{
    internal class UploadFileResult
    {
        public bool IsComplete { get; set; }
        public string FileType { get; set; }
        public int ErrorCode { get; set; }
        public uint ErrorClass { get; set; }
        public string Reason { get; set; }
        public byte[] DataBytes { get; set; }
    }
}
