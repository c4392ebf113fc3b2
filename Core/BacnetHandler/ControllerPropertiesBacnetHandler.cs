using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler
{
    /// <summary>
    /// Reads a controller's properties live, for the controller properties screen.
    /// </summary>
    public class ControllerPropertiesBacnetHandler : BacnetHandlerBase, IControllerPropertiesBacnetHandler
    {
        /// <summary>
        /// Takes the sender the reads go through.
        /// </summary>
        public ControllerPropertiesBacnetHandler(IAsynchronousBacnetRequestSender requestSender)
            : base(requestSender)
        {
        }
    }
}
