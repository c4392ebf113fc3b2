namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Unmapped Controller Presenter Interface
    /// </summary>
    public interface IUnmappedControllerPresenter
    {
        /// <summary>
        /// Gets the online controllers.
        /// </summary>
        /// <param name="ipaddress">The ipaddress.</param>
        /// <param name="subnetmask">The subnetmask.</param>
        /// <param name="bacnetPortNumber">The bacnet port number.</param>
        /// <param name="controllerType">Type of the controller.</param>
        /// <returns>OperationResult object</returns>
        OperationResult GetOnlineControllers(uint ipaddress, uint subnetmask, ushort bacnetPortNumber, DbControllerType controllerType);

        /// <summary>
        /// Occurs when [device property received].
        /// </summary>
        event EventHandler<EventArgs<List<ControllerViewModel>>> DevicePropertyReceived;
    }
}
