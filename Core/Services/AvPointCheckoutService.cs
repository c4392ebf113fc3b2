/*
 * Serves checkout data of BACnet analog value points by giving the shared point checkout base the
 * analog value object type and the AnalogValue table. The Cov property is kept in the CovIncrement
 * column.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Analog values' checkout data: DataPoint and AnalogValue rows.
    /// </summary>
    public class AvPointCheckoutService : PointCheckoutServiceBase<AvPointCheckoutCoreModel, AnalogValue>
    {
        public AvPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.AnalogValue, pointHistoryService, "Cov", "CovIncrement")
        {
        }
    }
}
