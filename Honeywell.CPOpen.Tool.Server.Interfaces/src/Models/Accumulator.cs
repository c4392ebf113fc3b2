/*
 * Holds the settings of an accumulator point keyed by DataPointId, including its scaling, its low
 * and high limits with enable flags, and its notification settings.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Accumulator
    {
        public Guid DataPointId { get; set; }

        public int MaxPresentValue { get; set; }

        public float Scale { get; set; }

        public float PreScale { get; set; }

        public float PreScaleDivider { get; set; }

        public int NotificationClass { get; set; }

        public int TimeDelay { get; set; }

        /// <summary>
        /// Enable flags here are plain ints, not bools, so any int can be stored.
        /// </summary>
        public int HighLimitEnable { get; set; }

        public float LowLimit { get; set; }

        public float HighLimit { get; set; }

        public int LowLimitEnable { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int AlarmEnable { get; set; }

        public int LimitMonitoringInterval { get; set; }

        public int NotifyType { get; set; }

        /// <summary>
        /// DefaultValue is an int here, while AnalogFlag keeps a float.
        /// </summary>
        public int DefaultValue { get; set; }

        public string TerminalAddress { get; set; }
    }
}
