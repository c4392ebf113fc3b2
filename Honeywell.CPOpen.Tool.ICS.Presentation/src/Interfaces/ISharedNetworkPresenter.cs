namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Honeywell.CpOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

    /// <summary>
    /// SharedNetworkPresenter Interface
    /// </summary>
    public interface ISharedNetworkPresenter
    {
        /// <summary>
        /// Adds a subscriber to the shared network data and returns the key that all other
        /// per-subscriber calls take.
        /// </summary>
        Guid Register();
        /// <summary>
        /// Tells whether the key is still registered, so a caller can check it before using it
        /// again after Unregister.
        /// </summary>
        bool IsSubscriberExist(Guid id);
        /// <summary>
        /// Removes the subscriber; the key should not be passed to SetFilter, GetData or the
        /// handler calls afterwards.
        /// </summary>
        void Unregister(Guid id);
        /// <summary>
        /// Attaches one UI refresh handler and one I-Am handler to the subscriber; the I-Am handler
        /// receives an integer value with each response.
        /// </summary>
        void SetEventHanders(Guid guid, EventHandler uiUpdateHandler, EventHandler<EventArgs<int>> iamReceivedHandler);
        /// <summary>
        /// Detaches the handlers set for this subscriber; call it before the view goes away so the
        /// shared presenter no longer raises events into it.
        /// </summary>
        void ResetEventHandler(Guid guid);

        /// <summary>
        /// Sets the filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="id">The identifier.</param>
        void SetFilter(NetworkFilter filter, Guid id);

        /// <summary>
        /// Gets the subnets.
        /// </summary>
        /// <value>
        /// The subnets.
        /// </value>
        List<SubnetCoreModel> Subnets { get; }

        /// <summary>
        /// Gets the plant controllers.
        /// </summary>
        /// <param name="subnetId">The subnet identifier.</param>
        /// <returns>List of publicly exposed network plant controllers</returns>
        List<ControllerViewModel> GetPlantControllers(int subnetId = -1);

        /// <summary>
        /// Returns the channel data with its unitary controllers for this subscriber, using the
        /// filter set for that key through SetFilter.
        /// </summary>
        List<ChannelDataWithListOfUnitaryControllersViewModel> GetData(Guid id);

        /// <summary>
        /// Reloads the data of a plant controller.
        /// </summary>
        /// <param name="controllerId">The controller identifier.</param>
        void ReloadControllerData(int controllerId);

        /// <summary>
        /// Discovers this instance.
        /// </summary>
        void Discover();

        /// <summary>
        /// Discovers with id.
        /// </summary>
        /// <param name="instanceNumber">The instance number.</param>
        void DiscoverId(uint instanceNumber);

        /// <summary>
        /// Discovers the range.
        /// </summary>
        /// <param name="minInstanceNumber">The minimum instance number.</param>
        /// <param name="maxInstanceNumber">The maximum instance number.</param>
        void DiscoverRange(uint minInstanceNumber, uint maxInstanceNumber);

        /// <summary>
        /// Networks the refresh.
        /// </summary>
        void NetworkRefresh();

        /// <summary>
        /// Reconnects the specified ipaddress.
        /// </summary>
        /// <param name="ipaddress">The ipaddress.</param>
        /// <param name="subnetMask">The subnet mask.</param>
        /// <param name="bacnetPortNumber">The bacnet port number.</param>
        void Reconnect(uint ipaddress, uint subnetMask, ushort bacnetPortNumber);

        /// <summary>
        /// Clear network data
        /// </summary>
        void ClearData();

        /// <summary>
        /// unmapping a controller
        /// </summary>
        /// <param name="controllerID">The controller identifier.</param>
        /// <param name="resetUID">if set to <c>true</c> [reset uid].</param>
        /// <returns>True/False</returns>
        bool UnmapController(int controllerID, bool resetUID = true);

        /// <summary>
        /// Resets the range online status.
        /// </summary>
        /// <param name="minInstanceId">The minimum instance identifier.</param>
        /// <param name="maxInstanceId">The maximum instance identifier.</param>
        void ResetRangeOnlineStatus(uint minInstanceId, uint maxInstanceId);

        /// <summary>
        /// mapping/updating controller with bar code scanned unique identifier
        /// </summary>
        /// <param name="selectedControllerId">The selected controller identifier.</param>
        /// <param name="uniqueId">The unique identifier.</param>
        /// <param name="mappedDeviceInstance">The mapped device instance.</param>
        void MapOrUpdateControllerWithBarCodeScannedUniqueID(int selectedControllerId, string uniqueId, int mappedDeviceInstance = 0);
        
        /// <summary>
        /// Determines whether [is controller duplicate] [the specified controller unique identifier].
        /// </summary>
        /// <param name="controllerUniqueID">The controller unique identifier.</param>
        /// <param name="mappedDeviceInstance">The mapped device instance.</param>
        /// <param name="controllerId">The controller identifier.</param>
        /// <returns><c>true</c> if [is controller duplicate] [the specified controller unique identifier]; otherwise, <c>false</c>.</returns>
        bool IsControllerDuplicate(string controllerUniqueID, int mappedDeviceInstance, out int controllerId);

        /// <summary>
        /// Loads the shared network data that Subnets, GetPlantControllers and GetData read from.
        /// </summary>
        void LoadData();
    }

}
