/*
 * Looks up projects by id or Guid and records a sync. SetSynced creates or updates the project's
 * ProjectVersion row with the server and local version ids, then marks the project itself as
 * synced with the current time. Version rows are read through their own repository, obtained in
 * Versions.
 */
using System;
using System.Globalization;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The projects in the database and the server version each was synced to.
    /// </summary>
    public class ProjectService : RepositoryService<Project>, IProjectService
    {
        public Project GetById(int projectId)
        {
            return Query().Where(x => x.Id == projectId).FirstOrDefault();
        }

        public int GetIdByGuid(string projectGuid)
        {
            var project = Query().Where(x => x.Guid == projectGuid).FirstOrDefault();
            // 0 stands for no project with that Guid.
            return project == null ? 0 : project.Id;
        }

        public ProjectVersion GetProjectVersion(int projectId)
        {
            return Versions().Where(x => x.ProjectId == projectId).FirstOrDefault();
        }

        public void SetSynced(int projectId, int serverVersionId, string localVersionId)
        {
            var version = GetProjectVersion(projectId);
            var isNew = version == null;
            version = version ?? new ProjectVersion { ProjectId = projectId };
            version.CloudVersionId = serverVersionId;
            // Without a local version id a new Guid string is used, so CurrentVersionId is never
            // left empty.
            version.CurrentVersionId = string.IsNullOrEmpty(localVersionId) ? Guid.NewGuid().ToString() : localVersionId;
            // Whether a version row was found earlier decides between insert and update.
            if (isNew)
            {
                Versions().Insert(version, false);
            }
            else
            {
                Versions().Update(version, null);
            }

            // Precondition: the project row exists. For an unknown id GetById gives null, and the
            // next line throws NullReferenceException.
            var project = GetById(projectId);
            project.IsSynced = 1;
            // The "s" format with invariant culture gives local time as yyyy-MM-ddTHH:mm:ss, with
            // no offset.
            project.LastSyncedDateTime = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            Query().Update(project, null);
        }

        private static IRepository<ProjectVersion> Versions()
        {
            return InversionOfControlWrapper.GetInstance().Create<IRepository<ProjectVersion>>();
        }
    }
}
