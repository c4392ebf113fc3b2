using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// A controller's points filtered by several values per level; an empty list does not filter.
    /// </summary>
    public class PointSummaryMultipleContext : PointSummaryContext
    {
        public List<int> PlantId { get; } = new List<int>();

        public List<int> PointTypeId { get; } = new List<int>();

        public List<int> CheckoutStatusId { get; } = new List<int>();

        public List<int> WiringCheckoutStatusId { get; } = new List<int>();
    }
}
