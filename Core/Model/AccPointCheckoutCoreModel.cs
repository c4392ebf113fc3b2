/*
 * Describes an accumulator point for functional checkout as a set of properties. PropertyDetails
 * tags each property with where its value comes from and whether it may be edited, and gives a
 * BACnet property id for values that live on the controller. Values read from the controller are
 * held as strings. Scale, PreScale and the limits marked Source.Both are held as numbers.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// An accumulator's checkout properties.
    /// </summary>
    public class AccPointCheckoutCoreModel : PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string TerminalAddress { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string EngineeringUnit { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 85)]
        public string PresentValue { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 186)]
        public string PulseRate { get; set; }

        /// <summary>
        /// Scale and PreScale carry no BACnet id, so they exist only as database values, even
        /// though they are marked editable.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public float Scale { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public float PreScale { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 190)]
        public string ValueBeforeChange { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 191)]
        public string ValueSet { get; set; }

        /// <summary>
        /// MaxPresentValue uses the same id 65 as BacnetPropertyId.PropMaxPresValue. Unlike on the
        /// analog types, it is an editable float held in both the database and the controller.
        /// </summary>
        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 65)]
        public float MaxPresentValue { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 182)]
        public int LimitMonitoringInterval { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 52)]
        public string LimitEnable { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 45)]
        public float HighLimit { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 59)]
        public float LowLimit { get; set; }
    }
}
