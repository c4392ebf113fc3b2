using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// History Reason Mapper entity model
    /// </summary>
    public class HistoryReasonMapper : BaseEntity
    {
        /// <summary>
        /// Test History Id
        /// </summary>
        [CustomForeignKey(typeof(CheckoutTestHistory))]
        public int TestHistoryId { get; set; }

        /// <summary>
        /// Reason Id
        /// </summary>
        [CustomForeignKey(typeof(CheckoutReasons))]
        public int ReasonId { get; set; }       
    }
}
