/*
 * Links BACnet request bags and device events to callbacks. Read, write and private transfer bags
 * are passed to two response handlers, and callbacks for discovery and offline events are kept in
 * lists. The constructor subscribes to response availability and to device discovery responses.
 * The offline event subscription is made only when the first offline callback is registered. Each
 * callback list has its own static lock, held both while a callback is added and while the list is
 * dispatched. The locks are static, so dispatches of the same kind are serialised across all
 * instances.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;


namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    public class BacnetRequestCallbackInvoker : IBacnetRequestCallbackInvoker
    {
        private static readonly object IamReceivedLock = new object();
        private static readonly object DeviceOfflineLock = new object();

        private readonly IBacnetEventBroker _bacnetEventBroker;
        private readonly INonVolatilePropertiesCache _nonVolatilePropertiesCache;
        private readonly List<Action<DeviceDiscoveryResponse>> _deviceDiscoveryCallbacks;
        private readonly List<Action<DeviceStatus>> _deviceGoesOfflineCallbacks;
        private readonly IResponseHandler _responseHandler;
        private readonly IConfirmedPrivateTransferResponseHandler _confirmedPrivateTransferResponseHandler;
        private EventSubscriptionToken _deviceWentOfflineSubscriptionToken;
        private EventSubscriptionToken _deviceDiscoveryResponseSubscriptionToken;

        public BacnetRequestCallbackInvoker(IBacnetEventBroker bacnetEventBroker,
            INonVolatilePropertiesCache nonVolatilePropertiesCache, IResponseHandler responseHandler, IConfirmedPrivateTransferResponseHandler confirmedPrivateTransferResponseHandler)
        {
            _confirmedPrivateTransferResponseHandler = confirmedPrivateTransferResponseHandler;
            _responseHandler = responseHandler;
            _bacnetEventBroker = bacnetEventBroker;
            _nonVolatilePropertiesCache = nonVolatilePropertiesCache;
            _deviceDiscoveryCallbacks = new List<Action<DeviceDiscoveryResponse>>();
            _deviceGoesOfflineCallbacks = new List<Action<DeviceStatus>>();
            _responseHandler.SubscribeToBacnetResponseAvailableEvent();
            SubscribeToDeviceDiscoveredEvent();
        }

        public void CallbackWhenReadResponseIsAvailable(BacnetRequestBag bacnetRequestBag)
        {
            _responseHandler.CallbackWhenResponseIsAvailable(bacnetRequestBag);
        }

        public void RemoveRequest(BacnetRequestBag bacnetRequestBag)
        {
            // Runs the removal on a task and returns at once. Exceptions from the removal go to
            // the continuation handler instead of the caller.
            System.Threading.Tasks.Task.Factory.StartNew(() => _responseHandler.RemoveRequestBagAndRaiseError(bacnetRequestBag)).ContinueWith(CustomTaskExceptionHandler.HandleTaskExceptionWithoutWait);
        }

        public void CallbackWhenWriteResponseIsAvailable(BacnetRequestBag bacnetRequestBag)
        {
            _responseHandler.CallbackWhenResponseIsAvailable(bacnetRequestBag);
        }

        public void CallbackWhenIamReceived(Action<DeviceDiscoveryResponse> callback)
        {
            // This is the lock held in OnIamReceived, so adding a callback while an
            // I-Am is being dispatched is serialised with that dispatch.
            lock (IamReceivedLock)
            {
                _deviceDiscoveryCallbacks.Add(callback);
            }
        }

        public void CallbackWhenDeviceIsOffline(Action<DeviceStatus> deviceStatusChangeCallback)
        {
            // The token check and the subscription share this lock, so concurrent first
            // registrations subscribe only once.
            lock (DeviceOfflineLock)
            {
                if (_deviceWentOfflineSubscriptionToken == null)
                {
                    _deviceWentOfflineSubscriptionToken =
                        _bacnetEventBroker.Subscribe<DeviceWentOffline>(OnDeviceGoesOffline);
                }
                // Added under the same lock that the offline dispatch holds.
                _deviceGoesOfflineCallbacks.Add(deviceStatusChangeCallback);
            }
        }

        public void ClearRequests()
        {
            // Clears the pending private transfer requests, then the general ones. Registered
            // device callbacks and event subscriptions are left in place.
            _confirmedPrivateTransferResponseHandler.ClearRequests();
            _responseHandler.Clear();
        }

        public void CallBackWhenPrivateTransferResponseAvailable(BacnetConfirmedPrivateTransferRequestBag privateTransferBag)
        {
             _confirmedPrivateTransferResponseHandler.CallbackWhenResponseIsAvailable(privateTransferBag);
        }

        /// <summary>
        /// The status is built once and passed to every offline callback. The callbacks run while
        /// the lock is held, so a slow callback delays both other dispatches and new registrations.
        /// </summary>
        private void OnDeviceGoesOffline(DeviceWentOffline deviceWentOffline)
        {
            var deviceStatus = new DeviceStatus { DeviceInstanceId = deviceWentOffline.DeviceInstanceId, IsOnline = false };
            lock (DeviceOfflineLock)
            {
                _deviceGoesOfflineCallbacks.ForEach(x => x.Invoke(deviceStatus));
            }
        }

        private void SubscribeToDeviceDiscoveredEvent()
        {
            // The null check keeps this instance down to one discovery subscription.
            if (_deviceDiscoveryResponseSubscriptionToken == null)
            {
                _deviceDiscoveryResponseSubscriptionToken = _bacnetEventBroker.Subscribe<DeviceDiscoveryResponse>(OnIamReceived);
            }
        }

        private void OnIamReceived(DeviceDiscoveryResponse deviceDiscoveryResponse)
        {
            lock (IamReceivedLock)
            {
                // The device is added to the non-volatile properties cache before any callback
                // runs, so callbacks are invoked after it is in the cache.
                _nonVolatilePropertiesCache.AddDevice(deviceDiscoveryResponse.InstanceId);
                _deviceDiscoveryCallbacks.ForEach(x => x.Invoke(deviceDiscoveryResponse));
            }
        }
    }
}
