using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// Asynchronous request API. Results arrive through the callbacks held in each request.
    /// </summary>
    public interface IAsynchronousBacnetRequestSender
    {
        /// <summary>
        /// Sends ReadProperty request to the controller
        /// </summary>
        /// <param name="readWriteRequest">
        /// </param>
        /// <returns>
        /// List of request Ids. One Id 
        /// </returns>
        List<int> SendReadPropertyRequest(BacnetReadWriteRequest readWriteRequest);

        /// <summary>
        /// Writes properties needed to be written to the controller
        /// </summary>
        void SendWritePropertyRequest(BacnetReadWriteRequest readWriteRequest);

        /// <summary>
        /// For confirmed transfers, the reply is passed to the request's
        /// CallbackForConfirmedRequest.
        /// </summary>
        void SendPrivateTransfer(BacnetPrivateRequest privateRequest);

        void DiscoverDevicesAsync(DiscoveryRequest discoverDevicesRequest, System.Action<DeviceDiscoveryResponse> deviceDiscoveredCallback);

        /// <summary>
        /// The extra callback reports devices changing between online and offline.
        /// </summary>
        void DiscoverDevicesAsync(DiscoveryRequest discoverDevicesRequest, System.Action<DeviceDiscoveryResponse> deviceDiscoveredCallback, System.Action<DeviceStatus> statusChangeCallback);

        void CloseCommunication();

        void InitializeCommunication(ConnectionType connectionType);

        void CancelRequests();

        /// <summary>
        /// Returns the cached device for the given instance id.
        /// </summary>
        BacnetDevice GetDevice(uint instanceId);

        void PauseCommunication();

        /// <summary>
        /// Returns whether communication resumed.
        /// </summary>
        bool ResumeCommunication();

        void DownloadFile(DownloadFileData fileData);

        void SendTimeSync(uint deviceInstance, bool isUtcTime);

        /// <summary>
        /// Updates the device suports for any unknon controller
        /// </summary>
        /// <param name="deviceInstance">Bacnet instance of unknown controller</param>
        void SetRpmFlagByReadingFromController(uint deviceInstance);

        /// <summary>
        /// Updates the device supports rpm in case there is an application in Embed and the framework is unable 
        /// to identify that its controller supports RPM
        /// as we are getting emDevice as name in response
        /// </summary>
        /// <param name="deviceInstance">Bacnet instance of controller</param>
        void SetRpmFlagToTrueForKnownController(uint deviceInstance);

        void ResetCommunication();
    }
}
