/*
 * Carries the outcome of one file download to a device: whether it finished, the device instance
 * and file type, any failure reason, and a related BACnet property.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application
{
    public class FileDownloadResult
    {
        public bool IsDownloadComplete { get; set; }

        public BacnetProperty BacnetProperty { get; set; }

        public uint DeviceInstance { get; set; }

        public string FileType { get; set; }

        public string ReasonForFailure { get; set; }
    }
}
