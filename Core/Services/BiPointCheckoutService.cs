/*
 * Serves checkout data of BACnet binary input points by giving the shared point checkout base the
 * binary input object type and the BinaryInput table, with no property names beyond the base's
 * default mapping.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Binary inputs' checkout data: DataPoint and BinaryInput rows.
    /// </summary>
    public class BiPointCheckoutService : PointCheckoutServiceBase<BiPointCheckoutCoreModel, BinaryInput>
    {
        public BiPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.BinaryInput, pointHistoryService)
        {
        }
    }
}
