namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using Honeywell.CpOpen.Tool.ICS.Core.Model;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class UnmappedControllerPresenter.
    /// </summary>
    /// <seealso cref="Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces.IUnmappedControllerPresenter" />
    public class UnmappedControllerPresenter : IUnmappedControllerPresenter
    {
        /// <summary>
        /// The controller summary coordinator
        /// </summary>
        private readonly IControllerSummaryCoordinator _controllerSummaryCoordinator;

        /// <summary>
        /// The discovered controller map
        /// </summary>
        private readonly ConcurrentDictionary<int, ControllerViewModel> _discoveredControllerMap;

        /// <summary>
        /// Occurs when [device property received].
        /// </summary>
        public event EventHandler<EventArgs<List<ControllerViewModel>>> DevicePropertyReceived;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnmappedControllerPresenter"/> class.
        /// </summary>
        /// <param name="controllerSummaryCoordinator">The controller summary coordinator.</param>
        public UnmappedControllerPresenter(IControllerSummaryCoordinator controllerSummaryCoordinator)
        {
            _controllerSummaryCoordinator = controllerSummaryCoordinator;
            // The coordinator keeps this presenter alive through the subscription, which is never
            // removed.
            _controllerSummaryCoordinator.DevicePropertyReceived += OnDevicePropertyReceived;
            // The map is keyed by controller instance number, so each instance number appears at
            // most once in the list sent to listeners.
            _discoveredControllerMap = new ConcurrentDictionary<int, ControllerViewModel>();
        }

        /// <summary>
        /// Gets the online controllers.
        /// </summary>
        /// <param name="ipaddress">The ipaddress.</param>
        /// <param name="subnetmask">The subnetmask.</param>
        /// <param name="bacnetPortNumber">The bacnet port number.</param>
        /// <param name="model">The model.</param>
        /// <returns>OperationResult.</returns>
        public OperationResult GetOnlineControllers(uint ipaddress, uint subnetmask, ushort bacnetPortNumber, DbControllerType model)
        {
            // Results from a previous discovery are dropped before a new one starts, so the list
            // reported afterwards holds only controllers found in this run.
            _discoveredControllerMap.Clear();
            return _controllerSummaryCoordinator.DiscoverOnlineControllers(ipaddress, subnetmask, bacnetPortNumber, model);
        }

        /// <summary>
        /// Called when [device property received].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data holding the discovered controller.</param>
        private void OnDevicePropertyReceived(object sender, EventArgs<ControllerCoreModel> e)
        {
            Logger.Info("Discover", () => "Online controllers discovery completed");

            // While no one listens, nothing is added to the map, and controllers received then are
            // missing from later lists.
            if (DevicePropertyReceived != null)
            {
                ControllerViewModel value = new ControllerViewModel(e.Value);
                // If the instance number is already present, the update delegate returns the
                // existing entry, so the first model received is kept and the newer one is
                // discarded.
                _discoveredControllerMap.AddOrUpdate(
                    value.InstanceNumber,
                    value,
                    (k, v) => v);

                // Each arrival raises the event with a snapshot of every controller found so far,
                // not just the new one. For example, after three distinct instance numbers the
                // list holds three items.
                DevicePropertyReceived(this, new EventArgs<List<ControllerViewModel>>(this._discoveredControllerMap.Values.ToList()));
            }
        }
    }
}
