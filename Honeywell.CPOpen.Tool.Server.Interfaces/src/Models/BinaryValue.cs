/*
 * Holds binary value settings for one data point: an int relinquish default, instance id, alarm
 * value and notification fields, with no terminal address or polarity.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class BinaryValue  
    {
        public Guid DataPointId { get; set; }

        public int RelinquishDefault { get; set; }

        public int InstanceId { get; set; }

        public int AlarmValue { get; set; }

        public int TimeDelay { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }
    }
}
