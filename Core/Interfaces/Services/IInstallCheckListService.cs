namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The service of the installation checklists of the project's controllers. 006's RegisterInterfaces registers it; no screen of the first commit calls a member of it,
    /// so it has none yet (sync reads and writes these rows through its entity operation handler).
    /// </summary>
    public interface IInstallCheckListService
    {
    }
}
