/*
 * Declares a response handler that calls back request bags, subscribes to the response-available
 * event, clears state, and removes a bag with an error.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IResponseHandler
    {
        void CallbackWhenResponseIsAvailable(BacnetRequestBag bacnetRequestBag);
        void SubscribeToBacnetResponseAvailableEvent();
        void Clear();
        void RemoveRequestBagAndRaiseError(BacnetRequestBag bacnetRequestBag);
    }
}
