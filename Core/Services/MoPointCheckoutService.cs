using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Multistate outputs' checkout data: DataPoint and MultiStateValue rows (the table of every multistate point type).
    /// </summary>
    public class MoPointCheckoutService : PointCheckoutServiceBase<MoPointCheckoutCoreModel, MultiStateValue>
    {
        public MoPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.MultiStateOutput, pointHistoryService, "AlarmValues", "AlarmValue", "FaultValues", "FaultValue", "NumberOfStates", "NoOfStates")
        {
        }
    }
}
