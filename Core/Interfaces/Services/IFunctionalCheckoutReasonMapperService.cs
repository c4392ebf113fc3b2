namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The service of the reasons given with the functional checkout results. 006's RegisterInterfaces registers it; no screen of the first commit calls a member of it,
    /// so it has none yet (sync reads and writes these rows through its entity operation handler).
    /// </summary>
    public interface IFunctionalCheckoutReasonMapperService
    {
    }
}
