/*
 * Holds the binary output settings of one data point: terminal address, polarity, relinquish
 * default, safety position, alarm value and the time delay, transition and notification fields. It
 * is keyed by DataPointId, which references DataPoint. Guid and Id throw NotImplementedException
 * on every get and set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class BinaryOutput : BaseEntity, IDataPoint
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
        /// Serves as this record's key in place of the overridden Id and ties it to the DataPoint
        /// row with the same id.
        /// </summary>
        [CustomPrimaryKey]
		[CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

        //New Columns
        public string TerminalAddress { get; set; }

        public int Polarity { get; set; }

        /// <summary>
        /// Stored as an int here, whereas AnalogOutput holds RelinquishDefault as a float.
        /// </summary>
        public int RelinquishDefault { get; set; }

        public int SafetyPosition { get; set; }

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
