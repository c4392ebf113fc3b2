using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core
{
    /// <summary>
    /// Starts and stops BACnet communication: the response listener first, so that the stack's
    /// callback is registered before any answer can arrive, then the stack.
    /// </summary>
    public class BacnetCommunicationInitializer : IBacnetCommunicationInitializer
    {
        private readonly IBacnetResponseListener _bacnetResponseListener;

        private readonly INonVolatilePropertiesCache _nonVolatilePropertiesCache;

        private readonly IBacnetStackWrapper _bacnetStackWrapper;

        private readonly IResponseHandler _responseHandler;

        private uint _ipAddress;

        private uint _subnetMask;

        private ushort _bacnetPortNumber;

        /// <summary>
        /// Takes the listener, the device cache, the stack and the handler of pending requests.
        /// </summary>
        public BacnetCommunicationInitializer(IBacnetResponseListener bacnetResponseListener, INonVolatilePropertiesCache nonVolatilePropertiesCache,
            IBacnetStackWrapper bacnetStackWrapper, IResponseHandler responseHandler)
        {
            _bacnetResponseListener = bacnetResponseListener;
            _nonVolatilePropertiesCache = nonVolatilePropertiesCache;
            _bacnetStackWrapper = bacnetStackWrapper;
            _responseHandler = responseHandler;
        }

        /// <summary>
        /// True while the stack is initialised; reads are skipped and writes refused while false.
        /// </summary>
        public bool ConnectionInitialized { get; set; }

        /// <summary>
        /// Starts communication over the given connection type.
        /// </summary>
        public bool InitializeCommunication(ConnectionType connectionType)
        {
            _bacnetResponseListener.Start();
            ConnectionInitialized = _bacnetStackWrapper.Initialize(connectionType);
            return ConnectionInitialized;
        }

        /// <summary>
        /// Starts BACnet/IP communication on the given local address, mask and UDP port.
        /// </summary>
        public bool InitializeCommunication(uint ipAddress, uint subnetMask, ushort bacnetPortNumber)
        {
            _ipAddress = ipAddress;
            _subnetMask = subnetMask;
            _bacnetPortNumber = bacnetPortNumber;
            _bacnetResponseListener.Start();
            ConnectionInitialized = _bacnetStackWrapper.Initialize(ipAddress, subnetMask, bacnetPortNumber);
            return ConnectionInitialized;
        }

        /// <summary>
        /// Hands one stack property to the stack, as a 4-byte little-endian value.
        /// </summary>
        public int ModifyStackProperties(uint propertyId, int value)
        {
            return _bacnetStackWrapper.ModifyBacnetStackProperties(propertyId, System.BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Stops listening and shuts the stack down.
        /// </summary>
        public void CloseCommunication()
        {
            ConnectionInitialized = false;
            _bacnetResponseListener.Stop();
            _bacnetStackWrapper.Deinitize();
        }

        /// <summary>
        /// Forgets every discovered device.
        /// </summary>
        public void ClearDevicesCache()
        {
            _nonVolatilePropertiesCache.ClearDeviceCache();
        }

        /// <summary>
        /// Hands the MS/TP port to the stack; the IP settings go in through InitializeCommunication.
        /// </summary>
        public void InitializeStackProperties(BacnetStackProperties bacnetStackProperties)
        {
            _bacnetStackWrapper.InitializeBacnetStackProperties(new byte[0], bacnetStackProperties.ComPortString);
        }

        /// <summary>
        /// Pauses the stack.
        /// </summary>
        public void PauseCommunication()
        {
            _bacnetStackWrapper.PauseCommunication();
        }

        /// <summary>
        /// Resumes the stack; false when it did not resume.
        /// </summary>
        public bool ResumeCommunication()
        {
            return _bacnetStackWrapper.ResumeCommunication();
        }

        /// <summary>
        /// Drops the pending requests and restarts communication with the last address, mask and port.
        /// </summary>
        public void ResetCommunication()
        {
            _responseHandler.Clear();
            CloseCommunication();
            InitializeCommunication(_ipAddress, _subnetMask, _bacnetPortNumber);
        }
    }
}
