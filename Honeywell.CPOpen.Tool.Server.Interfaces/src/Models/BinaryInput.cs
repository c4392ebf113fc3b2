/*
 * Holds binary input settings for one data point: terminal address, polarity, instance id, alarm
 * value, time delay and notification fields.
 */
using System;


namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class BinaryInput
    {
        public Guid DataPointId { get; set; }

        public string TerminalAddress { get; set; }

        public int Polarity { get; set; }

        public int InstanceId { get; set; }

        /// <summary>
        /// AlarmValue is an int, while MultistateValue holds it as a string.
        /// </summary>
        public int AlarmValue { get; set; }

        public int TimeDelay { get; set; }


        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }
    }
}
