using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A binary input's checkout properties. ElapsedTimeEE and ChangeOfStateCountEE are the controller's references to
    /// the event enrollments that watch the point (vendor properties that the BACnet framework reads as a device
    /// object property reference: the enrollment's object id, then the property of the point it watches, 33 elapsed
    /// active time or 15 change of state count).
    /// </summary>
    public class BiPointCheckoutCoreModel : PointCheckoutCoreModelBase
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

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 6)]
        public int AlarmValue { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string TerminalAddress { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 649)]
        public string ElapsedTimeEE { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 671)]
        public string ChangeOfStateCountEE { get; set; }
    }
}
