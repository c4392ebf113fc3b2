/*
 * Serves checkout data of BACnet analog input points through the shared point checkout base and
 * the AnalogInput table. It maps Characterstics to Characteristics, Cov to CovIncrement, Offset to
 * SensorOffset and RecordedValue to RecordTestValue.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// Analog inputs' checkout data: DataPoint and AnalogInput rows.
    /// </summary>
    public class AiPointCheckoutService : PointCheckoutServiceBase<AiPointCheckoutCoreModel, AnalogInput>
    {
        public AiPointCheckoutService(IPointHistoryService pointHistoryService)
            : base(BacnetObjectType.AnalogInput, pointHistoryService,
                "Characterstics", "Characteristics", "Cov", "CovIncrement", "Offset", "SensorOffset", "RecordedValue", "RecordTestValue")
        {
        }
    }
}
