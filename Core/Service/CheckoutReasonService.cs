/*
 * Lists the checkout reasons stored for one checkout type, as the PointCheckoutReasons that a
 * CheckoutInfo carries.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The reasons a technician may give for a checkout result.
    /// </summary>
    public class CheckoutReasonService : RepositoryService<CheckoutReasons>, ICheckoutReasonService
    {
        public List<PointCheckoutReasons> GetCheckoutReasons(CheckoutType checkoutType)
        {
            // The enum is compared as the int its row stores. Ordering by id keeps the list in a
            // fixed order, and the mapping to PointCheckoutReasons runs in memory after ToList.
            return Query().Where(x => x.CheckoutType == (int) checkoutType).OrderBy(x => x.Id).ToList()
                .Select(x => new PointCheckoutReasons { ReasonId = x.Id, ReasonDescription = x.ReasonDescription })
                .ToList();
        }
    }
}
