/*
 * Turns an asynchronous BACnet request sender into blocking calls. Each method sends a request
 * with a private callback, then waits on a ManualResetEvent for up to the controller response
 * time. The callbacks accept only replies whose request ID is in the list returned by the send.
 * They store the result in fields and set the event. All reads share those fields and a static
 * lock, so only one read runs at a time across every instance. Device lookups go to the
 * non-volatile properties cache, and writes and time sync pass straight to the injected senders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    public class SynchronousBasicDeviceDetailsRetriever : ISynchronousBasicDeviceDetailsRetriever
    {
        /// <summary>
        /// Set by ResponseRecieved or ResponseRecievedForRpm once a read's reply is complete; the
        /// read methods wait on it.
        /// </summary>
        private readonly ManualResetEvent _readComplete = new ManualResetEvent(false);
        /// <summary>
        /// Set by DiscoveryCallBack when a discovery reply arrives.
        /// </summary>
        private readonly ManualResetEvent _discoveryComplete = new ManualResetEvent(false);
        private readonly IAsynchronousBacnetRequestSender _requestSender;
        private readonly INonVolatilePropertiesCache _nonVolatilePropertiesCache;
        /// <summary>
        /// Static, so the read methods on different instances also exclude each other while they
        /// use the shared fields below.
        /// </summary>
        private static object _synchronousReadLock = new object();
        private IControllerResponseTime _controllerResponseTime;
        /// <summary>
        /// Gathers properties from every matching reply to a GetProperties call.
        /// </summary>
        private readonly List<BacnetProperty> _rpmList = new List<BacnetProperty>();
        /// <summary>
        /// Instance reported by the last discovery reply; -1 while waiting.
        /// </summary>
        private int _instanceDiscovered;
        /// <summary>
        /// IDs returned by the last send; the callbacks ignore replies whose ID is not listed here.
        /// </summary>
        private List<int> _requestIdForReadRequest = new List<int>();

        /// <summary>
        /// Number of properties GetProperties asked for; reaching it in _rpmList completes the
        /// read.
        /// </summary>
        private int _rpmPropsCount;
        /// <summary>
        /// Reply to a single-property read; null means none has arrived yet.
        /// </summary>
        private BacnetReadWriteRequestCallBackData _responseRecievedprops;
        private ISynchronousWriteRequestSender _synchronousWriteRequestSender;

        public SynchronousBasicDeviceDetailsRetriever(IAsynchronousBacnetRequestSender asynchronousBacnetRequestSender,
            INonVolatilePropertiesCache nonVolatilePropertiesCache, ISynchronousWriteRequestSender synchronousWriteRequestSender, IControllerResponseTime controllerResponseTime)
        {
            _controllerResponseTime = controllerResponseTime;
            _synchronousWriteRequestSender = synchronousWriteRequestSender;
            _nonVolatilePropertiesCache = nonVolatilePropertiesCache;
            _requestSender = asynchronousBacnetRequestSender;
        }

        private void DiscoveryCallBack(DeviceDiscoveryResponse deviceDiscoveryResponse)
        {
            _instanceDiscovered = (int)deviceDiscoveryResponse.InstanceId;
            _discoveryComplete.Set();
        }

        /// <summary>
        /// Sends one discovery request limited to exactly instanceId, then waits up to three
        /// response-time periods. It returns true as soon as the reported instance equals
        /// instanceId and false after the third wait.
        /// </summary>
        public bool DiscoverDevice(uint instanceId)
        {
            var request = new DiscoveryRequest()
            {
                FromInstance = instanceId,
                ToInstance = instanceId,
                DiscoverAllDevices = false
            };

            _requestSender.DiscoverDevicesAsync(request, DiscoveryCallBack);
            for (int i = 0; i < 3; i++)
            {
                // The -1 marker can never match, because the int/uint comparison below widens both
                // sides to long.
                _instanceDiscovered = -1;
                _discoveryComplete.Reset();
                _discoveryComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
                if (_instanceDiscovered == instanceId)
                {
                    return true;
                }
            }
            return false;
        }

        public BacnetProperty GetDeviceModelName(BacnetDevice device)
        {
            return GetDeviceProperty(device, BacnetPropertyType.ModelName, "Model Name");
        }

        public BacnetProperty GetDeviceName(BacnetDevice device)
        {
            return GetDeviceProperty(device, BacnetPropertyType.ObjectName, "Object Name");
        }

        public BacnetProperty GetMaxApduLengthAccepted(BacnetDevice device)
        {
            return GetDeviceProperty(device, BacnetPropertyType.MaxApduLengthAccepted, "Max Apdu");
        }

        /// <summary>
        /// Returns null when the sender gives no request IDs or no property arrives before the wait
        /// ends. Otherwise it returns everything gathered, which can be fewer than requested if the
        /// wait timed out after some replies.
        /// </summary>
        public BacnetProperty[] GetProperties(IList<BacnetProperty> listofPropsToread, BacnetDevice device)
        {
            lock (_synchronousReadLock)
            {
                // Clearing first keeps results and IDs from an earlier call out of this one.
                _rpmList.Clear();
                _requestIdForReadRequest.Clear();
                _rpmPropsCount = listofPropsToread.Count;
                var bacnetReadRequest = GetBacnetReadRequest(device, listofPropsToread, ResponseRecievedForRpm);
                _rpmPropsCount = listofPropsToread.Count;
                for (int i = 0; i < 1; i++)
                {
                    _responseRecievedprops = null;
                    var requestIds = _requestSender.SendReadPropertyRequest(bacnetReadRequest);
                    if (requestIds.Count() == 0)
                    {
                        return null;
                    }
                    // ResponseRecievedForRpm matches incoming replies against these IDs.
                    _requestIdForReadRequest = requestIds;
                    _readComplete.Reset();
                    _readComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
                    // The loop body runs once; any gathered property counts as a result.
                    if (_rpmList.Count > 0)
                    {
                        break;
                    }
                }
                if (_rpmList.Count == 0)
                {
                    return null;
                }
                return _rpmList.ToArray();
            }
        }

        /// <summary>
        /// A read may be answered in several replies. Each reply with a listed ID is appended until
        /// the total equals _rpmPropsCount. For example, with 5 requested and replies of 3 and 2,
        /// the count goes 3 then 5, and only then is the event set.
        /// </summary>
        private void ResponseRecievedForRpm(BacnetReadWriteRequestCallBackData callBackData)
        {
            if (_requestIdForReadRequest.Contains(callBackData.RequestId))
            {
                _rpmList.AddRange(callBackData.BacnetProperties);
                if (_rpmList.Count == _rpmPropsCount)
                {
                    _readComplete.Set();
                }
            }

        }

        /// <summary>
        /// Builds a read-only template for one Device-object property, fills in the device's
        /// instance and object ID, and reads it. A null device gives null without sending anything.
        /// </summary>
        public BacnetProperty GetDeviceProperty(BacnetDevice device, BacnetPropertyType bacnetPropertyType, string propertyName)
        {
            if (device == null)
            {
                return null;
            }
            var bacnetPropertyToRead = GetBacnetProperty((uint)bacnetPropertyType, propertyName);
            bacnetPropertyToRead.ParentObjectInstanceId = device.InstanceId;
            // BitOperationsHelper builds the object ID from the object type and the device
            // instance.
            bacnetPropertyToRead.ObjectId = BitOperationsHelper.GetObjectId(bacnetPropertyToRead.ParentBacnetObjectType,
                device.InstanceId);

            return GetBacnetProperty(device, bacnetPropertyToRead);
        }

        /// <summary>
        /// Reads one property and returns the first property of the matching reply. It returns null
        /// on no request IDs, on timeout, or on an empty reply.
        /// </summary>
        public BacnetProperty GetBacnetProperty(BacnetDevice device, BacnetProperty bacnetPropertyToRead)
        {
            lock (_synchronousReadLock)
            {
                _requestIdForReadRequest.Clear();
                // The event is reset before sending, so a set state left by an earlier read cannot
                // end this wait at once.
                _readComplete.Reset();
                var bacnetReadRequest = GetBacnetReadRequest(device, new List<BacnetProperty>() { bacnetPropertyToRead },
                    ResponseRecieved);
                for (int i = 0; i < 1; i++)
                {
                    _responseRecievedprops = null;
                    var requestIds = _requestSender.SendReadPropertyRequest(bacnetReadRequest);
                    if (requestIds.Count() == 0)
                    {
                        return null;
                    }
                    _requestIdForReadRequest = requestIds;
                    _readComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
                    if (_responseRecievedprops != null)
                    {
                        break;
                    }
                }

                if (_responseRecievedprops == null)
                {
                    return null;
                }

                var properties = _responseRecievedprops.BacnetProperties.ToList();
                return properties.Count > 0 ? properties[0] : null;
            }
        }

        /// <summary>
        /// Stores the reply and wakes GetBacnetProperty.
        /// </summary>
        private void ResponseRecieved(BacnetReadWriteRequestCallBackData callBackData)
        {
            // Only a reply to the current request becomes the result.
            if (_requestIdForReadRequest.Contains(callBackData.RequestId))
            {
                _responseRecievedprops = callBackData;
                _readComplete.Set();
            }
        }

        /// <summary>
        /// Both read paths share this request; only the callback differs (ResponseRecieved or
        /// ResponseRecievedForRpm).
        /// </summary>
        private BacnetReadWriteRequest GetBacnetReadRequest(BacnetDevice device, IEnumerable<BacnetProperty> propsToRead, Action<BacnetReadWriteRequestCallBackData> onReadComplete)
        {
            return new BacnetReadWriteRequest()
            {
                DeviceToSendRequest = device,
                GetAllPropertiesFromController = true,
                RequestedPropertiesToRead = propsToRead,
                Callback = onReadComplete
            };
        }

        /// <summary>
        /// Template with the Device object type; the caller still has to set the parent instance
        /// and ObjectId.
        /// </summary>
        private BacnetProperty GetBacnetProperty(uint propertyId, string name)
        {
            return new BacnetProperty()
            {
                IsReadOnly = true,
                Name = name,
                PropertyId = propertyId,
                ArrayIndex = -1,
                ParentBacnetObjectType = BacnetObjectType.Device
            };
        }

        /// <summary>
        /// Reads the device's Object List, whose value is parsed as colon-separated numbers with
        /// trailing semicolons. For example, "10:20;" becomes [10, 20]. The IDs are then added to
        /// the cache under the device and model name.
        /// </summary>
        public void InitializeDevice(BacnetDevice device, string modelName)
        {
            var objectList = GetDeviceProperty(device, BacnetPropertyType.ObjectList, "Object List").Value;

            var objectListIds =
                objectList.TrimEnd(";".ToCharArray()).Split(":".ToCharArray()).ToList().Select(x => Convert.ToUInt32(x)).ToList();

            _nonVolatilePropertiesCache.AddObjectsToDevice(objectListIds, device, modelName);
        }

        /// <summary>
        /// These instance-based getters resolve the device from the cache; if the cache returns
        /// null, GetDeviceProperty returns null.
        /// </summary>
        public BacnetProperty GetDeviceFirmwareVersion(uint instanceId)
        {
            return GetDeviceProperty(_nonVolatilePropertiesCache.GetDevice(instanceId),
                BacnetPropertyType.FirmwareRevision, "Firmware Revision");
        }

        public BacnetProperty GetDeviceApplicationVersion(uint instanceId)
        {
            return GetDeviceProperty(_nonVolatilePropertiesCache.GetDevice(instanceId),
                BacnetPropertyType.ApplicationSoftwareVersion, "ApplicationSoftwareVersion");
        }

        public BacnetProperty GetDeviceStatus(uint instanceId)
        {
            return GetDeviceProperty(_nonVolatilePropertiesCache.GetDevice(instanceId),
                BacnetPropertyType.SystemStatus, "SystemStatus");
        }

        public BacnetDevice GetDevice(uint instanceId)
        {
            return _nonVolatilePropertiesCache.GetDevice(instanceId);
        }

        /// <summary>
        /// Writes bypass _synchronousReadLock and go straight to the write sender.
        /// </summary>
        public bool SetDeviceProperty(BacnetProperty bacnetProperty, BacnetDevice device)
        {
            return _synchronousWriteRequestSender.SendWriteRequest(bacnetProperty, device);
        }

        /// <summary>
        /// This method sends TimeSync packet to the device.
        /// </summary>
        /// <param name="deviceInstance">device instance passed to send timesync packet to respective device.</param>
        /// <param name="isutctime">true if datetime change from utc in UTC</param>
        public void SendTimeSync(uint deviceInstance, bool isutctime)
        {
            _requestSender.SendTimeSync(deviceInstance, isutctime);
        }
    }
}
