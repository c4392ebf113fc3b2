/*
 * Declares a handler that calls back request bags when confirmed private transfer responses
 * arrive, and clears its requests.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IConfirmedPrivateTransferResponseHandler
    {
        void ClearRequests();
        void CallbackWhenResponseIsAvailable(BacnetConfirmedPrivateTransferRequestBag bacnetRequestBag);
    }
}
