using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The reasons a technician may give for a checkout result.
    /// </summary>
    public interface ICheckoutReasonService
    {
        /// <summary>
        /// The reasons of a kind of checkout.
        /// </summary>
        List<PointCheckoutReasons> GetCheckoutReasons(CheckoutType checkoutType);
    }
}
