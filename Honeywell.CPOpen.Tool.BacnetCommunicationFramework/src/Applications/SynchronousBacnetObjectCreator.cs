/*
 * Turns a callback-based object creator into blocking create and delete calls. Each call clears
 * its stored result, resets its event, starts the asynchronous request with a private callback,
 * then waits up to the controller response time for that callback to store the result and set the
 * event. Create and delete keep separate events and result fields, so a create's outcome can still
 * be read through NewObjectId after CreateObject returns. CreateTrendObject builds three initial
 * property values for a trend log object and hands them to CreateObject.
 */
using System.Collections.Generic;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    internal class SynchronousBacnetObjectCreator : ISynchronousBacnetObjectCreator
    {
        private readonly IBacnetObjectCreator _bacnetObjectCreator;
        /// <summary>
        /// Signalled only by OnCreatObjectResponse; CreateObject resets it before each request.
        /// </summary>
        private readonly ManualResetEvent _createObjectEvent;
        /// <summary>
        /// Null until a create response arrives; NewObjectId reads it after the call.
        /// </summary>
        private ObjectCreateResult _createObjectResult;

        /// <summary>
        /// Delete's own event, separate from the create event so the two operations do not wake
        /// each other.
        /// </summary>
        private readonly ManualResetEvent _deleteObject;
        private ObjectDeleteResult _deleteObjectResult;
        private IControllerResponseTime _controllerResponseTime;

        public SynchronousBacnetObjectCreator(IBacnetObjectCreator bacnetObjectCreator, IControllerResponseTime controllerResponseTime)
        {
            _controllerResponseTime = controllerResponseTime;
            _bacnetObjectCreator = bacnetObjectCreator;
            _createObjectEvent = new ManualResetEvent(false);
            _deleteObject = new ManualResetEvent(false);
        }

        /// <summary>
        /// Returns true only when a result arrived within the response time and reports success; on
        /// timeout the result stays null and the method returns false.
        /// </summary>
        public bool CreateObject(BacnetDevice bacnetDevice, uint objectId, IList<BacnetProperty> initialPropValues)
        {
            // Clearing the result and resetting the event before sending keeps an answer or signal
            // from an earlier call from being taken as this call's outcome.
            _createObjectResult = null;
            _createObjectEvent.Reset();
            _bacnetObjectCreator.CreatObject(bacnetDevice, objectId, initialPropValues, OnCreatObjectResponse);
            // The return value of WaitOne is not used; the outcome is decided by whether the
            // callback stored a result.
            _createObjectEvent.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            if (_createObjectResult == null)
                return false;
            if (_createObjectResult.IsSuccessFull)
                return true;
            return false;
        }

        /// <summary>
        /// Yields 0 when no create result is stored or the create failed, otherwise the object id
        /// the response reports.
        /// </summary>
        public uint NewObjectId
        {
            get
            {
                if (_createObjectResult == null || !_createObjectResult.IsSuccessFull)
                    return 0;
                return _createObjectResult.ObjectIdOfCreatedObject;
            }
        }
        /// <summary>
        /// Stores the result before setting the event, so the thread woken in CreateObject finds it
        /// already assigned.
        /// </summary>
        private void OnCreatObjectResponse(ObjectCreateResult createResult)
        {
            _createObjectResult = createResult;
            _createObjectEvent.Set();
        }

        public bool CreateTrendObject(string objectName, string description, BacnetDevice device, uint pointObjectId,
            uint propertyId)
        {
            // The object id sent is a fixed constant; pointObjectId and propertyId only go into
            // the logged-property reference built below.
            return CreateObject(device, 88080383u,
                GetInitialPropValues(objectName, description, pointObjectId, propertyId, device.InstanceId));
        }

        private IList<BacnetProperty> GetInitialPropValues(string objectName, string description, uint pointObjectId,
            uint propertyId, uint deviceInstance)
        {
            // The device's own object id, built from its instance number, becomes the last element
            // of the reference value.
            var objectIdString =
                BitOperationsHelper.GetObjectId(BacnetObjectType.Deviceobject, deviceInstance);
            // Builds name, description and log reference in that order; with pointObjectId 5,
            // propertyId 85 and a device id value D, the reference string is "[5,85,-1,D]".
            return new List<BacnetProperty>
            {
                new BacnetProperty
                {
                    PropertyId = (uint) BacnetPropertyType.ObjectName,
                    ParentBacnetObjectType = BacnetObjectType.Trendlogobject,
                    Value = objectName
                },
                new BacnetProperty
                {
                    PropertyId = (uint) BacnetPropertyType.Description,
                    ParentBacnetObjectType = BacnetObjectType.Trendlogobject,
                    Value = description
                },
                new BacnetProperty
                {
                    PropertyId = (uint) BacnetPropertyType.LogDeviceObjectProperty,
                    ParentBacnetObjectType = BacnetObjectType.Trendlogobject,
                    Value =
                        string.Format("[{0},{1},{2},{3}]",
                            pointObjectId, propertyId, -1, objectIdString)
                }
            };
        }

        /// <summary>
        /// Works like CreateObject but passes only device.InstanceId to the creator; false on
        /// timeout or an unsuccessful result.
        /// </summary>
        public bool Delete(BacnetDevice device, uint objectId)
        {
            _deleteObjectResult = null;
            _deleteObject.Reset();
            _bacnetObjectCreator.Delete(device.InstanceId, objectId, OnDeleteObject);
            _deleteObject.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            if (_deleteObjectResult == null)
                return false;
            if (_deleteObjectResult.IsSuccessFull)
                return true;
            return false;
        }

        /// <summary>
        /// Stores the delete result before signalling, so Delete reads it after waking.
        /// </summary>
        private void OnDeleteObject(ObjectDeleteResult obj)
        {
            _deleteObjectResult = obj;
            _deleteObject.Set();
        }
    }
}
