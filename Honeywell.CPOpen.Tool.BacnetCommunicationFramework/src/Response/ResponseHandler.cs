/*
 * Matches BACnet read/write responses and timeouts to pending requests and delivers results
 * through each request's callback. Callers register a request bag with
 * CallbackWhenResponseIsAvailable, which may answer at once from the non-volatile property cache.
 * Once SubscribeToBacnetResponseAvailableEvent has run, broker events are handed to two queued
 * processors. Their actions look the bag up by request id, remove it, decode the data or mark
 * errors, and invoke the callback. Pending bags live in one list guarded by a static lock, and
 * response and timeout handling share another static lock, so only the first of a response or
 * timeout for a request finds its bag. Successful read results are written back into the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    public class ResponseHandler : IResponseHandler
    {
        /// <summary>
        /// Static, so every ResponseHandler instance shares these three locks;
        /// CallbackWhenResponseIsAvailable holds this one while a cached answer's callback runs.
        /// </summary>
        private static readonly object ResponseLock = new object();
        private static readonly object RequestBagLock = new object();
        /// <summary>
        /// Serializes OnReadWriteResponse and OnTimeOutRecievedAction, so the bag lookup and
        /// removal in one cannot interleave with the other; response and timeout callbacks run
        /// while it is held.
        /// </summary>
        private static readonly object LockForProcessingResponses = new object();

        private readonly IBacnetEventBroker _bacnetEventBroker;
        private readonly IReadPropertyResponseDecodeCoordinatorFactory _readPropertyResponseDecodeCoordinatorFactory;
        private readonly IBacnetPropertyDataFormater _bacnetPropertyDataFormater;
        private readonly INonVolatilePropertiesCache _nonVolatilePropertiesCache;
        /// <summary>
        /// Pending requests waiting for a response or timeout; every access takes RequestBagLock.
        /// </summary>
        private readonly IList<BacnetRequestBag> _bacnetRequests;
        /// <summary>
        /// The broker handlers only enqueue into these two processors; the work happens in the
        /// queued actions attached in the constructor.
        /// </summary>
        private readonly IQueuedProcessor<ReadWriteResponse> _readWriteResponseQueueHandler;
        private readonly IQueuedProcessor<RequestTimedOut> _requestTimeOutQueue;

        public ResponseHandler(IBacnetEventBroker bacnetEventBroker,
            IReadPropertyResponseDecodeCoordinatorFactory readPropertyResponseDecodeCoordinatorFactory,
            IBacnetPropertyDataFormater bacnetPropertyDataFormater,
            INonVolatilePropertiesCache nonVolatilePropertiesCache,
            IQueuedProcessorfactory factory)
        {
            _bacnetEventBroker = bacnetEventBroker;
            _readPropertyResponseDecodeCoordinatorFactory = readPropertyResponseDecodeCoordinatorFactory;
            _bacnetPropertyDataFormater = bacnetPropertyDataFormater;
            _nonVolatilePropertiesCache = nonVolatilePropertiesCache;
            _bacnetRequests = new List<BacnetRequestBag>();

            // The constructor attaches the queue actions but does not subscribe to the broker;
            // SubscribeToBacnetResponseAvailableEvent must be called before any response or
            // timeout reaches these queues.
            _readWriteResponseQueueHandler = factory.Create<ReadWriteResponse>();
            _readWriteResponseQueueHandler.AddActionToPerform(OnReadWriteResponse);

            _requestTimeOutQueue = factory.Create<RequestTimedOut>();
            _requestTimeOutQueue.AddActionToPerform(OnTimeOutRecievedAction);
        }

        public void CallbackWhenResponseIsAvailable(BacnetRequestBag bacnetRequestBag)
        {
            lock (ResponseLock)
            {
                // A request without a callback is never tracked, so its later response and timeout
                // match no bag and are dropped.
                if (bacnetRequestBag.BacnetReadWriteRequest.Callback == null)
                {
                    return;
                }

                // The bag is registered before the cache lookup and stays registered even when
                // cached values are delivered, so the later controller response or timeout invokes
                // the same callback again.
                AddRequest(bacnetRequestBag);

                // Requests flagged to read everything from the controller skip the cache and wait
                // for the real response.
                if (bacnetRequestBag.BacnetReadWriteRequest.GetAllPropertiesFromController)
                {
                    return;
                }

                // Only non-volatile requested properties are looked up, keyed by the target
                // device's instance id; the callback receives just what the cache returns, and
                // nothing is sent when that is empty.
                var cachedProperties = GetCachedProperties(bacnetRequestBag).ToArray();
                if (cachedProperties.Any())
                {
                    InvokeCallbackForBacnetRequest(bacnetRequestBag, cachedProperties);
                }
            }
        }

        public void RemoveRequestBag(BacnetRequestBag bacnetRequestBag)
        {
            lock (RequestBagLock)
            {
                // Remove does nothing when the bag is absent, so the repeated removals made along
                // the response paths have no effect.
                _bacnetRequests.Remove(bacnetRequestBag);
            }
        }

        private void AddRequest(BacnetRequestBag bacnetRequestBag)
        {
            lock (RequestBagLock)
            {
                _bacnetRequests.Add(bacnetRequestBag);
            }
        }

        public void SubscribeToBacnetResponseAvailableEvent()
        {
            // Both handlers only enqueue; the queued actions set in the constructor do the
            // processing.
            _bacnetEventBroker.Subscribe<ReadWriteResponse>(OnBacnetReadPropertyResponseAvailable);
            _bacnetEventBroker.Subscribe<RequestTimedOut>(OnRequestTimedOut);
        }

        public void Clear()
        {
            lock (RequestBagLock)
            {
                // Once the bags are dropped, later responses or timeouts for them find no match
                // and produce no callback.
                _bacnetRequests.Clear();
            }
        }

        public void RemoveRequestBagAndRaiseError(BacnetRequestBag bacnetRequestBag)
        {
            // Removed first so a response or timeout arriving later for this id finds no bag; the
            // callback then reports class 255 and code 256 on every requested read property.
            RemoveRequestBag(bacnetRequestBag);
            RaiseErrorCallBack(bacnetRequestBag, 255u, 256u);
        }

        private IEnumerable<BacnetProperty> GetCachedProperties(BacnetRequestBag bacnetRequestBag)
        {
            var nonVolatileProperties = GetNonVolatileProperties(bacnetRequestBag);
            return _nonVolatilePropertiesCache.GetFilledObjectsFromCache(
                bacnetRequestBag.BacnetReadWriteRequest.DeviceToSendRequest.InstanceId, nonVolatileProperties);
        }

        private static IEnumerable<BacnetProperty> GetNonVolatileProperties(BacnetRequestBag bacnetRequestBag)
        {
            // Volatile properties are left out, so they are never served from the cache here.
            return bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToRead.Where(x => !x.IsVolatile);
        }
        
        public void OnBacnetReadPropertyResponseAvailable(ReadWriteResponse bacnetResponseData)
        {
            _readWriteResponseQueueHandler.AddDataItemtoQueue(bacnetResponseData);
        }

        private void OnReadWriteResponse(ReadWriteResponse bacnetResponseData)
        {
            lock (LockForProcessingResponses)
            {
                var requestId = bacnetResponseData.RequestId;
                // A response whose id matches no pending bag, because it timed out, was removed or
                // cleared, or was never tracked, is dropped.
                var bacnetRequest = GetBacnetRequestById(requestId);
                if (bacnetRequest == null)
                {
                    return;
                }

                // The bag is removed before decoding, so a timeout queued for the same id
                // afterwards finds nothing; response types other than the three handled below are
                // consumed without any callback.
                RemoveRequestBag(bacnetRequest);
                if (bacnetResponseData.ResponseType == ResponseType.ReadMultiple ||
                    bacnetResponseData.ResponseType == ResponseType.Read)
                {
                    HandleReadPropertyResponse(bacnetResponseData, bacnetRequest);
                }
                else if (bacnetResponseData.ResponseType == ResponseType.SimpleAckRespone)
                {
                    HandleSimpleAck(bacnetResponseData, bacnetRequest);
                }
            }
        }

        private void HandleSimpleAck(ReadWriteResponse bacnetResponseData, BacnetRequestBag bacnetRequestBag)
        {
            if (bacnetResponseData.ResponseType != ResponseType.SimpleAckRespone) return;
            // Simple-ack decoding takes only the buffer and length, while read decoding also
            // receives the target device.
            var bacnetDecodedPropertyDatas = GetDecodedPropertyDatasForSimpleAck(bacnetResponseData);
            var readWriteRequest = bacnetRequestBag.BacnetReadWriteRequest;
            if (readWriteRequest != null)
            {
                // The formatter gets the write request alongside the decoded data to build the
                // properties reported back to the caller.
                var bacnetPropertiesRecieved =
                    _bacnetPropertyDataFormater.FormatWriteResponse(bacnetDecodedPropertyDatas, readWriteRequest);
                var bacnetReadWriteRequestCallBackData = new BacnetReadWriteRequestCallBackData
                {
                    RequestId = bacnetRequestBag.BacnetRequestToken.RequestId,
                    BacnetDevice = readWriteRequest.DeviceToSendRequest,
                    BacnetProperties = bacnetPropertiesRecieved
                };
                bacnetRequestBag.BacnetReadWriteRequest.Callback(bacnetReadWriteRequestCallBackData);
            }
            else
            {
                bacnetRequestBag.BacnetReadWriteRequest.Callback(null);
                RemoveRequestBag(bacnetRequestBag);
            }
        }

        private void OnRequestTimedOut(RequestTimedOut requestTimedOut)
        {
            _requestTimeOutQueue.AddDataItemtoQueue(requestTimedOut);
        }

        private void OnTimeOutRecievedAction(RequestTimedOut requestTimedOut)
        {
            lock (LockForProcessingResponses)
            {
                var bacnetRequest = GetBacnetRequestById(requestTimedOut.RequestId);
                if (bacnetRequest == null)
                {
                    return;
                }

                RemoveRequestBag(bacnetRequest);
                // Every requested read and write property is reported with the timeout error,
                // whereas RaiseErrorCallBack marks read properties only.
                var bacnetPropertiesWithTimeout = GetPropertiesToTimeOut(bacnetRequest);
                var bacnetReadWriteRequestCallBackData = new BacnetReadWriteRequestCallBackData
                {
                    RequestId = bacnetRequest.BacnetRequestToken.RequestId,
                    BacnetDevice = bacnetRequest.BacnetReadWriteRequest.DeviceToSendRequest,
                    BacnetProperties = bacnetPropertiesWithTimeout
                };
                bacnetRequest.BacnetReadWriteRequest.Callback(bacnetReadWriteRequestCallBackData);
            }
        }

        private static IEnumerable<BacnetProperty> GetPropertiesToTimeOut(BacnetRequestBag bacnetRequestBag)
        {
            var propertiesToTimeOut = new List<BacnetProperty>();
            // Null or empty read and write lists are skipped; a request with neither yields an
            // empty list, and the callback still runs with it.
            if (bacnetRequestBag.BacnetReadWriteRequest != null)
            {
                if (bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToRead != null &&
                    bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToRead.Any())
                {
                    propertiesToTimeOut.AddRange(bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToRead);
                }

                if (bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToWrite != null &&
                    bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToWrite.Any())
                {
                    propertiesToTimeOut.AddRange(bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToWrite);
                }
            }

            // C# allows assigning through the loop variable only for reference types, so error
            // class 2 and code 3 are written onto the request's own property objects.
            foreach (var bacnetProperty in propertiesToTimeOut)
            {
                bacnetProperty.ErrorClass = 2u;
                bacnetProperty.ErrorCode = 3u;
            }
            return propertiesToTimeOut;
        }

        private void HandleReadPropertyResponse(ReadWriteResponse bacnetResponseData,
            BacnetRequestBag bacnetRequestBag)
        {
            // Read and ReadMultiple share this path; the decoder is chosen by response type and is
            // also given the device.
            var bacnetDevice = bacnetRequestBag.BacnetReadWriteRequest.DeviceToSendRequest;
            var decodedPropertyDatas = GetDecodedPropertyDatas(bacnetDevice, bacnetResponseData);
            // A null decode result is reported as error 255/255, and an Error PDU answering a
            // ReadProperty (it names no property) as its class and code, on every requested read
            // property instead of throwing.
            var error = bacnetResponseData.ResponseType == ResponseType.Read ? decodedPropertyDatas?.FirstOrDefault(x => x.ApplicationDataType == ApplicationDatatypes.AdtError) : null;
            // Only Read responses are scanned for an error entry; ReadMultiple results, including
            // any error items among them, go straight to the formatter. Example: a Read whose
            // decoder returns null gives every requested read property class 255 and code 255.
            if (decodedPropertyDatas == null || error != null)
            {
                RaiseErrorCallBack(bacnetRequestBag, error == null ? 255u : error.ErrorClass, error == null ? 255u : (uint)error.ErrorCode);
                return;
            }
            var bacnetPropertiesRecieved =
                ConvertDecodedValuesToBacnetProperties(decodedPropertyDatas).ToList();

            // Successful results are cached against the device before the callback, so a later
            // request for non-volatile properties may be answered from the cache.
            _nonVolatilePropertiesCache.AddPropertiesToCache(bacnetPropertiesRecieved, bacnetDevice);
            DoCallBack(bacnetRequestBag, bacnetPropertiesRecieved, bacnetDevice);
        }

        /// <summary>
        /// Only read properties are marked, so write properties are not reported.
        /// </summary>
        private void RaiseErrorCallBack(BacnetRequestBag bacnetRequestBag, uint errorClass, uint errorCode)
        {
            var bacnetDevice = bacnetRequestBag.BacnetReadWriteRequest.DeviceToSendRequest;

            // ToList copies the sequence but not the properties, so the error values land on the
            // request's own property objects.
            var bacnetPropertiesRecieved =
                bacnetRequestBag.BacnetReadWriteRequest.RequestedPropertiesToRead.ToList();
            bacnetPropertiesRecieved.ForEach(x =>
            {
                InitializeError(x, errorClass, errorCode);
            });

            DoCallBack(bacnetRequestBag, bacnetPropertiesRecieved, bacnetDevice);
        }

        private static void InitializeError(BacnetProperty bacnetProperty, uint errorClass, uint errorCode)
        {
            bacnetProperty.ErrorClass = errorClass;
            bacnetProperty.ErrorCode = errorCode;
        }

        /// <summary>
        /// Shared by the success and error paths; RequestId comes from the bag's token, the id the
        /// response or timeout was matched on.
        /// </summary>
        private void DoCallBack(BacnetRequestBag bacnetRequestBag,
            IEnumerable<BacnetProperty> bacnetPropertiesRecieved, BacnetDevice deviceToSendRequest)
        {
            var bacnetReadWriteRequestCallBackData = new BacnetReadWriteRequestCallBackData
            {
                RequestId = bacnetRequestBag.BacnetRequestToken.RequestId,
                BacnetDevice = deviceToSendRequest,
                BacnetProperties = bacnetPropertiesRecieved
            };
            bacnetRequestBag.BacnetReadWriteRequest.Callback(bacnetReadWriteRequestCallBackData);
        }

        private IEnumerable<BacnetProperty> ConvertDecodedValuesToBacnetProperties(
            IEnumerable<UnformattedBacnetPropertyData> decodedPropertyDatas)
        {
            return _bacnetPropertyDataFormater.Format(decodedPropertyDatas);
        }

        private IEnumerable<UnformattedBacnetPropertyData> GetDecodedPropertyDatasForSimpleAck(
            ReadWriteResponse bacnetResponseData)
        {
            return _readPropertyResponseDecodeCoordinatorFactory
                .Create(bacnetResponseData.ResponseType)
                .Decode(bacnetResponseData.Buffer, bacnetResponseData.ResponseLength);
        }

        private IEnumerable<UnformattedBacnetPropertyData> GetDecodedPropertyDatas(BacnetDevice bacnetDevice,
            ReadWriteResponse bacnetResponseData)
        {
            return _readPropertyResponseDecodeCoordinatorFactory.Create(bacnetResponseData.ResponseType)
                .Decode(bacnetDevice, bacnetResponseData.Buffer, bacnetResponseData.ResponseLength);
        }

        private BacnetRequestBag GetBacnetRequestById(int requestId)
        {
            lock (RequestBagLock)
            {
                // If two bags share an id, the first one added wins and the other stays pending.
                return _bacnetRequests.FirstOrDefault(bacnetRequestBag =>
                    bacnetRequestBag.BacnetRequestToken.RequestId == requestId);
            }
        }

        /// <summary>
        /// Used only for cache hits: it sends the cached properties as returned and leaves the bag
        /// registered for the controller's answer.
        /// </summary>
        private static void InvokeCallbackForBacnetRequest(BacnetRequestBag bacnetRequestBag,
            IEnumerable<BacnetProperty> cachedProperties)
        {
            var bacnetReadWriteRequestCallBackData = new BacnetReadWriteRequestCallBackData
            {
                RequestId = bacnetRequestBag.BacnetRequestToken.RequestId,
                BacnetDevice = bacnetRequestBag.BacnetReadWriteRequest.DeviceToSendRequest,
                BacnetProperties = cachedProperties
            };

            bacnetRequestBag.BacnetReadWriteRequest.Callback(bacnetReadWriteRequestCallBackData);
        }
    }
}
