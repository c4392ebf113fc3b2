/*
 * Describes a binary output for checkout. It has polarity and relinquish default held in the
 * database and on the controller, state texts, commanding data such as the priority array, and
 * minimum on and off times. It imports the base class's namespace because it sits in the
 * differently cased Honeywell.CpOpen namespace.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A binary output's checkout properties.
    /// </summary>
    public class BoPointCheckoutCoreModel : PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 84)]
        public int Polarity { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string StateText { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 46)]
        public string InactiveText { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 4)]
        public string ActiveText { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 85)]
        public string PresentValue { get; set; }

        /// <summary>
        /// Unlike on binary inputs and values, AlarmValue here has no BACnet id and is a
        /// database-only int.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int AlarmValue { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 104)]
        public int RelinquishDefault { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 87)]
        public string PriorityArray { get; set; }

        /// <summary>
        /// SafetyPosition is an editable database-only int, as on an analog output.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int SafetyPosition { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string TerminalAddress { get; set; }

        /// <summary>
        /// MinOnTime and MinOffTime are editable controller properties kept as strings, with ids 67
        /// and 66.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 67)]
        public string MinOnTime { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 66)]
        public string MinOffTime { get; set; }
    }
}
