using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// SOO entity model
    /// </summary>
    [CustomTable("SOO")]
    public class SOO : BaseEntity
    {
        /// <summary>
        /// SOO
        /// </summary>
        public SOO()
        {
            // New sequences start with checkout status 4 rather than 0, so a row created through
            // this constructor never has the int default.
            CheckoutStatus = 4;
        }

        /// <summary>
        /// Segment Id
        /// </summary>
        [CustomForeignKey(typeof(Segment))]
        public int? SegmentId { get; set; }

        /// <summary>
        /// Plant Id
        /// </summary>
        [CustomForeignKey(typeof(Plant))]
        public int PlantId { get; set; }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Checkout Status
        /// </summary>
        public int CheckoutStatus { get; set; }

        /// <summary>
        /// Display Position
        /// </summary>
        public int DisplayPosition { get; set; }

        /// <summary>
        /// Gets or sets LibOptionId
        /// </summary>
        public string LibOptionId { get; set; }        
    }
}
