using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Multistate inputs' checkout data: DataPoint and MultiStateValue rows (the table of every multistate point type).
    /// </summary>
    public class MiPointCheckoutService : PointCheckoutServiceBase<MiPointCheckoutCoreModel, MultiStateValue>
    {
        public MiPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.MultiStateInput, pointHistoryService, "AlarmValues", "AlarmValue", "FaultValues", "FaultValue", "NumberOfStates", "NoOfStates")
        {
        }
    }
}
