/*
 * Drives project sync with a remote engineering tool, reached by address and passcode. It pulls
 * changesets and applies them locally, pushes locally tracked changes, and fetches controller
 * binaries, which ControllerBinaryStore saves and returns a path for. Every step reports a
 * readable message through OnOperationStatusChanged. HttpRequestException is caught, and Describe
 * logs it and turns it into a user message, which the methods return as a result instead of
 * throwing. Other exceptions propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync
{
    /// <summary>
    /// Project sync with the desktop engineering tool: imports its versions, exports the local changes, fetches
    /// controllers' binaries, telling each step through OnOperationStatusChanged.
    /// </summary>
    public class SyncCoordinator : ISyncCoordinator
    {
        private readonly IStudioClientAdapter _studioClientAdapter;

        private readonly IChangesetDataUpdater _changesetDataUpdater;

        private readonly IChangesetDataRetriever _changesetDataRetriever;

        private readonly IProjectService _projectService;

        private readonly IChangeTrackingService _changeTrackingService;

        /// <summary>
        /// Created here rather than injected, so every coordinator saves binaries through its own
        /// store instance.
        /// </summary>
        private readonly ControllerBinaryStore _binaryStore = new ControllerBinaryStore();

        public SyncCoordinator(IStudioClientAdapter studioClientAdapter, IChangesetDataUpdater changesetDataUpdater, IChangesetDataRetriever changesetDataRetriever,
            IProjectService projectService, IChangeTrackingService changeTrackingService)
        {
            _studioClientAdapter = studioClientAdapter;
            _changesetDataUpdater = changesetDataUpdater;
            _changesetDataRetriever = changesetDataRetriever;
            _projectService = projectService;
            _changeTrackingService = changeTrackingService;
        }

        /// <summary>
        /// Raised with a plain text message at each step and on each failure. Nothing is raised
        /// when there are no subscribers.
        /// </summary>
        public event EventHandler<string> OnOperationStatusChanged;

        /// <summary>
        /// Incremental import: it asks only for changes newer than the locally stored cloud version
        /// of this project.
        /// </summary>
        public InsertOperationResult DownloadLatestVersionFromStudio(string ipAddress, string passcode, int projectId)
        {
            var project = _projectService.GetById(projectId);
            // The version is read only when the project exists. A missing project sends Guid.Empty
            // and version 0, so the query carries no known project.
            var version = project == null ? null : _projectService.GetProjectVersion(projectId);
            return Import(ipAddress, passcode, new SyncQuery
            {
                ProjectId = project == null ? Guid.Empty : Guid.Parse(project.Guid),
                LastSyncedServerVersionId = version == null ? 0 : version.CloudVersionId
            }, false);
        }

        /// <summary>
        /// Whole import: an empty query, and whole set to true, so the local project is removed
        /// before the received changeset is applied.
        /// </summary>
        public InsertOperationResult FullDownloadFromStudioInCaseOfSyncOrReimportFailure(string ipAddress, string passcode)
        {
            return Import(ipAddress, passcode, new SyncQuery(), true);
        }

        /// <summary>
        /// Sends every locally tracked change of the project in one changeset.
        /// </summary>
        public ExportResult ExportChangesetToStudio(string ipAddress, string passcode, int projectId)
        {
            var result = new ExportResult();
            var changeset = _changesetDataRetriever.GetChangeset(projectId);
            result.ChangesetItemsCount = changeset.ChangesetItems.Count;
            Status(string.Format("Sending {0} changed items to the engineering tool at {1}", result.ChangesetItemsCount, ipAddress));
            try
            {
                var number = _studioClientAdapter.ExportChangeset(ipAddress, passcode, changeset);
                // Tracking rows are cleared only after the export call returns, so a failed send
                // keeps them for the next attempt.
                _changeTrackingService.DeleteByProjectId(projectId);
                result.IsCompleted = true;
                Status(string.Format("The engineering tool keeps the changes as changeset {0}", number));
            }
            catch (HttpRequestException ex)
            {
                // Only one message is added, which is why the status repeats ErrorMessages[0].
                result.ErrorMessages.Add(Describe(ex, ipAddress));
                Status(result.ErrorMessages[0]);
            }

            return result;
        }

        /// <summary>
        /// Asks the tool for details of the requested controllers, then downloads and saves each
        /// binary one at a time.
        /// </summary>
        public ImportFileOperationStatus GetBinaryFiles(string ipAddress, int projectId, IList<string> controllerList, string passcode)
        {
            Status(string.Format("Fetching the binaries of {0} controllers from {1}", controllerList.Count, ipAddress));
            try
            {
                var details = _studioClientAdapter.GetBinaryDetails(ipAddress, passcode, controllerList);
                foreach (var detail in details)
                {
                    // Each binary is saved before the next is fetched, so a failure partway leaves
                    // the earlier files saved.
                    var path = _binaryStore.Save(detail, _studioClientAdapter.GetBinary(ipAddress, passcode, detail.ControllerGuid));
                    Status(string.Format("{0}: {1} bytes of {2} in {3}", detail.ControllerName, detail.BinaryFileSize, detail.BinaryDate, path));
                }

                // Success needs a detail for every requested controller. For example, 3 requested
                // and 2 returned gives Failure, even though both binaries were saved.
                return details.Count == controllerList.Count ? ImportFileOperationStatus.Success : ImportFileOperationStatus.Failure;
            }
            catch (HttpRequestException ex)
            {
                Status(Describe(ex, ipAddress));
                return ImportFileOperationStatus.Failure;
            }
        }

        /// <summary>
        /// Fetches first and deletes later. A connection failure therefore returns before any local
        /// data is touched.
        /// </summary>
        private InsertOperationResult Import(string ipAddress, string passcode, SyncQuery query, bool whole)
        {
            Status(string.Format("Connecting to the engineering tool at {0}", ipAddress));
            Changeset changeset;
            try
            {
                changeset = _studioClientAdapter.GetChangeset(ipAddress, passcode, query);
            }
            catch (HttpRequestException ex)
            {
                var failed = new InsertOperationResult();
                failed.ErrorMessages.Add(Describe(ex, ipAddress));
                Status(failed.ErrorMessages[0]);
                return failed;
            }

            Status(string.Format("Received version {0} of project {1} with {2} changed items", changeset.ProjectServerVersionId, changeset.ProjectId, changeset.ChangesetItems.Count));
            if (whole)
            {
                Status("Removing the local copy of the project");
                // The project removed is the one the received changeset names, not the one in the
                // query, which is empty on a whole import.
                _changesetDataUpdater.DeleteProject(changeset.ProjectId);
            }

            // Applying the changeset reports its own success and errors, and the status message
            // repeats them.
            var result = _changesetDataUpdater.Update(changeset);
            Status(result.IsCompleted ? "Import completed" : "Import failed: " + string.Join(" ", result.ErrorMessages));
            return result;
        }

        /// <summary>
        /// Logs the failure, then chooses a message. 401 gets a passcode message. No status code
        /// means no response was received. Any other code is shown as a number, for example
        /// "answered 500".
        /// </summary>
        private static string Describe(HttpRequestException ex, string ipAddress)
        {
            Logger.Error("Sync", () => string.Format("Engineering tool at {0}: {1}", ipAddress, ex.Message));
            if (ex.StatusCode == HttpStatusCode.Unauthorized)
            {
                return "The engineering tool refused the passcode.";
            }

            return ex.StatusCode == null
                ? string.Format("The engineering tool at {0} does not answer.", ipAddress)
                : string.Format("The engineering tool answered {0}.", (int) ex.StatusCode);
        }

        private void Status(string message)
        {
            OnOperationStatusChanged?.Invoke(this, message);
        }
    }
}
