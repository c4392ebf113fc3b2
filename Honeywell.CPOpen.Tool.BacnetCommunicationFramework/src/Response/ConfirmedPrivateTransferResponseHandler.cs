/*
 * Matches confirmed private-transfer acknowledgements to the requests that are waiting for them.
 * CallbackWhenResponseIsAvailable queues a request bag and subscribes to PrivateTransferResponse
 * on the broker on first use. Each confirmed response is decoded and matched to a queued bag by
 * request id. The bag's confirmed-request callback gets the decoded ack, and the bag is then
 * removed. The pending list is shared between callers and the broker's publishing thread, so every
 * access to it is locked.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    public class ConfirmedPrivateTransferResponseHandler : IConfirmedPrivateTransferResponseHandler
    {
        /// <summary>
        /// Requests waiting for an ack; this list is also the lock object for the list and for the
        /// subscription token.
        /// </summary>
        private readonly List<BacnetConfirmedPrivateTransferRequestBag> _listOfConfirmedPrivateTransferRequests;
        private readonly IBacnetEventBroker _bacnetEventBroker;
        private readonly IPrivateTransferPacketDataDecoder _privateTransferPacketDataDecoder;
        /// <summary>
        /// Set once, on the first queued request; ClearRequests does not reset it, so the broker
        /// subscription stays in place.
        /// </summary>
        private EventSubscriptionToken _privateTransferResponseSubscriptionToken;

        public ConfirmedPrivateTransferResponseHandler(IBacnetEventBroker bacnetEventBroker,
            IPrivateTransferPacketDataDecoder privateTransferPacketDataDecoder)
        {
            _privateTransferPacketDataDecoder = privateTransferPacketDataDecoder;
            _bacnetEventBroker = bacnetEventBroker;
            _listOfConfirmedPrivateTransferRequests = new List<BacnetConfirmedPrivateTransferRequestBag>();
        }

        public void ClearRequests()
        {
            lock (_listOfConfirmedPrivateTransferRequests)
                _listOfConfirmedPrivateTransferRequests.Clear();
        }

        public void CallbackWhenResponseIsAvailable(BacnetConfirmedPrivateTransferRequestBag bacnetRequestBag)
        {
            lock (_listOfConfirmedPrivateTransferRequests)
            {
                if (_privateTransferResponseSubscriptionToken==null)
                {
                    _privateTransferResponseSubscriptionToken=
                        _bacnetEventBroker.Subscribe<PrivateTransferResponse>(OnPrivateTransferResponseRecieved);
                }
                _listOfConfirmedPrivateTransferRequests.Add(bacnetRequestBag);
            }
        }

        private void OnPrivateTransferResponseRecieved(PrivateTransferResponse privateTransferResponse)
        {
            // The broker sends every PrivateTransferResponse here, so responses of any other
            // packet type are ignored.
            if (privateTransferResponse.RecievedPacketType != PrivateTransferResponseDataType.ConfirmedPrivateTransferResponse)
                return;

            // The ack is decoded before the match is looked up, so it is decoded even when no
            // request is waiting.
            var privateTransferAck = _privateTransferPacketDataDecoder.DecodeAcknowledgmentPacket(
                    privateTransferResponse.Buffer, privateTransferResponse.ResponseLength);

            BacnetConfirmedPrivateTransferRequestBag bacnetResponseBag;
            // The first bag whose RequestId matches wins; a duplicate request id is served by a
            // later response.
            lock (_listOfConfirmedPrivateTransferRequests)
                bacnetResponseBag = _listOfConfirmedPrivateTransferRequests.FirstOrDefault(
                    x => x.BacnetRequestToken.RequestId == privateTransferResponse.RequestId);

            // A response with no waiting request, for example after ClearRequests, is dropped.
            if (bacnetResponseBag == null)
                return;
            // The callback runs outside the lock, so it may queue new requests without
            // deadlocking.
            bacnetResponseBag.BacnetPrivateRequest.CallbackForConfirmedRequest.Invoke(privateTransferAck);
            // Removal comes after the callback, so a callback that throws leaves the bag in the
            // list.
            lock (_listOfConfirmedPrivateTransferRequests)
                _listOfConfirmedPrivateTransferRequests.Remove(bacnetResponseBag);
        }



    }
}
