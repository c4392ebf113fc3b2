/*
 * Describes an analog input for checkout. It has fixed database facts such as device type, unit
 * and terminal address, editable database values such as the recorded value and offset, and
 * controller properties addressed by BACnet id. It imports the base class's namespace because it
 * lives in the differently cased Honeywell.CpOpen namespace, apart from
 * PointCheckoutCoreModelBase.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// An analog input's checkout properties.
    /// </summary>
    public class AiPointCheckoutCoreModel : PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string DeviceType { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string Characterstics { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string EngineeringUnit { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string TerminalAddress { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 85)]
        public string PresentValue { get; set; }

        /// <summary>
        /// RecordedValue and Offset have no BACnet id, so they are kept only in the database even
        /// though they are editable.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public float RecordedValue { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public float Offset { get; set; }

        /// <summary>
        /// The Source.Both values from Cov to LowLimit are floats, while the controller-only
        /// properties below stay strings.
        /// </summary>
        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 22)]
        public float Cov { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 25)]
        public float Deadband { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 45)]
        public float HighLimit { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 59)]
        public float LowLimit { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 52)]
        public string LimitEnable { get; set; }

        /// <summary>
        /// MaxPresentValue and MinPresentValue are read-only strings here, unlike the editable
        /// float that uses the same id 65 on an accumulator.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 65)]
        public string MaxPresentValue { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 69)]
        public string MinPresentValue { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 35)]
        public string TransitionEvents { get; set; }
    }
}
