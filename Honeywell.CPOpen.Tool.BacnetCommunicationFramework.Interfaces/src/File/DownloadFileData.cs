/*
 * Describes one file to write to a device: the local path, target file instance, device instance,
 * file type and an optional write delay.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File
{
    public class DownloadFileData
    {
        public string FilePath { get; set; }

        public uint FileInstance { get; set; }

        public uint DeviceInstance { get; set; }

        public string FileType { get; set; }

        public FileWriteDelay FileWriteDelay { get; set; }
        
    }
}
