/*
 * Builds the outgoing changeset for one project from three injected services. It loads the
 * project, reads its version record, and wraps the project's tracked changes, mapped to changeset
 * items, with the project guid and both version ids. Each call reads the services afresh and keeps
 * no state between calls.
 */
using System;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync
{
    /// <summary>
    /// Makes the changeset of a project's local changes, based on the server version it was last synced to.
    /// </summary>
    public class ChangesetDataRetriever : IChangesetDataRetriever
    {
        private readonly IObjectMapperForSync _objectMapperForSync;

        private readonly IChangeTrackingService _changeTrackingService;

        private readonly IProjectService _projectService;

        public ChangesetDataRetriever(IObjectMapperForSync objectMapperForSync, IChangeTrackingService changeTrackingService, IProjectService projectService)
        {
            _objectMapperForSync = objectMapperForSync;
            _changeTrackingService = changeTrackingService;
            _projectService = projectService;
        }

        public Changeset GetChangeset(int projectId)
        {
            var project = _projectService.GetById(projectId);
            // An unknown project id throws here instead of giving an empty changeset.
            if (project == null)
            {
                throw new ArgumentException(string.Format("no project {0}", projectId));
            }

            // With no version record, the local version id is null and the server version id is 0,
            // so a project that was never synced sends 0 as its base version. Guid.Parse throws
            // FormatException when the stored guid is not in guid form.
            var version = _projectService.GetProjectVersion(projectId);
            return new Changeset
            {
                ProjectId = Guid.Parse(project.Guid),
                ProjectLocalVersionId = version == null ? null : version.CurrentVersionId,
                ProjectServerVersionId = version == null ? 0 : version.CloudVersionId,
                ChangesetItems = _objectMapperForSync.MapToChangesetItems(_changeTrackingService.GetByProjectId(projectId))
            };
        }
    }
}
