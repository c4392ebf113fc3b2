/*
 * Serves checkout data of BACnet accumulator points by giving the shared point checkout base the
 * accumulator object type and the Accumulator table. The core model's TerminalAddress is kept in
 * the TechnicalAddress column, and other names follow the base's default mapping.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Accumulators' checkout data: DataPoint and Accumulator rows.
    /// </summary>
    public class AccPointCheckoutService : PointCheckoutServiceBase<AccPointCheckoutCoreModel, Accumulator>
    {
        public AccPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.Accumulatorobject, pointHistoryService, "TerminalAddress", "TechnicalAddress")
        {
        }
    }
}
