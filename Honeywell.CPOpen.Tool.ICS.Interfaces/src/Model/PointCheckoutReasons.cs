/*
 * Pairs a numeric reason id with its description text for a point checkout.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model
{
    public class PointCheckoutReasons
    {
        public int ReasonId { get; set; }

        public string ReasonDescription { get; set; }
    }
}
