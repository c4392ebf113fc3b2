/*
 * Plain data holder for a point's alarming settings: change-of-value increment, alarm flag, status
 * flags, delay, deadband, limits, enables, notification class and type, timestamp and acknowledged
 * transitions. Its auto-properties raise no change notifications, and the nested objects stay null
 * until assigned.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using System;

    using ICS.Interfaces.Common.Enums;

    public class Alarming
    {
        public float Cov
        {
            get; set;
        }

        public bool Alarm
        {
            get; set;
        }

        public StatusFlags StatusFlags
        {
            get; set;
        }

        public int TimeDelay
        {
            get; set;
        }

        public float Deadband
        {
            get; set;
        }

        public LimitEnable LimitEnable
        {
            get; set;
        }

        /// <summary>
        /// The limits are doubles here, while the checkout view models hold floats, so copying a
        /// float in widens exactly. EventTimeStamps is a single DateTime here, not the string array
        /// the view models use.
        /// </summary>
        public double HighLimit
        {
            get; set;
        }

        public double LowLimit
        {
            get; set;
        }

        public EventEnable EventEnable
        {
            get; set;
        }

        public int NotificationClass
        {
            get; set;
        }

        public NotifyType NotifyType
        {
            get; set;
        }

        public DateTime EventTimeStamps
        {
            get; set;
        }

        public AckedTransitions AckedTransitions
        {
            get; set;
        }
    }
}
