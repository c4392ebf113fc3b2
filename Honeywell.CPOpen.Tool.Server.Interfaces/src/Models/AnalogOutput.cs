/*
 * Holds analog output settings for one data point: terminal address, relinquish default, safety
 * position, run times, PWM and underdrive timing, synchronization, plus the limit and notification
 * fields also found in AnalogInput.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class AnalogOutput
    {
        public Guid DataPointId { get; set; }

        public string TerminalAddress { get; set; }

        public float RelinquishDefault { get; set; }

        public int InstanceId { get; set; }

        /// <summary>
        /// SafetyPosition is an int while RelinquishDefault is a float.
        /// </summary>
        public int SafetyPosition { get; set; }

        public int OpenRunTime { get; set; }

        public int CloseRunTime { get; set; }

        public float Hysterisis { get; set; }

        public float PwmPeriod { get; set; }

        public int UnderdriveRepeatCount { get; set; }

        public int UnderdriveRepeatTime { get; set; }

        public int PowerupSynchronization { get; set; }

        public int Synchronization { get; set; }


        /// <summary>
        /// There is no SensorOffset here, unlike AnalogInput.
        /// </summary>
        public float CovIncrement { get; set; }

        public int TimeDelay { get; set; }

        public float Deadband { get; set; }

        /// <summary>
        /// Enable flags are ints; nothing here limits them to 0 or 1.
        /// </summary>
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
