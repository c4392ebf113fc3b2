/*
 * Turns callback-based event and alarm information requests into blocking calls that return the
 * reply text. Each fetch looks up the device through the details retriever, then, under one shared
 * lock, takes a new request id, clears its result and resets its wait handle before sending the
 * request. It then waits up to the controller response time. The callback stores a result only if
 * its request id is still the latest, so a late reply from an earlier call cannot overwrite a
 * newer result.
 */
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    internal class SynchronousEventFetcher : ISynchronousEventFetcher
    {
        private readonly IBacnetEventInformationFetcher _eventInformationFetcher;
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;
        private EventInfoResult _eventInformation;
        private readonly ManualResetEvent _eventFetchComplete;
        /// <summary>
        /// One lock guards both request counters and both result fields, and is held while a
        /// callback stores its result.
        /// </summary>
        private readonly object _eventLock = new object();
        private int _eventRequestId;
        private int _alarmRequestId;
        /// <summary>
        /// Events and alarms keep separate events and result fields, so the two fetches do not
        /// signal each other's wait.
        /// </summary>
        private readonly ManualResetEvent _alarmFetchComplete;
        private EventInfoResult _alarmInformation;
        private IControllerResponseTime _controllerResponseTime;

        public SynchronousEventFetcher(IBacnetEventInformationFetcher eventInformationFetcher,
            ISynchronousBasicDeviceDetailsRetriever deviceDetailsRetriever,
            IControllerResponseTime controllerResponseTime)
        {
            _controllerResponseTime = controllerResponseTime;
            _deviceDetailsRetriever = deviceDetailsRetriever;
            _eventInformationFetcher = eventInformationFetcher;
            _eventFetchComplete = new ManualResetEvent(false);
            _alarmFetchComplete = new ManualResetEvent(false);
        }

        public string GetEventInformation(uint deviceInstance)
        {
            var device = _deviceDetailsRetriever.GetDevice(deviceInstance);
            // Clearing the result first lets a timeout be told apart from a reply.
            int requestId;
            lock (_eventLock)
            {
                // For example, two event fetches in a row get ids 1 and 2, so a reply to call 1
                // that arrives after call 2 has started is dropped.
                requestId = ++_eventRequestId;
                _eventInformation = null;
                _eventFetchComplete.Reset();
            }
            _eventInformationFetcher.GetEventInformationBacnetDevice(device,
                0xffffffff, result =>
                {
                    lock (_eventLock)
                    {
                        // A reply to an older request is ignored and does not set the event, so
                        // the current wait keeps waiting for its own reply or the timeout.
                        if (requestId == _eventRequestId)
                            OnEventInformationRecieved(result);
                    }
                });
            // Returns when the matching callback sets the event or when the response time elapses,
            // whichever comes first.
            _eventFetchComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            // A timeout returns an empty string, while a reply that reports failure returns "???",
            // so callers can tell the two apart.
            if (_eventInformation == null)
                return string.Empty;
            if (!_eventInformation.IsSuccessFull)
                return "???";
            return _eventInformation.Data.Value;
        }

        /// <summary>
        /// Runs while the callback holds the lock, so storing the result and setting the event
        /// cannot interleave with a new call clearing and resetting them.
        /// </summary>
        private void OnEventInformationRecieved(EventInfoResult obj)
        {
            _eventInformation = obj;
            _eventFetchComplete.Set();
        }

        public string GetAlarmInformation(uint deviceInstance)
        {
            var device = _deviceDetailsRetriever.GetDevice(deviceInstance);
            int requestId;
            lock (_eventLock)
            {
                // Alarm fetches count their own ids, so an event fetch never makes an alarm reply
                // stale.
                requestId = ++_alarmRequestId;
                _alarmInformation = null;
                _alarmFetchComplete.Reset();
            }
            _eventInformationFetcher.GetAlarmInformationBacnetDevice(device,
                result =>
                {
                    lock (_eventLock)
                    {
                        if (requestId == _alarmRequestId)
                            OnAlarmInformationRecieved(result);
                    }
                });
            _alarmFetchComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            // Same outcome mapping as for events: empty on timeout, "???" on a failed reply.
            if (_alarmInformation == null)
                return string.Empty;
            if (!_alarmInformation.IsSuccessFull)
                return "???";
            return _alarmInformation.Data.Value;
        }

        private void OnAlarmInformationRecieved(EventInfoResult obj)
        {
            _alarmInformation = obj;
            _alarmFetchComplete.Set();
        }
    }
}
