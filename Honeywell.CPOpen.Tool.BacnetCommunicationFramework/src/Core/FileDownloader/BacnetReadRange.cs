/*
 * Sends BACnet ReadRange requests and delivers each outcome once through a callback stored under
 * the stack's request id. ReadRange serializes fixed range parameters, sends them and records the
 * callback. Three broker handlers then resolve it: a range response is decoded and formatted into
 * a successful result, an error or ack response becomes a failed result with its error codes, and
 * a timeout becomes a failed result with 0xFF codes. Each handler removes the entry before
 * invoking the callback and ignores ids it never registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders.BacnetDataObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    internal class BacnetReadRange : IBacnetReadRange
    {
        readonly IBacnetEventBroker _bacnetEventBroker;
        readonly IBacnetStackWrapper _requestSender;
        /// <summary>
        /// Pending callbacks by request id; Add throws if the stack returns an id that is still
        /// pending.
        /// </summary>
        readonly Dictionary<int, Action<ReadRangeResult>> _requestIdMap;
        readonly IReadPropertyResponseDecodeCoordinator _readRangeDecoder;
        readonly IBacnetPropertyDataFormater _bacnetProperty;
        readonly IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;

        public BacnetReadRange(IBacnetEventBroker bacnetEventBroker, IBacnetStackWrapper requestSender, IReadPropertyResponseDecodeCoordinatorFactory decodeCoordinatorFactory,
            IBacnetPropertyDataFormater bacnetProperty)
        {
            _bacnetProperty = bacnetProperty;
            _bacnetEventBroker = bacnetEventBroker;
            _requestSender = requestSender;
            _bacnetEventBroker.Subscribe<ReadRangeResponse>(OnReadRangeResponse);
            _bacnetEventBroker.Subscribe<RequestTimedOut>(OnRequestTimedOut);
            _bacnetEventBroker.Subscribe<ReadWriteResponse>(OnErrorOccured);
            _requestIdMap = new Dictionary<int, Action<ReadRangeResult>>();
            _readRangeDecoder = decodeCoordinatorFactory.Create(ResponseType.ReadRange);
            _simpleAckDecoder = decodeCoordinatorFactory.Create(ResponseType.SimpleAckRespone);
        }

        public void ReadRange(BacnetDevice bacnetDevice, uint objectId, uint propertyId, int index, int refIndex, int count, Action<ReadRangeResult> callBackAction)
        {
            // Range type 3 is used, with the caller's reference index and count written as
            // four-byte host-order values. The first-sequence field and both date-time bounds are
            // left zeroed.
            var readRangeData = new RangeStackData
            {
                rangetype = 3,
                pad = new byte[3],
                refindex = BitConverter.GetBytes(refIndex),
                count = BitConverter.GetBytes(count),
                firstseq = new byte[4],
                etime = new DateTimeStackData
                {
                    date = new DateStackData(),
                    time = new TimeStackData()
                },
                stime = new DateTimeStackData
                {
                    date = new DateStackData(),
                    time = new TimeStackData()
                }
            };

            var data = ApplicationDatatypeDeformater.GetBytes(readRangeData);
            // The element index travels as its own argument, separate from the serialized range
            // block, and the callback is stored only after the send returns its id.
            int requestId = _requestSender.SendReadRangeRequest(bacnetDevice.InstanceId, objectId, propertyId, index, data);
            _requestIdMap.Add(requestId, callBackAction);
        }

        private void OnReadRangeResponse(ReadRangeResponse readRangeResponse)
        {
            int requestId = readRangeResponse.RequestId;

            if (!_requestIdMap.ContainsKey(requestId)) return;

            var propertyData = _requestIdMap[requestId];

            _requestIdMap.Remove(requestId);
            var decodedData = _readRangeDecoder.Decode(readRangeResponse.Buffer, readRangeResponse.ResponseLength);
            var formatedData = _bacnetProperty.Format(decodedData);
            // Only the first formatted property is returned; First throws
            // InvalidOperationException if the formatter yields nothing.
            propertyData.Invoke(new ReadRangeResult{IsSuccessFull = true,Data = formatedData.First()});
        }

        private void OnErrorOccured(ReadWriteResponse readRangeResponse)
        {
            int requestId = readRangeResponse.RequestId;

            if (!_requestIdMap.ContainsKey(requestId)) return;

            var propertyData = _requestIdMap[requestId];

            _requestIdMap.Remove(requestId);
            var decodedData = _simpleAckDecoder.Decode(readRangeResponse.Buffer, readRangeResponse.ResponseLength);
            var formatedData = _bacnetProperty.Format(decodedData);
            // When the decoded error formats to a property, its error class and code are passed on
            // together with the property. Otherwise both codes fall back to 0xFF, the same values
            // a timeout reports.
            BacnetProperty property = formatedData.FirstOrDefault();

            if (property != null)
            {
                propertyData.Invoke(new ReadRangeResult { IsSuccessFull = false, 
                    ErrorClass = property.ErrorClass,ErrorCode = property.ErrorCode,Data = property });
            }
            else
            {
                propertyData.Invoke(new ReadRangeResult { IsSuccessFull = false,
                    ErrorClass = 0xFF,
                    ErrorCode = 0xFF});
            }
        }

        private void OnRequestTimedOut(RequestTimedOut readRangeResponse)
        {
            int requestId = readRangeResponse.RequestId;

            if (!_requestIdMap.ContainsKey(requestId))
                return;

            var propertyData = _requestIdMap[requestId];

            _requestIdMap.Remove(requestId);

            // Nothing is decoded for a timeout, so the result carries only the 0xFF codes and no
            // data.
            propertyData.Invoke(new ReadRangeResult { IsSuccessFull = false, ErrorClass = 0xFF,ErrorCode = 0xFF });
        }
    }
}
