using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The service of the recorded functional checkout results, as 006's RegisterInterfaces registers it (no member is called yet).
    /// </summary>
    public class FunctionalCheckoutHistoryService : IFunctionalCheckoutHistoryService
    {
    }
}
