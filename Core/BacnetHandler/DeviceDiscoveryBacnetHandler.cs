using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler
{
    /// <summary>
    /// Sends Who-Is requests and passes each I-Am on, through a queue, as <see cref="IamReceived"/>.
    /// </summary>
    public class DeviceDiscoveryBacnetHandler : IDeviceDiscoveryBacnetHandler
    {
        private readonly IAsynchronousBacnetRequestSender _requestSender;

        private readonly IQueuedProcessor<DeviceDiscoveryResponse> _iamQueue;

        private readonly HashSet<uint> _discoveredDevices = new HashSet<uint>();

        private readonly object _lock = new object();

        private bool _isIamCallbackRegistered;

        /// <summary>
        /// Takes the sender and the factory of the queue the I-Am answers pass through.
        /// </summary>
        public DeviceDiscoveryBacnetHandler(IAsynchronousBacnetRequestSender requestSender, IQueuedProcessorfactory queuedProcessorFactory)
        {
            _requestSender = requestSender;
            _iamQueue = queuedProcessorFactory.Create<DeviceDiscoveryResponse>();
            _iamQueue.AddActionToPerform(OnIamDequeued);
        }

        /// <summary>
        /// Raised for each I-Am.
        /// </summary>
        public event EventHandler<DeviceDiscoveryResponse> IamReceived;

        /// <summary>
        /// Sends a Who-Is to every device.
        /// </summary>
        public void DiscoverAll()
        {
            Send(new DiscoveryRequest { DiscoverAllDevices = true });
        }

        /// <summary>
        /// Sends a Who-Is to one device.
        /// </summary>
        public void Discover(uint deviceInstance)
        {
            Send(new DiscoveryRequest { FromInstance = deviceInstance, ToInstance = deviceInstance });
        }

        /// <summary>
        /// Sends a Who-Is to the devices of an instance range.
        /// </summary>
        public void DiscoverRange(uint fromInstance, uint toInstance)
        {
            Send(new DiscoveryRequest { FromInstance = fromInstance, ToInstance = toInstance });
        }

        /// <summary>
        /// The instances that answered since the last clear.
        /// </summary>
        public List<uint> GetDiscoveredDevices()
        {
            lock (_lock)
            {
                return _discoveredDevices.ToList();
            }
        }

        /// <summary>
        /// Forgets the devices discovered so far.
        /// </summary>
        public void ClearDiscoveredDevices()
        {
            lock (_lock)
            {
                _discoveredDevices.Clear();
            }
        }

        /// <summary>
        /// The framework keeps every I-Am callback it is given, so the handler's is given once.
        /// </summary>
        private void Send(DiscoveryRequest request)
        {
            Action<DeviceDiscoveryResponse> callback = null;
            lock (_lock)
            {
                if (!_isIamCallbackRegistered)
                {
                    callback = _iamQueue.AddDataItemtoQueue;
                    _isIamCallbackRegistered = true;
                }
            }

            _requestSender.DiscoverDevicesAsync(request, callback);
        }

        private void OnIamDequeued(DeviceDiscoveryResponse response)
        {
            lock (_lock)
            {
                _discoveredDevices.Add(response.InstanceId);
            }

            var handler = IamReceived;
            if (handler != null)
            {
                handler(this, response);
            }
        }
    }
}
