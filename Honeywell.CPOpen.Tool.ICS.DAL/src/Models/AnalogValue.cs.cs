/*
 * Holds the settings of an analog value data point: relinquish default, change increment, limits,
 * deadband, time delay, transition and notification fields. It is keyed by DataPointId, which
 * references DataPoint. Unlike Accumulator, AnalogFlag, AnalogInput, AnalogOutput and BinaryFlag,
 * the class has no CustomTable attribute. Its Guid and Id overrides throw NotImplementedException
 * on every get and set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class AnalogValue : BaseEntity, IDataPoint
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

        /// <summary>
        /// The key is the id of the referenced DataPoint, not an Id of this record's own.
        /// </summary>
        [CustomPrimaryKey]
		[CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

        //characteristics

        public float RelinquishDefault { get; set; }

        public float CovIncrement { get; set; }

        public int TimeDelay { get; set; }

        public float Deadband { get; set; }

        /// <summary>
        /// The limit enable flags are int, while the limits themselves are float.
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
