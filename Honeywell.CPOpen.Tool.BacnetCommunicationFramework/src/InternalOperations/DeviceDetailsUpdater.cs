/*
 * Queues device instance numbers and, one per timer tick, sends each cached device that lacks
 * read-property-multiple support a single read-property request for its
 * protocol-services-supported property. Answers arrive through OnResponseRecieved, which only
 * hands them to a queued processor. That processor's action, ProcessCallBacks, stores the returned
 * properties in the non-volatile cache and then raises BacnetPropertyRecieved. The timer and the
 * pending-instance queue are shared between ReadSupportedproperties and the timer callback.
 * StopProcessing halts the timer, empties the pending-instance queue and calls RemoveAll on both
 * processors.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Timers;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.InternalOperations
{
    internal class DeviceDetailsUpdater : IDeviceDetailsUpdater
    {
        #region Fields

        private readonly IAsynchronousBacnetRequestSender _asynchronousBacnetRequestSender;

        /// <summary>
        /// Device instances waiting for a request; a ConcurrentQueue is used because the caller and
        /// the Elapsed handler, which System.Timers.Timer raises on a pool thread, can touch it at
        /// the same time.
        /// </summary>
        private readonly ConcurrentQueue<uint> _listToGetSupportedProps = new ConcurrentQueue<uint>();
        private readonly INonVolatilePropertiesCache _nonVolatilePropertiesCache;
        private readonly IQueuedProcessor<BacnetReadWriteRequestCallBackData> _callBackRequestProcessor;
        private readonly IQueuedProcessor<uint> _requestProcessor;
        /// <summary>
        /// One-shot timer (AutoReset false), so each tick sends at most one request and
        /// OnTimerElapsed restarts it while work remains.
        /// </summary>
        private readonly Timer _timer;
        #endregion

        #region Public Events

        public event EventHandler<EventArgs<BacnetReadWriteRequestCallBackData>> BacnetPropertyRecieved;
        public void InvokeBacnetPropertyRecieved(EventArgs<BacnetReadWriteRequestCallBackData> e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            var handler = BacnetPropertyRecieved;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region Constructors and Destructors

        public DeviceDetailsUpdater()
        {
            _nonVolatilePropertiesCache = InversionOfControlWrapper.GetInstance().Create<INonVolatilePropertiesCache>();
            _asynchronousBacnetRequestSender = InversionOfControlWrapper.GetInstance().Create<IAsynchronousBacnetRequestSender>();
            IQueuedProcessorfactory qpf = InversionOfControlWrapper.GetInstance().Create<IQueuedProcessorfactory>();
            _callBackRequestProcessor = qpf.Create<BacnetReadWriteRequestCallBackData>();
            _callBackRequestProcessor.AddActionToPerform(ProcessCallBacks);
            _requestProcessor = qpf.Create<uint>();
            _requestProcessor.AddActionToPerform(SendRequest);
            _timer = new Timer
            {
                AutoReset = false,
                Interval = 10
            };
            _timer.Elapsed += OnTimerElapsed;
        }

        /// <summary>Called when Timer Elapsed event is raied.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        /// The <see cref="System.Timers.ElapsedEventArgs" /> instance
        /// containing the event data.
        /// </param>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            uint deviceInstance;
            // Takes only one instance per tick; if the queue is already empty nothing is sent.
            if (_listToGetSupportedProps.TryDequeue(out deviceInstance))
            {
                SendRequest(deviceInstance);
            }
            // With AutoReset false the timer is stopped by now, so it is restarted while items
            // remain; three queued instances give three ticks roughly 10 ms apart.
            if (_listToGetSupportedProps.Count > 0 && !_timer.Enabled)
            {
                _timer.Start();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>Reads the supportedproperties.</summary>
        /// <param name="instanceId">The instance identifier.</param>
        public void ReadSupportedproperties(uint instanceId)
        {
            // Enqueue comes before the Enabled check, so a timer that is already running still
            // picks up the new instance on a later tick.
            _listToGetSupportedProps.Enqueue(instanceId);
            if (_timer.Enabled)
                return;
            _timer.Start();
        }

        /// <summary>Sends the request for the supported services of a device.</summary>
        /// <param name="instanceId">The instance identifier.</param>
        private void SendRequest(uint instanceId)
        {
            // Instances missing from the cache are skipped silently, and devices already marked as
            // supporting read-property-multiple get no request.
            BacnetDevice deviceToPerform = _nonVolatilePropertiesCache.GetDevice(instanceId);
            if (deviceToPerform != null)
            {
                if (!deviceToPerform.IsReadPropertyMultipleSupported)
                {
                    BacnetReadWriteRequest bacNetReadWriteRequest = new BacnetReadWriteRequest();
                    var protoTypesToRead = new List<BacnetProperty>();
                    bacNetReadWriteRequest.DeviceToSendRequest = deviceToPerform;
                    bacNetReadWriteRequest.GetAllPropertiesFromController = true;
                    var proptoRead = new BacnetProperty
                    {
                        ArrayIndex = -1,
                        ParentBacnetObjectType = BacnetObjectType.Device,
                        ParentObjectInstanceId = instanceId,
                        PropertyId = (uint)BacnetPropertyType.ProtocolServicesSupported
                    };
                    protoTypesToRead.Add(proptoRead);
                    bacNetReadWriteRequest.RequestedPropertiesToRead = protoTypesToRead;
                    // Answers to this request come back through OnResponseRecieved.
                    bacNetReadWriteRequest.Callback = OnResponseRecieved;
                    _asynchronousBacnetRequestSender.SendReadPropertyRequest(bacNetReadWriteRequest);
                }
            }
        }

        /// <summary>Called when [response recieved].</summary>
        /// <param name="callbackData">The callback data.</param>
        private void OnResponseRecieved(BacnetReadWriteRequestCallBackData callbackData)
        {
            _callBackRequestProcessor.AddDataItemtoQueue(callbackData);
            
            
        }

        /// <summary>Processes the call backs.</summary>
        /// <param name="callbackData">The callback data.</param>
        private void ProcessCallBacks(BacnetReadWriteRequestCallBackData callbackData)
        {
            // The cache is updated before the event is raised, so BacnetPropertyRecieved handlers
            // can already find the new values in it.
            _nonVolatilePropertiesCache.AddPropertiesToCache(callbackData.BacnetProperties, callbackData.BacnetDevice);
            EventArgs<BacnetReadWriteRequestCallBackData> param = new EventArgs<BacnetReadWriteRequestCallBackData>()
            {
                Value =  callbackData  
            };
            InvokeBacnetPropertyRecieved(param);
        }

        /// <summary>Sets the Device supports rpm.</summary>
        public void SetDeviceSupportsRpm(uint deviceInstace)
        {
            _nonVolatilePropertiesCache.SetDeviceSupportsRpm(deviceInstace);
        }
        #endregion
        public void StopProcessing()
        {
            // The timer is stopped first so no tick dequeues while the queue is drained; the empty
            // loop body simply discards every pending instance.
            _timer.Stop();
            uint pending;
            while (_listToGetSupportedProps.TryDequeue(out pending))
            {
            }
            _requestProcessor.RemoveAll();
            _callBackRequestProcessor.RemoveAll();
        }
    }
}
