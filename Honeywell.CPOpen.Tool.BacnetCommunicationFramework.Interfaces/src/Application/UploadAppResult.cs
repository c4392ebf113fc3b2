/*
 * Carries an upload's success flag, failure reason, device id and file type back to the caller's
 * callback.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application
{
    public class UploadAppResult
    {
        public bool IsSuccessFull { get; set; }

        public string Reason { get; set; }

        public uint DeviceId { get; set; }

        public string FileType { get; set; }
    }
}
