using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The changes made locally to a project since it was last synced.
    /// </summary>
    public interface IChangeTrackingService
    {
        /// <summary>
        /// The project's recorded changes, one per entity property.
        /// </summary>
        List<ChangeTracking> GetByProjectId(int projectId);

        /// <summary>
        /// Forgets the project's recorded changes, once the receiver has them.
        /// </summary>
        void DeleteByProjectId(int projectId);
    }
}
