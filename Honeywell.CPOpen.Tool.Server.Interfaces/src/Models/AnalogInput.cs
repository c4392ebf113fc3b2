/*
 * Holds analog input settings for one data point: COV increment, deadband, sensor offset, limits
 * with int enable flags, and notification fields.
 */
using System;


namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class AnalogInput
    {
        public Guid DataPointId { get; set; }

        public float CovIncrement { get; set; }

        public int HighLimitEnable { get; set; }

        public float HighLimit { get; set; }

        public int LowLimitEnable { get; set; }

        public float LowLimit { get; set; }

        public float Deadband { get; set; }

        public string TerminalAddress { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }

        public float SensorOffset { get; set; }

        public int TimeDelay { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        /// <summary>
        /// ProjectId is an int here, unlike the Guid project ids used by the other models.
        /// </summary>
        public int ProjectId { get; set; }
    }
}
