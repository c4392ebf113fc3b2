using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// A project's checkout progress for the overview screen.
    /// </summary>
    public interface IOverviewDataService
    {
        /// <summary>
        /// The project's percentages, or null when the project does not exist.
        /// </summary>
        OverviewDataCoreModel GetByProjectId(int projectId);
    }
}
