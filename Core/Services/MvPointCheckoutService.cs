/*
 * Serves checkout data of BACnet multistate value points through the shared point checkout base
 * and the MultiStateValue table. It maps AlarmValues to AlarmValue, FaultValues to FaultValue and
 * NumberOfStates to NoOfStates.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Multistate values' checkout data: DataPoint and MultiStateValue rows.
    /// </summary>
    public class MvPointCheckoutService : PointCheckoutServiceBase<MvPointCheckoutCoreModel, MultiStateValue>
    {
        public MvPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.MultiStateValue, pointHistoryService, "AlarmValues", "AlarmValue", "FaultValues", "FaultValue", "NumberOfStates", "NoOfStates")
        {
        }
    }
}
