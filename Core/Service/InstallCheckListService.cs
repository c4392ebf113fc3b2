using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The service of the installation checklists of the project's controllers, as 006's RegisterInterfaces registers it (no member is called yet).
    /// </summary>
    public class InstallCheckListService : IInstallCheckListService
    {
    }
}
