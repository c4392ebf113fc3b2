/*
 * Turns a callback-based read-range service into one blocking call. ReadTrendLogBuff looks up the
 * device by instance number, clears the stored result, resets the event, issues the read with a
 * private callback, then waits up to the controller response time. It returns the data value
 * string on success, and "???" when no result came in time or the read failed.
 */
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    internal class SynchronousReadRangeRequestSender : ISynchronousReadRangeRequestSender
    {
        private readonly IBacnetReadRange _bacnetRead;
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;
        private ReadRangeResult _readRangeResult;
        private readonly ManualResetEvent _readRangeComplete;
        private IControllerResponseTime _controllerResponseTime;

        public SynchronousReadRangeRequestSender(IBacnetReadRange bacnetRead,
            ISynchronousBasicDeviceDetailsRetriever deviceDetailsRetriever,
            IControllerResponseTime controllerResponseTime)
        {
            _controllerResponseTime = controllerResponseTime;
            _deviceDetailsRetriever = deviceDetailsRetriever;
            _bacnetRead = bacnetRead;
            _readRangeComplete = new ManualResetEvent(false);
        }

        /// <summary>
        /// refIndex and count pass straight through to ReadRange; the property id and the -1 index
        /// are fixed in the call.
        /// </summary>
        public string ReadTrendLogBuff(uint deviceInstance, uint objectId, int refIndex, int count)
        {
            var device = _deviceDetailsRetriever.GetDevice(deviceInstance);
            // Clearing the result and resetting the event first stops a previous call's outcome
            // from being returned for this one.
            _readRangeResult = null;
            _readRangeComplete.Reset();
            _bacnetRead.ReadRange(device, objectId, 131, -1, refIndex, count, OnReadRange);
            _readRangeComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            if (_readRangeResult != null && _readRangeResult.IsSuccessFull)
                    return _readRangeResult.Data.Value;
            return "???";
        }

        /// <summary>
        /// Stores the result before signalling, so the waiting thread sees it when WaitOne returns.
        /// </summary>
        private void OnReadRange(ReadRangeResult readRangeResult)
        {
            _readRangeResult = readRangeResult;
            _readRangeComplete.Set();
        }
    }
}
