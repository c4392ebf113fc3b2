/*
 * Describes one entry of a device's supported services: its name, property id, bit position and
 * whether it is supported.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public class SupportedServiceInfo
    {
        public string Name { get; set; }

        public int PropertyId { get; set; }

        public bool IsSupported { get; set; }

        public int BitNumber { get; set; }
    }
}
