/*
 * Holds the settings of a binary value data point: relinquish default, alarm value and the time
 * delay, transition and notification fields. It is keyed by DataPointId, which references
 * DataPoint. Unlike BinaryOutput, it has no terminal address, polarity or safety position. Guid
 * and Id throw NotImplementedException on every get and set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class BinaryValue : BaseEntity, IDataPoint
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
        /// The DataPoint's id also serves as this record's key, because Id itself cannot be read.
        /// </summary>
        [CustomPrimaryKey]
		[CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

        //Charateristics

        public int RelinquishDefault { get; set; }

        public int AlarmValue { get; set; }

        public int TimeDelay { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }
    }
}
