/*
 * Holds a multistate input's checkout values, each tied by its PropertyDetails attribute to a
 * BACnet property id, a source and whether it may be edited. It has no RelinquishDefault or
 * PriorityArray, since MI is not one of the commandable types.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A multistate input's checkout properties; its row is in the table of the multistate points (MultiStateValue).
    /// </summary>
    public class MiPointCheckoutCoreModel : PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.No, BacnetPropertyId = 110)]
        public string StateText { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 7)]
        public string AlarmValues { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 39)]
        public string FaultValues { get; set; }

        /// <summary>
        /// This is the only value here read from the controller alone, yet it is marked editable.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 85)]
        public string PresentValue { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.No, BacnetPropertyId = 74)]
        public int NumberOfStates { get; set; }
    }
}
