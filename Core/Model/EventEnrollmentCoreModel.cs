using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The properties of an event enrollment object that its screens show, all read from the controller; the names
    /// are the ones the event enrollment presenters map.
    /// </summary>
    public class EventEnrollmentCoreModel
    {
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 77)]
        public string Name { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 28)]
        public string Description { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 37)]
        public string EventType { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 72)]
        public string NotifyType { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 17)]
        public string NotificationClass { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 83)]
        public string EventParameters { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 35)]
        public string TransitionEvents { get; set; }
    }
}
