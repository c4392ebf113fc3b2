/*
 * Holds the analog output settings of one data point, keyed by DataPointId, which references
 * DataPoint. Besides the limit, deadband and notification fields it shares with AnalogInput and
 * AnalogValue, it has output-only fields: RelinquishDefault, SafetyPosition, OpenRunTime and
 * CloseRunTime, Hysterisis, PwmPeriod, the two Underdrive fields and the two synchronization
 * fields. Guid and Id throw NotImplementedException on every get and set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    [CustomTable("AnalogOutput")]
    public class AnalogOutput : BaseEntity, IDataPoint
    {
        //IDataPoint

        [CustomIgnore]
        public override string Guid
        {
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }

            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }
        /// <summary>
        /// Id is overridden to throw, so this record has no Id of its own; code reading it must use
        /// DataPointId.
        /// </summary>
        [CustomIgnore]
        public override int Id
        {
            get
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }

            set
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }
        }

        [CustomPrimaryKey]
		[CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

        //Characteristics
        public string TerminalAddress { get; set; }

        /// <summary>
        /// RelinquishDefault is a float here, while BinaryOutput, BinaryValue and MultiStateValue
        /// hold it as an int.
        /// </summary>
        public float RelinquishDefault { get; set; }

        public int SafetyPosition { get; set; }

        public int OpenRunTime { get; set; }

        public int CloseRunTime { get; set; }

        public float Hysterisis { get; set; }

        public float PwmPeriod { get; set; }

        public int UnderdriveRepeatCount { get; set; }

        public int UnderdriveRepeatTime { get; set; }

        public int PowerupSynchronization { get; set; }

        public int Synchronization { get; set; }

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
