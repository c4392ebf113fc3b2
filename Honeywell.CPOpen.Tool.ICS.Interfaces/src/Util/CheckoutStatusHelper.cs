/*
 * Converts point checkout statuses between integer ids, the PointCheckoutStatus enum and display
 * text, using two dictionaries that the static constructor builds once. A lookup never throws on a
 * missing key. An unknown id falls back to NotTested, and an unmatched enum value falls back to an
 * empty string.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public static class CheckoutStatusHelper
    {
        static Dictionary<PointCheckoutStatus, string> _checkoutStatusAndDescriptionMap;
        static Dictionary<int, PointCheckoutStatus> _checkoutStatusIdAndEnumMap;

        static CheckoutStatusHelper()
        {
            FillCheckoutStatusAndDescriptionMap();
        }

        /// <summary>
        /// Returns string.Empty instead of throwing when the status has no entry, for example an
        /// enum value cast from an out-of-range integer.
        /// </summary>
        public static string GetPointStatusDescription(PointCheckoutStatus checkoutStatusId)
        {
            if (_checkoutStatusAndDescriptionMap.ContainsKey(checkoutStatusId))
            {
                return _checkoutStatusAndDescriptionMap[checkoutStatusId];
            }

            return string.Empty;
        }

        /// <summary>
        /// Id 4 and any unmapped id, such as 0 or 6, both return NotTested, so a caller cannot tell
        /// a stored 4 from an unrecognised id.
        /// </summary>
        public static PointCheckoutStatus GetPointCheckoutStatus(int pointCheckoutStatusId)
        {
            if (_checkoutStatusIdAndEnumMap.ContainsKey(pointCheckoutStatusId))
            {
                return _checkoutStatusIdAndEnumMap[pointCheckoutStatusId];
            }

            return PointCheckoutStatus.NotTested;
        }

        static void FillCheckoutStatusAndDescriptionMap()
        {
            _checkoutStatusAndDescriptionMap = new Dictionary<PointCheckoutStatus, string>
            {
                {PointCheckoutStatus.Passed,"Passed" },
                {PointCheckoutStatus.Failed,"Failed" },
                {PointCheckoutStatus.UnableToTest,"Unable To Test" },
                {PointCheckoutStatus.NotRequired,"Not Required" },
                {PointCheckoutStatus.NotTested,"Not Tested" },
            };

            // The numbering does not follow the order of the description map: 4 is NotTested and 5
            // is NotRequired.
            _checkoutStatusIdAndEnumMap = new Dictionary<int, PointCheckoutStatus>
            {
                {1, PointCheckoutStatus.Passed },
                {2, PointCheckoutStatus.Failed },
                {3, PointCheckoutStatus.UnableToTest},
                {4, PointCheckoutStatus.NotTested },
                {5, PointCheckoutStatus.NotRequired }
            };
        }
    }
}
