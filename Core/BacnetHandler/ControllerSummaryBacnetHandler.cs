using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler
{
    /// <summary>
    /// The connection, the read mode and the device properties of the controllers on the network screen.
    /// </summary>
    public class ControllerSummaryBacnetHandler : BacnetHandlerBase, IControllerSummaryBacnetHandler
    {
        private readonly IBacnetCommunicationInitializer _communicationInitializer;

        /// <summary>
        /// Takes the sender and the communication initializer.
        /// </summary>
        public ControllerSummaryBacnetHandler(IAsynchronousBacnetRequestSender requestSender, IBacnetCommunicationInitializer communicationInitializer)
            : base(requestSender)
        {
            _communicationInitializer = communicationInitializer;
        }

        /// <summary>
        /// Closes communication and starts it again on the given address, mask and port.
        /// </summary>
        public bool Reconnect(uint ipAddress, uint subnetMask, ushort port)
        {
            RequestSender.CloseCommunication();
            return _communicationInitializer.InitializeCommunication(ipAddress, subnetMask, port);
        }

        /// <summary>
        /// Forgets the discovered devices of the communication layer.
        /// </summary>
        public void ClearDevicesCache()
        {
            _communicationInitializer.ClearDevicesCache();
        }

        /// <summary>
        /// Sets the controller's ReadPropertyMultiple mode, known or read from it.
        /// </summary>
        public void SetRpmFlag(uint deviceInstance, bool isKnownToSupportRpm)
        {
            if (isKnownToSupportRpm)
            {
                RequestSender.SetRpmFlagToTrueForKnownController(deviceInstance);
                return;
            }

            RequestSender.SetRpmFlagByReadingFromController(deviceInstance);
        }
    }
}
