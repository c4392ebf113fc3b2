/*
 * Describes a binary value for checkout. It has no polarity, terminal address or safety position,
 * but it adds transition events to a binary output's set. Its state text comes from the database,
 * and its active and inactive texts come from the controller.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A binary value's checkout properties; its event enrollment references are those of a binary input.
    /// </summary>
    public class BvPointCheckoutCoreModel : PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string StateText { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 46)]
        public string InactiveText { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 4)]
        public string ActiveText { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 85)]
        public string PresentValue { get; set; }

        /// <summary>
        /// AlarmValue and RelinquishDefault are ints held in both the database and the controller,
        /// unlike a binary output's database-only alarm value.
        /// </summary>
        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 6)]
        public int AlarmValue { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 104)]
        public int RelinquishDefault { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 87)]
        public string PriorityArray { get; set; }

        /// <summary>
        /// ElapsedTimeEE and ChangeOfStateCountEE are read-only strings under the same ids 649 and
        /// 671 as on a binary input, so they are not stored in the database.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 649)]
        public string ElapsedTimeEE { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 671)]
        public string ChangeOfStateCountEE { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 67)]
        public string MinOnTime { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 66)]
        public string MinOffTime { get; set; }

        /// <summary>
        /// TransitionEvents is an editable controller string, as on the analog types.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 35)]
        public string TransitionEvents { get; set; }
    }
}
