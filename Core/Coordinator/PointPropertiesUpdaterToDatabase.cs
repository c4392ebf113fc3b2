/*
 * Stores one point property through the point checkout service and maps the service's boolean
 * answer to Success or Failed. The write is synchronous and takes no callback. The checkout update
 * helper calls it for database-sourced properties, and the both-places updater calls it offline or
 * after a controller accepts a value.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Writes a point property to the project database.
    /// </summary>
    public class PointPropertiesUpdaterToDatabase<T> where T : PointCheckoutCoreModelBase
    {
        private readonly IPointCheckoutService<T> _pointCheckoutService;

        public PointPropertiesUpdaterToDatabase(IPointCheckoutService<T> pointCheckoutService)
        {
            _pointCheckoutService = pointCheckoutService;
        }

        /// <summary>
        /// Stores the value: Success or Failed.
        /// </summary>
        public WriteStatus Update(int pointId, EntityPropertyModel property)
        {
            // Never returns InProgress, so callers can treat its result as final.
            return _pointCheckoutService.UpdatePointProperty(pointId, property) ? WriteStatus.Success : WriteStatus.Failed;
        }
    }
}
