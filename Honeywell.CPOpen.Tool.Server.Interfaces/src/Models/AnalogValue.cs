/*
 * Holds analog value settings for one data point: a float relinquish default, instance id, COV
 * increment, deadband, limits and notification fields, with no terminal address.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class AnalogValue
    {
        public Guid DataPointId { get; set; }

        /// <summary>
        /// RelinquishDefault is a float here, while BinaryValue keeps it as an int.
        /// </summary>
        public float RelinquishDefault { get; set; }

        public int InstanceId { get; set; }

        public float CovIncrement { get; set; }

        public int TimeDelay { get; set; }

        public float Deadband { get; set; }

        public int HighLimitEnable { get; set; }

        public float HighLimit { get; set; }

        public int LowLimitEnable { get; set; }

        public float LowLimit { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }
    }
}
