/*
 * Records one checkout test of a data point: who ran it and when, status and type ids, present and
 * recorded values, sensor offset, unit, state text and comment.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class CheckoutTestHistory
    {
        public Guid TestHistoryGuid { get; set; }

        public string TestedBy { get; set; }

        /// <summary>
        /// TestedOn is a string, so no date format is enforced here.
        /// </summary>
        public string TestedOn { get; set; }

        public int CheckoutStatusId { get; set; }

        public int CheckoutType { get; set; }

        public float PresentValue { get; set; }

        public float RecordTestValue { get; set; }

        public float SensorOffset { get; set; }

        public string EngineeringUnit { get; set; }

        public string StateText { get; set; }

        public string Comment { get; set; }

        public Guid DataPointId { get; set; }

        public Guid ProjectId { get; set; }
    }
}
