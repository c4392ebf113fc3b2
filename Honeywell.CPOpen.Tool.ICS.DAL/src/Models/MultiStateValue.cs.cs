/*
 * Holds a multi-state value point's settings: number of states, relinquish default, alarm and
 * fault values, and the time delay, transition and notification fields. It is keyed by
 * DataPointId, which references DataPoint. Guid and Id throw NotImplementedException on every get
 * and set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class MultiStateValue : BaseEntity, IDataPoint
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

        [CustomPrimaryKey]
		[CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

        //characteristics
        public int NoOfStates { get; set; }

        /// <summary>
        /// RelinquishDefault is an int, and it is not checked against NoOfStates here.
        /// </summary>
        public int RelinquishDefault { get; set; }

        /// <summary>
        /// AlarmValue and FaultValue are strings here, unlike the int AlarmValue of the binary
        /// records, so their format is set by the code that writes them.
        /// </summary>
        public string AlarmValue { get; set; }

        public string FaultValue { get; set; }       

        public int TimeDelay { get; set; }

        public int ToOff { get; set; }

        public int ToNormal { get; set; }

        public int ToFault { get; set; }

        public int NotificationClass { get; set; }

        public int NotifyType { get; set; }
    }
}
