/*
 * Holds binary output settings for one data point: the BinaryInput fields plus an int relinquish
 * default and safety position.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class BinaryOutput
    {
        public Guid DataPointId { get; set; }

        public string TerminalAddress { get; set; }

        public int Polarity { get; set; }

        /// <summary>
        /// RelinquishDefault is an int here, unlike the float in AnalogOutput.
        /// </summary>
        public int RelinquishDefault { get; set; }

        public int InstanceId { get; set; }

        public int SafetyPosition { get; set; }

        public int AlarmValue { get; set; }
        public int TimeDelay { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }
    }
}
