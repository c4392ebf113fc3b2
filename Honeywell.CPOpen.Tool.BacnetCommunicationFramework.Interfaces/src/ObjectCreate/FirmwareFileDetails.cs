/*
 * Holds the file type, instance id and object name for firmware files and, in a second class of
 * the same shape, for configuration files.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate
{
    public class FirmwareFileDetails
    {
        public string FileType { get; set; }
        public uint InstanceId { get; set; }
        public string ObjectName { get; set; }
    }

    public class ConfigurationFilesDetails
    {
        public string FileType { get; set; }
        public uint InstanceId { get; set; }
        public string ObjectName { get; set; }
    }
}
