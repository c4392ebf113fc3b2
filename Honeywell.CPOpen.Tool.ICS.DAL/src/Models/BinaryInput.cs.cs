/*
 * Holds the binary input settings of one data point: terminal address, polarity, alarm value and
 * the time delay, transition and notification fields. It is keyed by DataPointId, which references
 * DataPoint, and has no CustomTable attribute. Its Guid and Id overrides throw
 * NotImplementedException on every get and set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class BinaryInput : BaseEntity, IDataPoint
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
        /// This overrides a virtual member, so it throws even when reached through a BaseEntity
        /// reference.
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

        //New Columns
        public string TerminalAddress { get; set; }

        /// <summary>
        /// Polarity and AlarmValue are plain ints, and no range is checked here.
        /// </summary>
        public int Polarity { get; set; }

        public int AlarmValue { get; set; }

        // sync characteristic properties
        public int TimeDelay { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }
    }
}
