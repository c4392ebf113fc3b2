#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Exceptions;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

#endregion

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core
{
    /// <summary>
    /// Synchronous and asynchronous request senders to read the properties and discovering dev devices.
    /// </summary>
    public class
        AsynchronousBacnetRequestSender : IAsynchronousBacnetRequestSender
    {
        #region Constructor

        public AsynchronousBacnetRequestSender(IBacnetStackWrapper bacnetStackWrapper,
            IBacnetRequestCallbackInvoker bacnetRequestCallbackInvoker, IBacnetResponseListener bacnetResponseListener,
            INonVolatilePropertiesCache nonVolatilePropertiesCache, IBacnetCommunicationInitializer bacnetCommunicationInitializer,
            IBacnetPropertyWriter bacnetPropertyWriter, IEnumerable<IBacnetPropertyReader> bacnetPropertyReaders)
        {
            _bacnetPropertyWriter = bacnetPropertyWriter;
            _bacnetStackWrapper = bacnetStackWrapper;
            _nonVolatilePropertiesCache = nonVolatilePropertiesCache;
            _bacnetRequestCallbackInvoker = bacnetRequestCallbackInvoker;
            _bacnetResponseListener = bacnetResponseListener;
            _bacnetCommunicationInitializer = bacnetCommunicationInitializer;
            _bacnetPorpertyReader = bacnetPropertyReaders;
        }

        #endregion

        #region Properties

        private static readonly object LockForRequestSender = new object();
        private readonly IBacnetRequestCallbackInvoker _bacnetRequestCallbackInvoker;
        private readonly IBacnetResponseListener _bacnetResponseListener;
        private readonly IBacnetCommunicationInitializer _bacnetCommunicationInitializer;
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private readonly INonVolatilePropertiesCache _nonVolatilePropertiesCache;
        private readonly IEnumerable<IBacnetPropertyReader> _bacnetPorpertyReader;

        private readonly object
            _lockForPrivateTransfer = new object();

        private readonly IBacnetPropertyWriter _bacnetPropertyWriter;

        #endregion

        #region Methods

        /// <summary>
        /// Cancels the requests.
        /// </summary>
        public void CancelRequests()
        {
            //This method is left intensionally empty for just overriding.
        }

        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <param name="instanceId">The instance identifier.</param>
        /// <returns></returns>
        public BacnetDevice GetDevice(uint instanceId)
        {
            return _nonVolatilePropertiesCache.GetDevice(instanceId);
        }

        /// <summary>
        /// Simply sends a read request with out any callback
        /// </summary>
        /// <param name="readWriteRequest"></param>
        /// <returns></returns>
        public List<int> SendReadPropertyRequest(BacnetReadWriteRequest readWriteRequest)
        {
            // Reads are skipped rather than rejected when the connection is not up: the caller
            // gets an empty token list instead of the exception that writes throw.
            if (!_bacnetCommunicationInitializer.ConnectionInitialized)
            {
                return new List<int>();
            }
            MakeSureBacnetListenerIsStarted();
            return SendReadRequest(readWriteRequest);
        }

        /// <summary>
        /// Gets the properties to read from controller.
        /// If get all properties from controller flag is set, always get all properties from controller
        /// But for controller necessary objects get the properties from cache if present
        /// </summary>
        /// <param name="readWriteRequest">The read write request.</param>
        /// <returns></returns>
        private IEnumerable<BacnetProperty> GetPropertiesToReadFromController(BacnetReadWriteRequest readWriteRequest)
        {
            IEnumerable<BacnetProperty> requestedPropertiesToGet = readWriteRequest.RequestedPropertiesToRead;
            // With this flag set the cache is bypassed and every requested property goes to the
            // controller.
            if (readWriteRequest.GetAllPropertiesFromController)
            {
                return requestedPropertiesToGet;
            }
            // A requested property is dropped if the cache already holds it for the property's own
            // object, so callers may get fewer tokens than properties they asked for. Each property
            // is looked up on its own, because the cached copies do not carry their object.
            return requestedPropertiesToGet.Where(bacnetProperty => !_nonVolatilePropertiesCache.GetFilledObjectsFromCache(
                readWriteRequest.DeviceToSendRequest.InstanceId, new[] { bacnetProperty }).Any()).ToList();

        }

        /// <summary>
        /// Makes the sure bacnet listener is started.
        /// </summary>
        private void MakeSureBacnetListenerIsStarted()
        {
            _bacnetResponseListener.Start();
        }

        /// <summary>
        /// Send Private transfer request (Only sends it. Doesn't Waits for response.)
        /// </summary>
        /// <param name="privateRequest"></param>
        public void SendPrivateTransfer(BacnetPrivateRequest privateRequest)
        {
            if (!_bacnetCommunicationInitializer.ConnectionInitialized)
            {
                return;
            }

            MakeSureBacnetListenerIsStarted();
            SendPrivateTransferRequest(privateRequest);
        }

        /// <summary>
        /// Sends the private transfer request.
        /// </summary>
        /// <param name="privateRequest">The private request.</param>
        private void SendPrivateTransferRequest(BacnetPrivateRequest privateRequest)
        {
            // Serialises private transfers so the confirmed request and its callback registration
            // happen together before another transfer starts.
            lock (_lockForPrivateTransfer)
            {
                // Unconfirmed transfers get no request id and no callback registration; nothing is
                // tracked for them.
                if (!privateRequest.IsConfirmedPrivateTransfer)
                {
                    _bacnetStackWrapper.BacstackUnconfirmedPrivateTransferRequest(
                        privateRequest.DeviceToSendRequest,
                        privateRequest.PrivateTransferData);
                    return;
                }
                int requestId = _bacnetStackWrapper.BacstackConfirmedPrivateTransferRequest(
                    privateRequest.DeviceToSendRequest,
                    privateRequest.PrivateTransferData);

                // The timestamp is the local time of day, so it resets at midnight and carries no
                // date.
                BacnetConfirmedPrivateTransferRequestBag privateTransferRequestBag = GetPrivateTransferBag(new BacnetRequestToken
                {
                    RequestId = requestId,
                    TimeStamp = DateTime.Now.TimeOfDay
                }, privateRequest);

                _bacnetRequestCallbackInvoker.CallBackWhenPrivateTransferResponseAvailable(privateTransferRequestBag);
            }
        }

        /// <summary>
        /// Gets the private transfer bag.
        /// </summary>
        /// <param name="requestToken">The request token.</param>
        /// <param name="privateRequest">The private request.</param>
        /// <returns></returns>
        private static BacnetConfirmedPrivateTransferRequestBag GetPrivateTransferBag(BacnetRequestToken requestToken, BacnetPrivateRequest privateRequest)
        {
            return new BacnetConfirmedPrivateTransferRequestBag
            {
                BacnetPrivateRequest = privateRequest,
                BacnetRequestToken = requestToken
            };
        }

        /// <summary>
        /// Discover device in background. Parses the Iam apdu and makes device objects and returns it in callback
        /// </summary>
        /// <param name="discoverDevicesRequest">The discover devices request.</param>
        /// <param name="deviceDiscoveredCallback">The device discovered callback.</param>
        public void DiscoverDevicesAsync(DiscoveryRequest discoverDevicesRequest, Action<DeviceDiscoveryResponse> deviceDiscoveredCallback)
        {
            // A null discovery callback still sends Who-Is; any I-Am replies are then handled only
            // by callbacks registered earlier.
            if (deviceDiscoveredCallback != null)
            {
                _bacnetRequestCallbackInvoker.CallbackWhenIamReceived(deviceDiscoveredCallback);
            }
            MakeSureBacnetListenerIsStarted();
            // Order of precedence: discover-all wins over a group, and a group wins over the
            // From/To range.
            if (discoverDevicesRequest.DiscoverAllDevices)
            {
                _bacnetStackWrapper.SendWhoIs();
                return;
            }
            if (discoverDevicesRequest.DiscoverGroup)
            {
                foreach (uint deviceInstance in discoverDevicesRequest.DeviceList)
                {
                    // Each device in the group gets its own Who-Is whose low and high limits are
                    // the same instance.
                    _bacnetStackWrapper.SendWhoIs(deviceInstance, deviceInstance);
                }
                return;
            }
            _bacnetStackWrapper.SendWhoIs(discoverDevicesRequest.FromInstance, discoverDevicesRequest.ToInstance);
        }

        /// <summary>
        /// Discovers the devices asynchronous.
        /// </summary>
        /// <param name="discoveryRequest">The discovery request.</param>
        /// <param name="deviceDiscoveredCallback">The device discovered callback.</param>
        /// <param name="statusChangeCallback">The device status callback.</param>
        public void DiscoverDevicesAsync(DiscoveryRequest discoveryRequest,
            Action<DeviceDiscoveryResponse> deviceDiscoveredCallback, Action<DeviceStatus> statusChangeCallback)
        {
            DiscoverDevicesAsync(discoveryRequest, deviceDiscoveredCallback);
            // The offline callback is registered after discovery has been sent and is passed on
            // even when null.
            _bacnetRequestCallbackInvoker.CallbackWhenDeviceIsOffline(statusChangeCallback);
        }

        /// <summary>
        /// Closes the communication.
        /// </summary>
        public void CloseCommunication()
        {
            // The connection is closed before the device cache and pending requests are cleared.
            _bacnetCommunicationInitializer.CloseCommunication();
            _bacnetCommunicationInitializer.ClearDevicesCache();
            _bacnetRequestCallbackInvoker.ClearRequests();
        }

        /// <summary>
        /// Initializes the communication with the specified connection type.
        /// </summary>
        /// <param name="connectionType">Type of the connection.</param>
        public void InitializeCommunication(ConnectionType connectionType)
        {
            // This is an override, no need to do anything here.
        }

        /// <summary>
        /// A single write request (no callback argument for callbackwhen done)
        /// </summary>
        /// <param name="readWriteRequest"></param>
        public void SendWritePropertyRequest(BacnetReadWriteRequest readWriteRequest)
        {
            if (!_bacnetCommunicationInitializer.ConnectionInitialized)
            {
                throw new BacnetCommunicationFrameworkException("Connection not initialized");
            }
            MakeSureBacnetListenerIsStarted();
            SendWriteRequest(readWriteRequest);
        }

        /// <summary>
        /// Sends the write request.
        /// </summary>
        /// <param name="readWriteRequest">The read write request.</param>
        private void SendWriteRequest(BacnetReadWriteRequest readWriteRequest)
        {
            // Shares one static lock with reads, so across all instances only one read or write is
            // being queued at a time.
            lock (LockForRequestSender)
            {
                // The tokens returned by the writer are discarded; the write path reports back
                // only through the request's callback.
                _bacnetPropertyWriter.GetRequestTokens(readWriteRequest.DeviceToSendRequest,
                    readWriteRequest.RequestedPropertiesToWrite, readWriteRequest);
            }
        }

        /// <summary>
        /// Sends the read request.
        /// </summary>
        /// <param name="readWriteRequest">The read write request.</param>
        private List<int> SendReadRequest(BacnetReadWriteRequest readWriteRequest)
        {
            // The static lock is held for the whole retry loop of the selected reader, so a slow
            // read blocks every other read and write in the process.
            lock (LockForRequestSender)
            {
                List<int> requestTokenIds = new List<int>();
                IEnumerable<BacnetProperty> requestPropertiesToGet = GetPropertiesToReadFromController(readWriteRequest);
                //This way the original requests readprops set doesn't get modified and further processing can be done on it
                BacnetDevice bacnetDevice = _nonVolatilePropertiesCache.GetDevice(readWriteRequest.DeviceToSendRequest.InstanceId);
                // A device missing from the cache yields an empty list rather than an error.
                if (bacnetDevice == null)
                {
                    return requestTokenIds;
                }
                // The first reader whose DoesSupport accepts the device handles the request, so
                // the order of the injected readers decides which strategy is used. If none
                // accepts it the result is null, not an empty list.
                requestTokenIds =
                    _bacnetPorpertyReader.FirstOrDefault(x => x.DoesSupport(bacnetDevice))
                        ?.GetRequestTokens(readWriteRequest.DeviceToSendRequest,
                            requestPropertiesToGet, null, readWriteRequest);

                return requestTokenIds;
            }
        }


        /// <summary>
        /// Sets the RPM flag of device by reading RPM property from controller.
        ///  </summary>
        public void SetRpmFlagByReadingFromController(uint deviceInstance)
        {
            BacnetDevice device = _nonVolatilePropertiesCache.GetDevice(deviceInstance);
            // An unknown device is ignored and its RPM flag stays unchanged.
            if (device != null)
            {
                // This reads protocol-services-supported from the device object and leaves the
                // flag to be set later in ReadPropertyMultipleCallback.
                BacnetProperty propertyToRead = GetProtocolSupportPropertyToRead(deviceInstance);

                BacnetReadWriteRequest bacnetReadRequest = GetBacnetReadRequest(propertyToRead, device);
                // This goes through SendReadPropertyRequest, so it does nothing when the
                // connection is not initialized. It is also sent with the device's current flag,
                // which picks the reader.
                SendReadPropertyRequest(bacnetReadRequest);
            }
        }

        /// <summary>
        /// Sets the RPM flag to true for known controller.
        ///  </summary>
        public void SetRpmFlagToTrueForKnownController(uint deviceInstance)
        {
            _nonVolatilePropertiesCache.SetReadPropertyMultipleFlag(deviceInstance, true);
        }

        /// <summary>
        /// Resets the communication.
        /// </summary>
        public void ResetCommunication()
        {
            // Pending requests are cleared before the initializer resets the connection.
            _bacnetRequestCallbackInvoker.ClearRequests();
            _bacnetCommunicationInitializer.ResetCommunication();
        }

        /// <summary>
        /// Gets the bacnet read request.
        /// </summary>
        /// <param name="bacnetpropertyToRead">The bacnetproperty to read.</param>
        /// <param name="bacnetDevice">The bacnet device.</param>
        /// <returns></returns>
        private BacnetReadWriteRequest GetBacnetReadRequest(BacnetProperty bacnetpropertyToRead, BacnetDevice bacnetDevice)
        {
            List<BacnetProperty> propertiesToRead = new List<BacnetProperty> {bacnetpropertyToRead};
            BacnetReadWriteRequest readRequest = new BacnetReadWriteRequest
            {
                DeviceToSendRequest = bacnetDevice,
                RequestedPropertiesToRead = propertiesToRead,
                GetAllPropertiesFromController = false,
                Callback = ReadPropertyMultipleCallback
            };
            return readRequest;
        }

        /// <summary>
        /// Gets the property To Read.
        /// </summary>
        /// <returns></returns>
        private static BacnetProperty GetProtocolSupportPropertyToRead(uint deviceInstance)
        {
            return new BacnetProperty
            {
                PropertyId = (uint) BacnetPropertyType.ProtocolServicesSupported,
                ParentBacnetObjectType = BacnetObjectType.Deviceobject,
                ParentObjectInstanceId = deviceInstance
            };
        }

        /// <summary>
        /// Reads the property multiple callback.
        /// </summary>
        /// <param name="response">The response.</param>
        private void ReadPropertyMultipleCallback(BacnetReadWriteRequestCallBackData response)
        {
            // The controller answers with a bit string in text form, where '1' at the checked
            // position means RPM is supported and any other character means it is not.
            const char flagValueExpectedToBeRpmSupported = '1';

            foreach (BacnetProperty property in response.BacnetProperties)
            {
                // An empty or null value leaves the flag untouched. A value shorter than 15
                // characters would throw on the index below.
                if (!string.IsNullOrEmpty(property.Value))
                {
                    // Only position 14 of the string is looked at.
                    if (property.Value[14].Equals(flagValueExpectedToBeRpmSupported))
                    {
                        _nonVolatilePropertiesCache.SetReadPropertyMultipleFlag(response.BacnetDevice.InstanceId, isRpmSupported: true);
                        // Each non-empty property overwrites the flag, so when there are several
                        // the last one wins.
                        continue;
                    }
                    _nonVolatilePropertiesCache.SetReadPropertyMultipleFlag(response.BacnetDevice.InstanceId, isRpmSupported: false);
                }
            }
        }

        /// <summary>
        /// Pauses the communication.
        /// </summary>
        public void PauseCommunication()
        {
            _bacnetCommunicationInitializer.PauseCommunication();
        }

        /// <summary>
        /// Resumes the communication.
        /// </summary>
        public bool ResumeCommunication()
        {
            return _bacnetCommunicationInitializer.ResumeCommunication();
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="fileData">The file data.</param>
        public void DownloadFile(DownloadFileData fileData)
        {
            //This method is overridden so no implementation is required
        }

        /// <summary>
        /// Sends the time sync.
        /// </summary>
        /// <param name="deviceInstance">The device instance.</param>
        /// <param name="isUtcTime">if set to <c>true</c> [is UTC time].</param>
        public void SendTimeSync(uint deviceInstance, bool isUtcTime)
        {
            _bacnetStackWrapper.SendTimeSync(deviceInstance, isUtcTime);
        }

        #endregion
    }

}
