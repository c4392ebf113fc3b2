/*
 * Declares subscribing a callback to incoming private transfers for a service and vendor id pair,
 * unsubscribing that pair, and clearing all requests.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IPrivateTransferDataPublisher
    {
        void SubscribeTo(uint serviceId, uint vendorId, Action<PrivateTransferData> callback);

        void Unsubscribe(uint serviceId, uint vendorId);

        void ClearPrivateDataTransferRequests();
    }
}
