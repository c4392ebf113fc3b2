using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The changes made locally to a project since it was last synced, as the change tracker records them.
    /// </summary>
    public class ChangeTrackingService : RepositoryService<ChangeTracking>, IChangeTrackingService
    {
        public List<ChangeTracking> GetByProjectId(int projectId)
        {
            return GetByProject(projectId);
        }

        public void DeleteByProjectId(int projectId)
        {
            Query().Delete(x => x.ProjectId == projectId, false);
        }
    }
}
