/*
 * Blocks while a single property is written through a callback-based request sender.
 * SendWriteRequest wraps the property in a one-item write request, clears the stored response,
 * resets the event, then sends and waits up to the controller response time, up to three times.
 * The private callback stores the response and sets the event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    public class SynchronousWriteRequestSender : ISynchronousWriteRequestSender
    {
        private readonly IAsynchronousBacnetRequestSender _asynchronousBacnetRequestSender;
        private readonly ManualResetEvent _singleWriteComplete;
        private BacnetReadWriteRequestCallBackData _singleWriteResponse;
        private IControllerResponseTime _controllerResponseTime;

        public SynchronousWriteRequestSender(IAsynchronousBacnetRequestSender asynchronousBacnetRequestSender,
            IControllerResponseTime controllerResponseTime)
        {
            _controllerResponseTime = controllerResponseTime;
            _asynchronousBacnetRequestSender = asynchronousBacnetRequestSender;
            _singleWriteComplete = new ManualResetEvent(false);
        }

        /// <summary>
        /// Returns true only when a response arrived, carries a property list and no property in it
        /// is flagged as an error. If nothing ever answers, three full response-time waits pass
        /// before false is returned.
        /// </summary>
        public bool SendWriteRequest(BacnetProperty bacnetProperty, BacnetDevice device)
        {
            var writePropRequest = new BacnetReadWriteRequest
            {
                DeviceToSendRequest = device,
                RequestedPropertiesToWrite = new List<BacnetProperty>
                {
                    bacnetProperty
                },
                Callback = WriteSinglePropertyCallBack
            };
            // Cleared once before the loop; the event stays unreset between attempts, since it is
            // set only together with a stored response.
            _singleWriteResponse = null;
            _singleWriteComplete.Reset();
            // Each attempt resends the same request object, and the loop stops after the first
            // attempt that leaves a response stored.
            for (int i = 0; i < 3; i++)
            {
                _asynchronousBacnetRequestSender.SendWritePropertyRequest(writePropRequest);
                _singleWriteComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
                if (_singleWriteResponse != null)
                    break;
            }
            if (_singleWriteResponse == null || _singleWriteResponse.BacnetProperties == null)
                return false;
            if (_singleWriteResponse.BacnetProperties.Any(x => x.IsError))
                return false;
            return true;
        }

        /// <summary>
        /// Assigns the response before setting the event so the loop's null check sees it.
        /// </summary>
        private void WriteSinglePropertyCallBack(BacnetReadWriteRequestCallBackData writeResponse)
        {
            _singleWriteResponse = writeResponse;
            _singleWriteComplete.Set();
        }
    }
}
