using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// Functional checkout history model
    /// </summary>
    [CustomTable("FunctionalCheckoutHistory")]
    public class FunctionalCheckoutHistory : BaseEntity
    {
        /// <summary>
        /// Checkout status
        /// </summary>
        public int CheckoutStatus { get; set; }

        /// <summary>
        /// SOO id
        /// </summary>
        [CustomForeignKey(typeof(SOO))]
        public int SOOId { get; set; }

        /// <summary>
        /// Comment
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Tested on
        /// </summary>
        public string TestedOn { get; set; }

        /// <summary>
        /// Tested by
        /// </summary>
        public string TestedBy { get; set; }

        /// <summary>
        /// Plant ID
        /// </summary>
        [CustomForeignKey(typeof(Plant))]
        public int PlantId { get; set; }
       
        /// <summary>
        /// SegmentId
        /// </summary>
        [CustomForeignKey(typeof(Segment))]
        public int? SegmentId { get; set; }
    }
}
