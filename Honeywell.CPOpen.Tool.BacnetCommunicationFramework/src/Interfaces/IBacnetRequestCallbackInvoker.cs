/*
 * Routes incoming responses to callbacks. Read, write and private-transfer request bags get their
 * callbacks when replies arrive. Discovery and offline callbacks fire on I-Am replies and device
 * status changes. Requests can be removed one at a time or cleared all together.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IBacnetRequestCallbackInvoker
    {
        void CallbackWhenReadResponseIsAvailable(BacnetRequestBag bacnetRequestBag);
        void CallbackWhenWriteResponseIsAvailable(BacnetRequestBag bacnetRequestBag);
        void CallbackWhenIamReceived(Action<DeviceDiscoveryResponse> deviceDiscoveryCallback);
        void CallbackWhenDeviceIsOffline(Action<DeviceStatus> deviceStatusChangeCallback);
        void CallBackWhenPrivateTransferResponseAvailable(BacnetConfirmedPrivateTransferRequestBag privateTransferBag);
        void ClearRequests();
        void RemoveRequest(BacnetRequestBag bacnetRequestBag);
    }
}
