/*
 * Holds the accumulator settings of one data point, stored against a DataPoint through DataPointId
 * rather than through an Id of its own. Its Guid and Id overrides throw NotImplementedException on
 * every get and set, so ProjectId is the only usable member it inherits from BaseEntity. Code that
 * treats it as a BaseEntity must not touch Id or Guid.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    [CustomTable("Accumulator")]
    public class Accumulator : BaseEntity, IDataPoint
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
        /// Id is virtual in BaseEntity, so a caller holding this object as a BaseEntity still
        /// reaches this getter and gets the exception.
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

        /// <summary>
        /// Takes the place of Id as this record's key and points at the DataPoint row with the same
        /// id.
        /// </summary>
        [CustomPrimaryKey]
		[CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

		public float MaxPresentValue { get; set; }

        //Charateristics
        public float Scale { get; set; }

        public float PreScale { get; set; }

        public float PreScaleDivider { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }

        public int TimeDelay { get; set; }

        /// <summary>
        /// HighLimitEnable, LowLimitEnable and AlarmEnable are stored as int, not bool.
        /// </summary>
        public int HighLimitEnable { get; set; }

        public float HighLimit { get; set; }

        public int LowLimitEnable { get; set; }

        public float LowLimit { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int AlarmEnable { get; set; }

        public int LimitMonitoringInterval { get; set; }

        //New Columns
        public int DefaultValue { get; set; }

        public string TechnicalAddress { get; set; }
    }
}
