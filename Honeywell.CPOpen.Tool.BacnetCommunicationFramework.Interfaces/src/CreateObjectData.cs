/*
 * Bundles a data string with the device it applies to, using public fields rather than properties.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class CreateObjectData
    {
        public string data;
        public BacnetDevice bacnetDevice;
    }
}
