using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// The names the screens show for database point types and checkout status ids.
    /// </summary>
    public static class PointTypeMapperHelper
    {
        /// <summary>
        /// The description of a checkout status id (1 Passed ... 5 Not Required; others Not Tested).
        /// </summary>
        public static string GetPointCheckoutStatusString(int checkoutStatusId)
        {
            return CheckoutStatusHelper.GetPointStatusDescription(CheckoutStatusHelper.GetPointCheckoutStatus(checkoutStatusId));
        }

        /// <summary>
        /// The short name of a database point type id (AI, AO, ...).
        /// </summary>
        public static string GetPointTypeName(int pointTypeId)
        {
            return ((DbPointType) pointTypeId).ToString();
        }
    }
}
