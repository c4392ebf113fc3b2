/*
 * Serves checkout data of BACnet analog flag points by giving the shared point checkout base the
 * analog flag object type and the AnalogFlag table, with no property names beyond the base's
 * default mapping.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Analog flags' checkout data: DataPoint and AnalogFlag rows.
    /// </summary>
    public class AfPointCheckoutService : PointCheckoutServiceBase<AfPointCheckoutCoreModel, AnalogFlag>
    {
        public AfPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.AnalogFlagObject, pointHistoryService)
        {
        }
    }
}
