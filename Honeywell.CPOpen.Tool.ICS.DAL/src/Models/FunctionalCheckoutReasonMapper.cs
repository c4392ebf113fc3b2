using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// Functional checkout reason mapper model
    /// </summary>
    [CustomTable("FunctionalCheckoutReasonMapper")]
    public class FunctionalCheckoutReasonMapper : BaseEntity
    {
        /// <summary>
        /// Functional checkout history id
        /// </summary>
        [CustomForeignKey(typeof(FunctionalCheckoutHistory))]
        public int FunctionalCheckoutHistoryId { get; set; }

        /// <summary>
        /// Reason Id
        /// </summary>
        [CustomForeignKey(typeof(CheckoutReasons))]
        public int ReasonId { get; set; }
    }
}
