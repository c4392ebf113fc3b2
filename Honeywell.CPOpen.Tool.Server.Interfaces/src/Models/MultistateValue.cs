/*
 * Holds multistate value settings for one data point: state count, int relinquish default and
 * polarity, string alarm and fault values, state text, and notification fields.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class MultistateValue
    {
        public Guid DataPointId { get; set; }

        public int TimeDelay { get; set; }
        public int RelinquishDefault { get; set; }

        public int Polarity { get; set; }

        public int NotificationClass { get; set; }
        public int NumberOfStates { get; set; }

        /// <summary>
        /// AlarmValue and FaultValue are strings, unlike the int AlarmValue of the binary models.
        /// </summary>
        public string AlarmValue { get; set; }

        public string FaultValue { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotifyType { get; set; }

         public string StateText { get; set; }

        public int AlarmEnable { get; set; }
    }
}
