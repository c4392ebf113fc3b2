/*
 * Sends event-information and alarm-information requests for a BACnet device and hands each reply
 * back to the caller's callback by matching request ids. Each request method records the callback
 * under the id returned by the stack wrapper. The handlers subscribed on the event broker (alarm,
 * event, timeout and read/write responses) look that id up and remove it before invoking the
 * callback, so a registered callback runs at most once. Event and alarm replies are decoded and
 * formatted into a successful result, read/write replies into a failure carrying error details,
 * and timeouts into a bare failure. Replies whose id is not pending are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    internal class BacnetEventInformationFetcher : IBacnetEventInformationFetcher
    {
        private readonly IBacnetPropertyDataFormater _bacnetPropertyFormator;
        private IBacnetEventBroker _bacnetEventBroker;
        private readonly IBacnetStackWrapper _requestSender;
        /// <summary>
        /// Pending requests keyed by the id the stack wrapper returned. An entry lives from a
        /// Get...BacnetDevice call until the first matching reply or timeout removes it.
        /// </summary>
        private readonly Dictionary<int, Action<EventInfoResult>> _requestIdMap;
        private readonly IReadPropertyResponseDecodeCoordinator _alarmResponseDecoder;
        private readonly IReadPropertyResponseDecodeCoordinator _eventResponseDecoder;
        private readonly IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;

        public BacnetEventInformationFetcher(IBacnetEventBroker bacnetEventBroker, IBacnetStackWrapper requestSender,
            IReadPropertyResponseDecodeCoordinatorFactory decodeCoordinatorFactory,
            IBacnetPropertyDataFormater bacnetPropertyFormator)
        {

            _bacnetPropertyFormator = bacnetPropertyFormator;
            _bacnetEventBroker = bacnetEventBroker;
            _requestSender = requestSender;
            // Subscribing in the constructor makes the handlers live as soon as the object exists,
            // before any request is sent.
            _bacnetEventBroker.Subscribe<AlarmResponse>(OnAlarmResponse);
            _bacnetEventBroker.Subscribe<EventResponse>(OnEventResponse);
            _bacnetEventBroker.Subscribe<RequestTimedOut>(OnRequestTimedOut);
            //subscribe to error msg
            _bacnetEventBroker.Subscribe<ReadWriteResponse>(OnErrorOccured);

            _requestIdMap = new Dictionary<int, Action<EventInfoResult>>();
            // One decode coordinator per response type is created here and reused for every reply
            // of that type.
            _alarmResponseDecoder = decodeCoordinatorFactory.Create(ResponseType.AlarmInformation);
            _eventResponseDecoder = decodeCoordinatorFactory.Create(ResponseType.EventInformation);
            _simpleAckDecoder = decodeCoordinatorFactory.Create(ResponseType.SimpleAckRespone);
        }

        /// <summary>
        /// Turns a read/write reply for a pending request into a failed result, decoding it as a
        /// simple-ack response.
        /// </summary>
        private void OnErrorOccured(ReadWriteResponse eventAlarmResponse)
        {

            var requestId = eventAlarmResponse.RequestId;

            // Read/write responses are published for every request on the broker, so ids not in
            // the map belong to other work and are skipped.
            if (!_requestIdMap.ContainsKey(requestId))
            {
                return;
            }

            var callBackCalll = _requestIdMap[requestId];
            _requestIdMap.Remove(requestId);


            var decodedData = _simpleAckDecoder.Decode(
                    eventAlarmResponse.Buffer,
                    eventAlarmResponse.ResponseLength);

            // Only the first formatted property is used. When one exists, its error class and code
            // are copied and the property itself is passed as Data.
            var property = _bacnetPropertyFormator.Format(decodedData).FirstOrDefault();
            if (property != null)
            {
                callBackCalll.Invoke(new EventInfoResult
                {
                    IsSuccessFull = false,
                    ErrorClass = property.ErrorClass,
                    ErrorCode = property.ErrorCode,
                    Data = property
                });
                return;
            }
            // Fallback when formatting yields no property: the result still reports failure, with
            // both error fields set to 255 and no Data.
            callBackCalll.Invoke(new EventInfoResult { IsSuccessFull = false, ErrorClass = 255, ErrorCode = 255 });
        }

        private void OnRequestTimedOut(RequestTimedOut obj)
        {
            var requestId = obj.RequestId;

            if (!_requestIdMap.ContainsKey(requestId))
            {
                return;
            }

            var callBackCalll = _requestIdMap[requestId];
            _requestIdMap.Remove(requestId);

            // A timeout result carries no error class, error code or data; only IsSuccessFull is
            // false.
            callBackCalll.Invoke(new EventInfoResult { IsSuccessFull = false });
        }

        public void GetEventInformationBacnetDevice(BacnetDevice bacnetDevice, uint objectId, Action<EventInfoResult> callBack)
        {


            // The id comes from the send call, so the callback can only be registered after the
            // request has gone out; Dictionary.Add throws if that id is already pending.
            var requestId = _requestSender.GetEventInformation(bacnetDevice.InstanceId, objectId);
            _requestIdMap.Add(requestId, callBack);
        }

        public void GetAlarmInformationBacnetDevice(BacnetDevice bacnetDevice, Action<EventInfoResult> callBack)
        {

            // Alarm information is requested for the whole device, so no object id is passed,
            // unlike the event request.
            var requestId = _requestSender.GetAlarmInformation(bacnetDevice.InstanceId);
            _requestIdMap.Add(requestId, callBack);
        }


        private void OnEventResponse(EventResponse obj)
        {

            var requestId = obj.RequestId;

            if (!_requestIdMap.ContainsKey(requestId))
            {
                return;
            }

            var callBackCalll = _requestIdMap[requestId];
            _requestIdMap.Remove(requestId);


            // Event replies use the event decoder; the first formatted property becomes Data of a
            // successful result.
            var unDecodedByBacnetStack = _eventResponseDecoder.Decode(obj.Buffer, obj.ResponseLength);
            var unFormattedByInfrastructure = _bacnetPropertyFormator.Format(unDecodedByBacnetStack);

            callBackCalll.Invoke(new EventInfoResult
            {
                IsSuccessFull = true,
                Data = unFormattedByInfrastructure.First()
            });
        }

        private void OnAlarmResponse(AlarmResponse obj)
        {

            var requestId = obj.RequestId;

            if (!_requestIdMap.ContainsKey(requestId))
            {
                return;
            }

            var callBackCalll = _requestIdMap[requestId];
            _requestIdMap.Remove(requestId);


            // Same flow as the event handler, but with the alarm decoder.
            var unDecodedByBacnetStack = _alarmResponseDecoder.Decode(obj.Buffer, obj.ResponseLength);
            var unFormattedByInfrastructure = _bacnetPropertyFormator.Format(unDecodedByBacnetStack);

            callBackCalll.Invoke(new EventInfoResult
            {
                IsSuccessFull = true,
                Data = unFormattedByInfrastructure.First()
            });
        }

    }
}
