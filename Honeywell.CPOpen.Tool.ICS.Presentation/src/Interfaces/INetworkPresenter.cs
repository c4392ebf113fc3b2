namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CpOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Network Presenter Interface
    /// </summary>
    public interface INetworkPresenter
    {
        /// <summary>
        /// Gets all subnets in project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>List of Subnets</returns>
        IList<SubnetCoreModel> GetAllSubnetsInProject(int projectId);

        /// <summary>
        /// Gets all plant controllers of project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>List of Plant Controllers</returns>
        IList<ControllerViewModel> GetAllPlantControllersOfProject(int projectId);

        /// <summary>
        /// Gets all plant controllers of subnet.
        /// </summary>
        /// <param name="subnetId">The subnet identifier.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>List of Plant Controller Controls</returns>
        IList<ControllerViewModel> GetAllPlantControllersOfSubnet(int subnetId, int projectId);

        /// <summary>
        /// Gets the plant controllers with channel data.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="subnetId">The subnet identifier.</param>
        /// <param name="plantControllerId">The plant controller identifier.</param>
        /// <returns>PlantController with Channel Data List</returns>
        IList<PlantControllerWithChannelDataViewModel> GetPlantControllersWithChannelData(int projectId, int subnetId, int plantControllerId);

        /// <summary>
        /// Occurs when [iam response received].
        /// </summary>
        event EventHandler<EventArgs<int>> IamResponseReceived;

        /// <summary>
        /// Occurs to refresh UI when [update UI].
        /// </summary>
        event EventHandler RaiseEventToUpdateUi;
        /// <summary>
        /// Updates the selected controller.
        /// </summary>
        /// <param name="selectedControllerId">The selected controller identifier.</param>
        void UpdateSelectedController(int selectedControllerId);

        /// <summary>
        /// Maps/UPDATES the controller with bar code scanned unique identifier.
        /// </summary>
        /// <param name="selectedControllerId">The selected controller identifier.</param>
        /// <param name="uniqueId">The unique identifier.</param>
        /// <param name="mappedDeviceInstance">The MAPPED Device instance.</param>
        void MapOrUpdateControllerWithBarCodeScannedUniqueID(int selectedControllerId, string uniqueId, int mappedDeviceInstance = 0);

        /// <summary>
        /// Dicover all the controllers
        /// </summary>
        void Discover();

        /// <summary>
        /// Dicovers the range.
        /// </summary>
        /// <param name="minInstanceId">The minimum instance identifier.</param>
        /// <param name="maxInstanceId">The maximum instance identifier.</param>
        void DiscoverRange(uint minInstanceId, uint maxInstanceId);

        /// <summary>
        /// Dicovers the identifier.
        /// </summary>
        /// <param name="controllerInstanceNumber">The controller instance number.</param>
        void DiscoverId(uint controllerInstanceNumber);

        /// <summary>
        /// Clears the discovered list.
        /// </summary>
        void ClearDiscoveredList();

        /// <summary>
        /// Determines whether [is controller is duplicate] [the specified controller unique identifier].
        /// </summary>
        /// <param name="controllerUniqueID">The controller unique identifier.</param>
        /// <param name="mappedDeviceInstance">The mapped device instance.</param>
        /// <param name="controllerId">The controller identifier.</param>
        /// <returns><c>true</c> if [is controller is duplicate] [the specified controller unique identifier]; otherwise, <c>false</c>.</returns>
        bool IsControllerIsDuplicate(string controllerUniqueID, int mappedDeviceInstance, out int controllerId);

        /// <summary>
        /// Unmaps the controller.
        /// </summary>
        /// <param name="controllerID">The controller identifier.</param>
        /// <param name="resetUID">if set to <c>true</c> [reset uid].</param>
        /// <returns>True/False</returns>
        bool UnmapController(int controllerID, bool resetUID = true);

        /// <summary>
        /// Returns the display name of the project controller with this identifier; the identifier
        /// is the same one used by the mapping, unmapping and duplicate-check calls of this
        /// interface.
        /// </summary>
        string GetControllerName(int controllerId);

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        void Reload();

        /// <summary>
        /// Resets the range online status.
        /// </summary>
        /// <param name="minInstanceId">The minimum instance identifier.</param>
        /// <param name="maxInstanceId">The maximum instance identifier.</param>
        void ResetRangeOnlineStatus(uint minInstanceId, uint maxInstanceId);

        /// <summary>
        /// Networks the refresh.
        /// </summary>
        /// <returns>OperationResult object</returns>
        OperationResult NetworkRefresh();

        /// <summary>
        /// Reconnects the specified IPADDRESS.
        /// </summary>
        /// <param name="ipaddress">The IPADDRESS.</param>
        /// <param name="subnetMask">The subnet mask.</param>
        /// <param name="bacnetPortNumber">The BACNeT port number.</param>
        /// <returns>OperationResult object</returns>
        OperationResult Reconnect(uint ipaddress, uint subnetMask, ushort bacnetPortNumber);
    }
}
