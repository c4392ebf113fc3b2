/*
 * Serves checkout data of BACnet binary output points by giving the shared point checkout base the
 * binary output object type and the BinaryOutput table, with no property names beyond the base's
 * default mapping.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Binary outputs' checkout data: DataPoint and BinaryOutput rows.
    /// </summary>
    public class BoPointCheckoutService : PointCheckoutServiceBase<BoPointCheckoutCoreModel, BinaryOutput>
    {
        public BoPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.BinaryOutput, pointHistoryService)
        {
        }
    }
}
