/*
 * Carries the filter state for a point summary: controller id, online flag, and filter text that
 * starts empty rather than null. The single-point subclass starts plant and point type at -1 and
 * both checkout status ids at 4, which CheckoutStatusHelper maps to NotTested.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public class PointSummaryContext
    {
        public PointSummaryContext()
        {
            FilterText = "";
        }

        public int ControllerId { get; set; }
        public bool IsControllerOnline { get; set; }
        public string FilterText { get; set; }
    }

    public class PointSummarySingleContext : PointSummaryContext
    {
        public PointSummarySingleContext()
        {
            PlantId = -1;
            PointTypeId = -1;
            WiringCheckoutStatusId = CheckoutStatusId = 4;
        }

        public int PlantId { get; set; }
        public int PointTypeId { get; set; }
        public int CheckoutStatusId { get; set; }
        public int WiringCheckoutStatusId { get; set; }
    }
}
