using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler
{
    /// <summary>
    /// Reads and refreshes the points of a controller, reads their mode and relinquishes them; the
    /// answers pass through one queue to the callers' callbacks.
    /// </summary>
    public class PointSummaryBacnetHandler : BacnetHandlerBase, IPointSummaryBacnetHandler
    {
        private const string NullValue = "Null";

        private readonly IQueuedProcessor<Action> _callbackQueue;

        /// <summary>
        /// Takes the sender and the factory of the queue the answers pass through.
        /// </summary>
        public PointSummaryBacnetHandler(IAsynchronousBacnetRequestSender requestSender, IQueuedProcessorfactory queuedProcessorFactory)
            : base(requestSender)
        {
            _callbackQueue = queuedProcessorFactory.Create<Action>();
            _callbackQueue.AddActionToPerform(x => x());
        }

        /// <summary>
        /// Reads point properties, the non-volatile ones possibly from the cache.
        /// </summary>
        public List<int> ReadPointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            return Read(deviceInstance, properties, false, Queued(callback));
        }

        /// <summary>
        /// Reads point properties from the controller.
        /// </summary>
        public List<int> RefreshPointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            return Read(deviceInstance, properties, true, Queued(callback));
        }

        /// <summary>
        /// Reads the priority array of each point.
        /// </summary>
        public List<int> ReadMode(uint deviceInstance, IEnumerable<BacnetObject> points, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            var properties = points.Select(x => CreateProperty(x.BacnetObjectType, x.InstanceId, (uint)BacnetPropertyType.PriorityArray));
            return Read(deviceInstance, properties, true, Queued(callback));
        }

        /// <summary>
        /// Writes Null to the present value of each point.
        /// </summary>
        public bool RelinquishControl(uint deviceInstance, IEnumerable<BacnetObject> points, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            var properties = points.Select(x => CreateProperty(x.BacnetObjectType, x.InstanceId, (uint)BacnetPropertyType.PresentValue, NullValue));
            return Write(deviceInstance, properties, Queued(callback));
        }

        private Action<BacnetReadWriteRequestCallBackData> Queued(Action<BacnetReadWriteRequestCallBackData> callback)
        {
            return data => _callbackQueue.AddDataItemtoQueue(() => callback(data));
        }
    }
}
