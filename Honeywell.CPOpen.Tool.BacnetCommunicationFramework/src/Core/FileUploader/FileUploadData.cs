/*
 * Holds one configuration file of an application upload with its instance, type, device, target
 * path and bytes, and can write those bytes to that path.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using System.IO;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader
{
    internal class FileUploadData
    {
        public uint FileInstance { get; set; }
        public string Type { get; set; }
        public string PathToStore { get; set; }
        public byte[] DataBytes { get; set; }
        public BacnetDevice Device { get; set; }


        public void StoreFile()
        {
            File.WriteAllBytes(PathToStore, DataBytes);
        }
    }
}
