/*
 * Holds the analog input settings of one data point: change increment, limits and deadband,
 * terminal address, notification settings, sensor offset, a recorded test value and the time delay
 * and transition fields. Like the other point-type records it is keyed by DataPointId, and its
 * Guid and Id overrides throw NotImplementedException on every access.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    [CustomTable("AnalogInput")]
    public class AnalogInput : BaseEntity, IDataPoint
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
        /// Any read of Id lands here and throws, even through a BaseEntity reference, so generic
        /// code that reads Id cannot be used with this type.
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

        //new Columns
        public float CovIncrement { get; set; }

        public int HighLimitEnable { get; set; }

        public float HighLimit { get; set; }

        public int LowLimitEnable { get; set; }

        public float LowLimit { get; set; }

        public float Deadband { get; set; }

        public string TerminalAddress { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }

        /// <summary>
        /// SensorOffset and RecordTestValue also appear on CheckoutTestHistory, which keeps a copy
        /// of each for every test it records.
        /// </summary>
        public float SensorOffset { get; set; }

        public float RecordTestValue { get; set; }

        // sync characteristic properties
        public int TimeDelay { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }
    }
}
