using System;
using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The network screen's work: discovery on the BACnet network and the project's controller tree.
    /// </summary>
    public interface IControllerSummaryCoordinator
    {
        /// <summary>
        /// Raised with the device instance of each I-Am.
        /// </summary>
        event EventHandler<EventArgs<int>> IamResponseReceived;

        /// <summary>
        /// Raised for each online controller found by <see cref="DiscoverOnlineControllers"/>.
        /// </summary>
        event EventHandler<EventArgs<ControllerCoreModel>> DevicePropertyReceived;

        /// <summary>
        /// Discovers every device and returns the instances that answered.
        /// </summary>
        List<int> Discover();

        /// <summary>
        /// Discovers the devices of an instance range; the answers come as <see cref="IamResponseReceived"/>.
        /// </summary>
        void DiscoverRange(uint minInstance, uint maxInstance);

        /// <summary>
        /// Forgets the devices discovered so far.
        /// </summary>
        void ClearDiscoveredControllersCache();

        /// <summary>
        /// Restarts communication on another network interface.
        /// </summary>
        OperationResult Reconnect(uint ipAddress, uint subnetMask, ushort port);

        /// <summary>
        /// Tells the communication layer whether the controller type reads with ReadPropertyMultiple.
        /// </summary>
        void SetRpmFlag(int controllerTypeId, int instanceNumber);

        /// <summary>
        /// The plant controllers of the subnets (all of them for { -1 }), their channels and unitary controllers.
        /// </summary>
        NetworkCoreModel GetNetworkViewData(int projectId, List<int?> subnetIds, List<int> plantControllerIds);

        /// <summary>
        /// Reconnects, discovers and reports the online controllers of one type that are not in the project.
        /// </summary>
        OperationResult DiscoverOnlineControllers(uint ipAddress, uint subnetMask, ushort port, DbControllerType controllerType);
    }
}
