using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// The names the screens show for point types and checkout statuses, by their database ids.
    /// </summary>
    public static class PointTypeMapperHelper
    {
        /// <summary>
        /// The point types of the project database's points (MI and MO keep their rows in the multistate value table).
        /// </summary>
        private static readonly Dictionary<int, string> PointTypes = new Dictionary<int, string>
        {
            { (int)DbPointType.AI, "Analog Input" },
            { (int)DbPointType.AO, "Analog Output" },
            { (int)DbPointType.AV, "Analog Value" },
            { (int)DbPointType.BI, "Binary Input" },
            { (int)DbPointType.BO, "Binary Output" },
            { (int)DbPointType.BV, "Binary Value" },
            { (int)DbPointType.MV, "Multistate Value" },
            { (int)DbPointType.MI, "Multistate Input" },
            { (int)DbPointType.MO, "Multistate Output" },
            { (int)DbPointType.ACC, "Accumulator" },
            { (int)DbPointType.AF, "Analog Flag" },
            { (int)DbPointType.BF, "Binary Flag" }
        };

        private static readonly Dictionary<int, string> CheckoutStatuses = new Dictionary<int, string>
        {
            { 1, CheckoutStatusHelper.GetPointStatusDescription(PointCheckoutStatus.Passed) },
            { 2, CheckoutStatusHelper.GetPointStatusDescription(PointCheckoutStatus.Failed) },
            { 3, CheckoutStatusHelper.GetPointStatusDescription(PointCheckoutStatus.UnableToTest) },
            { 4, CheckoutStatusHelper.GetPointStatusDescription(PointCheckoutStatus.NotTested) },
            { 5, CheckoutStatusHelper.GetPointStatusDescription(PointCheckoutStatus.NotRequired) }
        };

        /// <summary>
        /// The point types by database id.
        /// </summary>
        public static IDictionary<int, string> GetAllPointTypes()
        {
            return PointTypes;
        }

        /// <summary>
        /// The checkout statuses by database id.
        /// </summary>
        public static IDictionary<int, string> GetPointCheckoutStatusMapper()
        {
            return CheckoutStatuses;
        }

        /// <summary>
        /// The name of a checkout status id; an unknown id counts as not tested.
        /// </summary>
        public static string GetPointCheckoutStatusString(int checkoutStatusId)
        {
            return CheckoutStatusHelper.GetPointStatusDescription(CheckoutStatusHelper.GetPointCheckoutStatus(checkoutStatusId));
        }

        /// <summary>
        /// The name of a point type id, empty for an unknown one.
        /// </summary>
        public static string GetPointTypeName(int pointTypeId)
        {
            string name;
            return PointTypes.TryGetValue(pointTypeId, out name) ? name : string.Empty;
        }
    }
}
