/*
 * Reads BACnet properties from devices that support ReadPropertyMultiple and can transmit
 * segmented messages, packing the properties into text-encoded RPM requests of bounded size.
 * DoesSupport decides whether a device qualifies. GetRequestTokens walks the properties, appends
 * one entry per property, and flushes a request each time the per-request limit is reached and
 * once more for any remainder. Each flush goes through SendReadPropertyMultipleRequestAndGetToken,
 * which registers a callback bag with the invoker before sending, retries the send, and withdraws
 * the bag if every attempt fails. A private ManualResetEvent that this class only resets and waits
 * on serves as a timed pause between requests and retries.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core
{
    public class ReadRequestSenderForRpmAndSegmentationSupportedControllers : IBacnetPropertyReader
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private IBacnetRequestCallbackInvoker _bacnetRequestCallbackInvoker;
        /// <summary>
        /// Read once from FrameworkConstants; if the limit were 20, then 45 properties would go out
        /// as requests of 20, 20 and 5 entries.
        /// </summary>
        private readonly int _maxPropertiesThatCanBeSentInRpmRequest = FrameworkConstants.MaxPropertiesThatCanBeSentInRpmRequest;
        /// <summary>
        /// Created unsignaled and never set in this class, so each WaitOne runs for its full
        /// timeout and acts as a sleep.
        /// </summary>
        private readonly ManualResetEvent _forRequestEvent = new ManualResetEvent(false);

        public ReadRequestSenderForRpmAndSegmentationSupportedControllers(IBacnetStackWrapper bacnetStackWrapper, IBacnetRequestCallbackInvoker bacnetRequestCallbackInvoker)
        {
            _bacnetRequestCallbackInvoker = bacnetRequestCallbackInvoker;
            _bacnetStackWrapper = bacnetStackWrapper;
        }

        public bool DoesSupport(BacnetDevice bacnetDevice)
        {
            // Both checks must pass: RPM support and segmentation of Both or Transmit; a device
            // that only receives segments, or has no segmentation, gets false.
            if (bacnetDevice.IsReadPropertyMultipleSupported)
            {
                if (bacnetDevice.MessageSegmentation == MessageSegmentation.Both ||
                    bacnetDevice.MessageSegmentation == MessageSegmentation.Transmit)
                {
                    return true;
                }
            }
            return false;
        }

        private static uint GetObjectId(BacnetObjectType objectType, uint instanceId)
        {
            return BitOperationsHelper.GetObjectId(objectType, instanceId);
        }

        /// <summary>
        /// Returns only positive request ids, so a chunk whose send failed on every retry leaves no
        /// id and the list can be shorter than the number of chunks; empty input sends nothing and
        /// returns an empty list.
        /// </summary>
        public List<int> GetRequestTokens(BacnetDevice deviceToSendRequest, IEnumerable<BacnetProperty> propertiesToRead, List<BacnetRequestToken> requestTokens, BacnetReadWriteRequest readWriteRequest)
        {
            var stringBuilderToAssembleRpmRequest = new StringBuilder();
            var perRequestPropertyCount = 0;
            var requestedProperties = 0;
            var requestIds = new List<int>();

            foreach (var bacnetProperty in propertiesToRead)
            {
                var objectId = GetObjectId(bacnetProperty.ParentBacnetObjectType, bacnetProperty.ParentObjectInstanceId);

                // Each entry has the form "objectId,propertyId,arrayIndex;" and entries are
                // concatenated, e.g. two properties give "A,P,I;B,Q,J;".
                stringBuilderToAssembleRpmRequest.Append(objectId);
                stringBuilderToAssembleRpmRequest.Append(",");
                stringBuilderToAssembleRpmRequest.Append(bacnetProperty.PropertyId);
                stringBuilderToAssembleRpmRequest.Append(",");
                stringBuilderToAssembleRpmRequest.Append(bacnetProperty.ArrayIndex);
                stringBuilderToAssembleRpmRequest.Append(";");

                perRequestPropertyCount++;

                // Flushes as soon as the count reaches the limit, so no request ever holds more
                // entries than the limit.
                if (perRequestPropertyCount >= _maxPropertiesThatCanBeSentInRpmRequest)
                {
                    var requestId = SendReadPropertyMultipleRequestAndGetToken(deviceToSendRequest, stringBuilderToAssembleRpmRequest, readWriteRequest);
                    if (requestId > 0)
                    {
                        requestIds.Add(requestId);
                    }
                    requestedProperties += perRequestPropertyCount;
                    perRequestPropertyCount = 0;

                    // A new builder is needed so the next chunk does not resend the entries just
                    // flushed.
                    stringBuilderToAssembleRpmRequest = new StringBuilder();

                    //Introduced delay between the rpm requests as there are many controllers who lost the message and don't respond when the requests are sent without any delay.
                    _forRequestEvent.Reset();
                    // The pause follows each full chunk only; the final partial chunk below is
                    // sent without a trailing wait.
                    _forRequestEvent.WaitOne(FrameworkConstants.TimeToWaitAfterEachRpmRequest); // Just wait for the response to arrive
                }
            }
            // Sends the leftover entries; skipped when the property count is an exact multiple of
            // the limit, because the last full chunk was already flushed.
            if (perRequestPropertyCount > 0)
            {
                var requestId = SendReadPropertyMultipleRequestAndGetToken(deviceToSendRequest, stringBuilderToAssembleRpmRequest, readWriteRequest);
                if (requestId > 0)
                {
                    requestIds.Add(requestId);
                }
            }

            return requestIds;
        }

        /// <summary>
        /// The bag is registered with the invoker before the first send attempt, and the token
        /// receives its RequestId only after a positive id comes back.
        /// </summary>
        public int SendReadPropertyMultipleRequestAndGetToken(BacnetDevice deviceToSendRequest, StringBuilder rpmRequest, BacnetReadWriteRequest readWriteRequest)
        {
            var requestId = 0;

            var bacnetRequestToken = new BacnetRequestToken();
            var bacnetRequestBag = new BacnetRequestBag()
            {
                BacnetReadWriteRequest = readWriteRequest,
                BacnetRequestToken = bacnetRequestToken
            };
            _bacnetRequestCallbackInvoker.CallbackWhenReadResponseIsAvailable(bacnetRequestBag);

            // Up to NoOfRetries attempts, each followed by a pause on failure; if NoOfRetries were
            // 0 the loop is skipped and 0 is returned.
            for (var i = 0; i < FrameworkConstants.NoOfRetries; i++)
            {
                requestId = _bacnetStackWrapper.BacstackReadMultipleRequest(deviceToSendRequest, rpmRequest.ToString());

                if (requestId>0)
                {
                    bacnetRequestToken.RequestId = requestId;
                    return requestId;
                }

                //Introduced delay between the rpm requests as there are many controllers who lost the message and don't respond when the requests are sent without any delay.
                _forRequestEvent.Reset();
                _forRequestEvent.WaitOne(FrameworkConstants.TimeToWaitForRpmRequestRetry);
            }

            // After all attempts fail, the registered bag is removed and the last non-positive id
            // is returned, which the caller discards.
            _bacnetRequestCallbackInvoker.RemoveRequest(bacnetRequestBag);
            return requestId;
        }
    }
}
