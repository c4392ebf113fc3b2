/*
 * Serves checkout data of BACnet analog output points by giving the shared point checkout base the
 * analog output object type and the AnalogOutput table. The Cov property is kept in the
 * CovIncrement column.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Analog outputs' checkout data: DataPoint and AnalogOutput rows.
    /// </summary>
    public class AoPointCheckoutService : PointCheckoutServiceBase<AoPointCheckoutCoreModel, AnalogOutput>
    {
        public AoPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.AnalogOutput, pointHistoryService, "Cov", "CovIncrement")
        {
        }
    }
}
