/*
 * Serves checkout data of BACnet binary flag points by giving the shared point checkout base the
 * binary flag object type and the BinaryFlag table, with no property names beyond the base's
 * default mapping.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Binary flags' checkout data: DataPoint and BinaryFlag rows.
    /// </summary>
    public class BfPointCheckoutService : PointCheckoutServiceBase<BfPointCheckoutCoreModel, BinaryFlag>
    {
        public BfPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.BinaryFlagIbject, pointHistoryService)
        {
        }
    }
}
