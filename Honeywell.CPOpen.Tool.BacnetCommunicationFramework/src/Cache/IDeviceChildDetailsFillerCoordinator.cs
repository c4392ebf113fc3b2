using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    /// <summary>
    /// This class acts as a coordinator for all the details fillers
    /// </summary>
    public interface IDeviceChildDetailsFillerCoordinator
    {
        /// <summary>
        /// Hands each call to the filler that handles the object type.
        /// </summary>
        BacnetObject GetChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId);
        void CreateChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId);
    }
}
