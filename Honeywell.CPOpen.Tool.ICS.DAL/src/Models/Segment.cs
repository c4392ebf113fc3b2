using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// Segment entity model
    /// </summary>
    [CustomTable("Segment")]
    public class Segment : BaseEntity
    {
        /// <summary>
        /// Plant Id
        /// </summary>
        [CustomForeignKey(typeof(Plant))]
        public int PlantId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Controller Id
        /// </summary>
        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        /// <summary>
        /// Typical Segment Guid
        /// </summary>
        public string TypicalSegmentGuid { get; set; }

        /// <summary>
        /// Functional Checkout Percentage
        /// </summary>
        public int FunctionalCheckoutPercentage { get; set; }
    }
}
