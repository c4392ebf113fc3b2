/*
 * Holds the checkout-page properties shared by every point type; subclasses such as the binary
 * input, analog flag and binary flag models add their type-specific properties beside them. Each
 * property's PropertyDetails attribute decides whether its value comes from the data point row,
 * the controller or both, and whether the page may edit it. IPointCheckoutService<T> constrains
 * its type to this base and fills these properties through GetPointCheckoutCoreModel.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The properties every point's checkout page shows. Each carries where it is kept (database, controller or
    /// both: the database's value, read live when online, written to both) and its BACnet property id; the names are
    /// the ones the presenters map. A database property takes the column of the same name (or the one the service
    /// names) of the data point row or the point type's row.
    /// </summary>
    public abstract class PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public int PointId { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public int InstanceId { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string PointName { get; set; }

        /// <summary>
        /// This is the database point type (DbPointType), not the BACnet object type that
        /// PointEntityCommonData.PointType carries.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public DbPointType PointType { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public int PlantId { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string PlantName { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string ControllerName { get; set; }

        /// <summary>
        /// SetPointCheckoutStatus writes this value when its isWiring argument is false, and
        /// WiringCheckoutStatus below when it is true.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public PointCheckoutStatus CheckoutStatus { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public PointCheckoutStatus WiringCheckoutStatus { get; set; }

        /// <summary>
        /// GetPointCheckoutCoreModel fills only the records of the checkout type it is asked for,
        /// so this list never mixes kinds of checkout.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public List<PointTestRecord> PointTestHistory { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 28)]
        public string Description { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 36)]
        public string EventState { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 103)]
        public string Reliability { get; set; }

        /// <summary>
        /// Editable but kept only on the controller, so an edit of this value has no database
        /// column to go to.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 81)]
        public string OutOfService { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 111)]
        public string StatusFlags { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 35)]
        public string EventEnable { get; set; }

        /// <summary>
        /// In the BACnet standard, property id 0 is Acked_Transitions, so this zero is a real id
        /// and not an unset one.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 0)]
        public string AckedTransitions { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 113)]
        public string TimeDelay { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 17)]
        public string NotificationClass { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 72)]
        public string NotifyType { get; set; }

        /// <summary>
        /// An array because the BACnet Event_Time_Stamps property holds three stamps: to-offnormal,
        /// to-fault and to-normal.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 130)]
        public string[] EventTimeStamp { get; set; }
    }
}
