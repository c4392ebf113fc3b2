using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// Sets up and controls the network connection and the device cache.
    /// </summary>
    public interface IBacnetCommunicationInitializer
    {
        bool InitializeCommunication(ConnectionType connectionType);

        /// <summary>
        /// Address and mask are given as packed uint values.
        /// </summary>
        bool InitializeCommunication(uint ipAddress, uint subnetMask, ushort bacnetPortNumber);

        /// <summary>
        /// Sets one stack property by id and returns an int result.
        /// </summary>
        int ModifyStackProperties(uint propertyId, int value);
        
        /// <summary>
        /// Closes the communication to the network and resets the framework ready for a new request
        /// </summary>
        void CloseCommunication();

        void ClearDevicesCache();

        /// <summary>
        /// Stack settings for the connection.
        /// </summary>
        void InitializeStackProperties(BacnetStackProperties bacnetStackProperties);

        bool ConnectionInitialized { get; set; }

        /// <summary>
        /// Pauses the communication (not tested properly for Mstp).
        /// </summary>
        void PauseCommunication();

        /// <summary>
        /// Resume the communication without initializing things (not tested properly for Mstp).
        /// </summary>
        bool ResumeCommunication();

        void ResetCommunication();
    }
}
