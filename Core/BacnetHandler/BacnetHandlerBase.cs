using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler
{
    /// <summary>
    /// What the BACnet handlers share: reading and writing properties of a discovered device through
    /// the asynchronous request sender. Answers, errors (class and code on each property) and
    /// time-outs come back through the callback.
    /// </summary>
    public abstract class BacnetHandlerBase
    {
        private readonly IAsynchronousBacnetRequestSender _requestSender;

        /// <summary>
        /// Takes the sender the reads and writes go through.
        /// </summary>
        protected BacnetHandlerBase(IAsynchronousBacnetRequestSender requestSender)
        {
            _requestSender = requestSender;
        }

        /// <summary>
        /// The sender the reads and writes go through.
        /// </summary>
        protected IAsynchronousBacnetRequestSender RequestSender
        {
            get { return _requestSender; }
        }

        /// <summary>
        /// Reads properties of the device object.
        /// </summary>
        public List<int> ReadDeviceProperties(uint deviceInstance, IEnumerable<uint> propertyIds, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            var properties = propertyIds.Select(x => CreateProperty(BacnetObjectType.Deviceobject, deviceInstance, x)).ToList();
            return Read(deviceInstance, properties, true, callback);
        }

        /// <summary>
        /// A property of an object, to be read or written.
        /// </summary>
        protected static BacnetProperty CreateProperty(BacnetObjectType objectType, uint instance, uint propertyId, string value = null)
        {
            return new BacnetProperty
            {
                ParentBacnetObjectType = objectType,
                ParentObjectInstanceId = instance,
                PropertyId = propertyId,
                Value = value
            };
        }

        /// <summary>
        /// Sends a read of the properties; with fromController false the framework may answer the
        /// non-volatile ones from its cache. Returns the request ids, none when the device is unknown
        /// (not discovered) or communication is not started.
        /// </summary>
        protected List<int> Read(uint deviceInstance, IEnumerable<BacnetProperty> properties, bool fromController, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            var device = _requestSender.GetDevice(deviceInstance);
            if (device == null)
            {
                return new List<int>();
            }

            var request = new BacnetReadWriteRequest
            {
                DeviceToSendRequest = device,
                RequestedPropertiesToRead = properties.ToList(),
                GetAllPropertiesFromController = fromController,
                Callback = callback
            };
            return _requestSender.SendReadPropertyRequest(request) ?? new List<int>();
        }

        /// <summary>
        /// Sends a write of each property's Value ("Null" relinquishes). False when the device is unknown.
        /// </summary>
        protected bool Write(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            var device = _requestSender.GetDevice(deviceInstance);
            if (device == null)
            {
                return false;
            }

            _requestSender.SendWritePropertyRequest(new BacnetReadWriteRequest
            {
                DeviceToSendRequest = device,
                RequestedPropertiesToWrite = properties.ToList(),
                Callback = callback
            });
            return true;
        }
    }
}
