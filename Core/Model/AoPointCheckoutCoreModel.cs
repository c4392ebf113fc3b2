/*
 * Describes an analog output for checkout. It has the same read-only database facts, present
 * value, limits and transition events as an analog input. It adds commanding properties: the
 * relinquish default and the read-only priority array from the controller. It also adds actuator
 * settings that exist only in the database, such as safety position, run times, PWM period,
 * underdrive and synchronization.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// An analog output's checkout properties.
    /// </summary>
    public class AoPointCheckoutCoreModel : PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string DeviceType { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string Characteristics { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string EngineeringUnit { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.No)]
        public string TerminalAddress { get; set; }

        /// <summary>
        /// PresentValue is a string, like every controller-only property here, while
        /// RelinquishDefault, which is held in both places, is a float.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 85)]
        public string PresentValue { get; set; }

        [PropertyDetails(Source = Source.Both, IsEditable = IsEditable.Yes, BacnetPropertyId = 104)]
        public float RelinquishDefault { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 87)]
        public string PriorityArray { get; set; }

        /// <summary>
        /// SafetyPosition, OpenRunTime and CloseRunTime are whole numbers with no BACnet id, so
        /// they are edited and stored only in the database.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int SafetyPosition { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int OpenRunTime { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int CloseRunTime { get; set; }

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
        /// Hysterisis and PwmPeriod are floats, and the underdrive and synchronization settings
        /// below are ints. None of them has a BACnet id, so all are database-only.
        /// </summary>
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public float Hysterisis { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public float PwmPeriod { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int UnderdriveRepeatCount { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int UnderdriveRepeatTime { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int PowerupSynchronization { get; set; }

        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int Synchronization { get; set; }

        /// <summary>
        /// The minimum and maximum present values share ids 65 and 69 with the analog input and, as
        /// there, are read-only strings.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 65)]
        public string MaxPresentValue { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.No, BacnetPropertyId = 69)]
        public string MinPresentValue { get; set; }

        /// <summary>
        /// TransitionEvents is editable on the controller, though it is held as a string.
        /// </summary>
        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 35)]
        public string TransitionEvents { get; set; }
    }
}
