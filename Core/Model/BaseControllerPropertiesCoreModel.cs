/*
 * Holds a controller's identifying numbers and the device properties read from it, as a base for
 * the controller-properties models.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The device properties the controller-properties screen reads from a controller.
    /// </summary>
    public abstract class BaseControllerPropertiesCoreModel
    {
        /// <summary>
        /// InstanceId and ControllerId have no PropertyDetails attribute, so unlike the five
        /// properties below they are not tagged with a source or a BACnet id.
        /// </summary>
        public int InstanceId { get; set; }

        public int ControllerId { get; set; }

        /// <summary>
        /// All five device properties are read-only strings taken from the controller.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 77)]
        public string ControllerName { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 44)]
        public string FirmwareVersion { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 112)]
        public string SystemStatus { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 70)]
        public string ModelName { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 12)]
        public string ApplicationSoftwareVersion { get; set; }
    }
}
