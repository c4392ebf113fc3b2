/*
 * Serves checkout data of BACnet binary value points by giving the shared point checkout base the
 * binary value object type and the BinaryValue table, with no property names beyond the base's
 * default mapping.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Binary values' checkout data: DataPoint and BinaryValue rows.
    /// </summary>
    public class BvPointCheckoutService : PointCheckoutServiceBase<BvPointCheckoutCoreModel, BinaryValue>
    {
        public BvPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.BinaryValue, pointHistoryService)
        {
        }
    }
}
