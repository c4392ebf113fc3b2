/*
 * Records one checkout test of a data point: who ran it and when, its status and type, the present
 * value, recorded test value, sensor offset, unit, state text and a comment.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    public class CheckoutTestHistory : BaseEntity
    {
        [CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

        public string TestedBy { get; set; }

        /// <summary>
        /// TestedOn is a string, not a date type.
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
    }
}
