using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The projects in the database and the server version each was synced to.
    /// </summary>
    public interface IProjectService
    {
        /// <summary>
        /// The project, or null.
        /// </summary>
        Project GetById(int projectId);

        /// <summary>
        /// The id of the project with the guid; 0 when there is none.
        /// </summary>
        int GetIdByGuid(string projectGuid);

        /// <summary>
        /// The project's version record, or null when it was never synced.
        /// </summary>
        ProjectVersion GetProjectVersion(int projectId);

        /// <summary>
        /// Records the server version the project was synced to and marks it synced now.
        /// </summary>
        void SetSynced(int projectId, int serverVersionId, string localVersionId);
    }
}
