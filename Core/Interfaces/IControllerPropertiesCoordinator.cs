using System;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Reads a controller's properties live from the device.
    /// </summary>
    public interface IControllerPropertiesCoordinator
    {
        /// <summary>
        /// Raised with the properties read.
        /// </summary>
        event EventHandler<EventArgs<ControllerEntityModel>> controllerPropertiesRecieved;

        /// <summary>
        /// Starts reading the controller's properties; the result comes as <see cref="controllerPropertiesRecieved"/>.
        /// </summary>
        void ReadControllerOnlineProperties(BaseControllerPropertiesCoreModel controllerPropertiesCoreModel);
    }
}
