/*
 * Reads each requested property from a device that lacks ReadPropertyMultiple support with its own
 * ReadProperty request. For every property, a request bag is registered with the callback invoker
 * before sending, so the response can be routed back. The send is tried up to NoOfRetries times,
 * pausing between tries while the stack refuses it. Ids of sent requests are collected and
 * returned, and bags for properties that could not be sent are removed.
 */
using System.Collections.Generic;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core
{
    internal class ReadRequestSenderForNonRpmAndNonSegmentationSupportedControllers:IBacnetPropertyReader
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private IBacnetRequestCallbackInvoker _bacnetRequestCallbackInvoker;
        private readonly ManualResetEvent _forRequestEvent = new ManualResetEvent(false);
        public ReadRequestSenderForNonRpmAndNonSegmentationSupportedControllers(IBacnetStackWrapper bacnetStackWrapper, IBacnetRequestCallbackInvoker bacnetRequestCallbackInvoker)
        {
            _bacnetRequestCallbackInvoker = bacnetRequestCallbackInvoker;
            _bacnetStackWrapper = bacnetStackWrapper;
        }
        /// <summary>
        /// Accepts exactly the devices whose ReadPropertyMultiple flag is false, so this reader
        /// serves devices the cache has marked as non-RPM.
        /// </summary>
        public bool DoesSupport(BacnetDevice bacnetDevice)
        {
            if (!bacnetDevice.IsReadPropertyMultipleSupported)
            {
                return true;
            }
            return false;
        }

        public List<int> GetRequestTokens(BacnetDevice deviceToSendRequest, IEnumerable<BacnetProperty> propertiesToRead, List<BacnetRequestToken> requestTokens, BacnetReadWriteRequest readWriteRequest)
        {
            var requestIds = new List<int>();
            int requestId = 0;
            foreach (BacnetProperty bacnetPropertyToRead in propertiesToRead)
            {
                var requestToken = new BacnetRequestToken();
                var requestBag = new BacnetRequestBag
                {
                    BacnetReadWriteRequest = readWriteRequest,
                    BacnetRequestToken = requestToken
                };
                // The bag is registered before any send attempt and is removed again below if
                // every attempt fails.
                _bacnetRequestCallbackInvoker.CallbackWhenReadResponseIsAvailable(requestBag);
                for (int retryCount = 0; retryCount < FrameworkConstants.NoOfRetries; retryCount++)
                {
                    uint objectIdOfParentObject =
                        BitOperationsHelper.GetObjectId(bacnetPropertyToRead.ParentBacnetObjectType,
                            bacnetPropertyToRead.ParentObjectInstanceId);

                    requestId = _bacnetStackWrapper.SendReadPropertyRequest(deviceToSendRequest, objectIdOfParentObject,
                        bacnetPropertyToRead.PropertyId, bacnetPropertyToRead.ArrayIndex);
                    // A positive id means the stack accepted the request; zero or a negative id
                    // means it was not sent, so the loop waits and tries again.
                    if (requestId > 0)
                    {
                        requestToken.RequestId = requestId;
                        requestIds.Add(requestId);
                        break;
                    }
                    //wait for sometime since we reached maximum for tsm_free_invoke_id
                    _forRequestEvent.Reset();
                    // The event is private and never set in this class, so this call always waits
                    // the full retry interval, acting as a timed pause.
                    _forRequestEvent.WaitOne(FrameworkConstants.TimeToWaitForRpRequestRetry);
                }
                //If the request is not sent even after maximum retries, remove it from the request bag 
                if (requestId <= 0)
                {
                    _bacnetRequestCallbackInvoker.RemoveRequest(requestBag);
                }
            }
            // Holds ids only for properties that were sent, so it can be shorter than
            // propertiesToRead.
            return requestIds;
        }
    }
}
