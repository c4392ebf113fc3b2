/*
 * Lists file names for one device instance.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File
{
    public class UploadFileList
    {
        public string[] FileList { get; set; }
        public uint DeviceInstance { get; set; }
        
    }
}
