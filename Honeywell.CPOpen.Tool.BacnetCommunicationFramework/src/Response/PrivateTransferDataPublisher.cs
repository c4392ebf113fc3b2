/*
 * Dispatches decoded private-transfer data to callbacks registered per service code and vendor id.
 * The first SubscribeTo call subscribes once to PrivateTransferResponse on the event broker. Each
 * response is decoded, and the first registration whose service code and vendor id both match gets
 * the data. Unsubscribe and ClearPrivateDataTransferRequests only edit the local list; the broker
 * subscription stays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    internal class PrivateTransferDataPublisher : IPrivateTransferDataPublisher
    {
        private readonly IBacnetEventBroker _eventBroker;
        /// <summary>
        /// Registrations are kept in insertion order, and the order decides which duplicate gets
        /// called.
        /// </summary>
        private readonly List<PrivateTransferCallbackData> _listOfPrivateTransferCallBacks;
        private readonly IPrivateTransferPacketDataDecoder _privateTransferPacketDataDecoder;
        /// <summary>
        /// This flag is never reset, so the broker subscription is made at most once per instance.
        /// </summary>
        private bool _susbscribed;

        public void SubscribeTo(uint serviceId, uint vendorId, Action<PrivateTransferData> callback)
        {
            if (!_susbscribed)
            {
                _eventBroker.Subscribe<PrivateTransferResponse>(OnPrivateTransferDataAvailable);
                _susbscribed = true;
            }

            // Duplicate service/vendor pairs are added again; only the earliest one is ever
            // called.
            _listOfPrivateTransferCallBacks.Add(new PrivateTransferCallbackData
            {
                ServiceCode = serviceId,
                VendorId = vendorId,
                Callback = callback
            });
        }
        public PrivateTransferDataPublisher(IBacnetEventBroker eventBroker, IPrivateTransferPacketDataDecoder privateTransferPacketDataDecoder)
        {
            _privateTransferPacketDataDecoder = privateTransferPacketDataDecoder;
            _eventBroker = eventBroker;
            _listOfPrivateTransferCallBacks = new List<PrivateTransferCallbackData>();
        }

        /// <summary>
        /// Unlike the confirmed-response handler, this path does not check the packet type; every
        /// response goes to Decode.
        /// </summary>
        private void OnPrivateTransferDataAvailable(PrivateTransferResponse privateTransferData)
        {
            InvokeCallBack(privateTransferData);
        }

        private void InvokeCallBack(PrivateTransferResponse privateTransferData)
        {
            var privateTransferDecodedData = _privateTransferPacketDataDecoder.Decode(
                privateTransferData.Buffer, privateTransferData.ResponseLength);
            // A null result from Decode, for data it cannot decode, ends the dispatch without
            // calling any callback.
            if (privateTransferDecodedData == null)
                return;

            // Lookup is by both ServiceCode and VendorId; with no match the data is dropped.
            var callBackData = _listOfPrivateTransferCallBacks.FirstOrDefault(x => x.ServiceCode == privateTransferDecodedData.ServiceCode && x.VendorId == privateTransferDecodedData.VendorId);
            if (callBackData != null)
            {
                    callBackData.Callback(privateTransferDecodedData);
            }
        }

        /// <summary>
        /// Drops all registrations but keeps the broker subscription, so later SubscribeTo calls
        /// work without subscribing again.
        /// </summary>
        public void ClearPrivateDataTransferRequests()
        {
            _listOfPrivateTransferCallBacks.Clear();
        }

        /// <summary>
        /// Removes only the earliest matching registration; an unknown pair is ignored.
        /// </summary>
        public void Unsubscribe(uint serviceId, uint vendorId)
        {
            var callBackData = GetPrivateTransferCallbackData(serviceId, vendorId);
            if (callBackData==null)
                return;
            _listOfPrivateTransferCallBacks.Remove(callBackData);
        }
        private PrivateTransferCallbackData GetPrivateTransferCallbackData(uint serviceId, uint vendorId)
        {
            return _listOfPrivateTransferCallBacks.FirstOrDefault(x => x.ServiceCode == serviceId && x.VendorId == vendorId);
        }
        
    }
}
