/*
 * Synchronises projects with the cloud by passing every cloud request through Call and every
 * result through the sync services. Call turns HTTP failures and timeouts into error messages plus
 * the OnTokenExpired or OnServiceNotAvailable event. Downloading reads the local version record so
 * it asks only for changes after the last cloud version. It then hands them to the changeset
 * updater, which also records the new versions. Exporting builds the changeset from tracked
 * changes and clears them only after the cloud accepts it. Fetching binaries gets the details
 * first, then each file, and saves each one through the binary store.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync
{
    /// <summary>
    /// Project sync with the cloud over the changeset path of the engineering-tool sync: lists the token's
    /// projects, imports a project's versions, exports the local changes, fetches controllers' binaries. A refused
    /// token raises OnTokenExpired, a cloud that does not answer OnServiceNotAvailable.
    /// </summary>
    public class CloudSyncCoordinator : ICloudSyncCoordinator
    {
        /// <summary>
        /// Key of the user preference holding the cloud base URL. Only the export reads it; the
        /// other methods take the base URL as an argument.
        /// </summary>
        private const string CloudUrl = "CloudUrl";

        private readonly ICloudAdapter _cloudAdapter;

        private readonly IChangesetDataUpdater _changesetDataUpdater;

        private readonly IChangesetDataRetriever _changesetDataRetriever;

        private readonly IProjectService _projectService;

        private readonly IChangeTrackingService _changeTrackingService;

        private readonly IUserPreferences _userPreferences;

        /// <summary>
        /// Created here rather than injected. It resolves its controller handler from the container
        /// when this coordinator is constructed.
        /// </summary>
        private readonly ControllerBinaryStore _binaryStore = new ControllerBinaryStore();

        public CloudSyncCoordinator(ICloudAdapter cloudAdapter, IChangesetDataUpdater changesetDataUpdater, IChangesetDataRetriever changesetDataRetriever,
            IProjectService projectService, IChangeTrackingService changeTrackingService, IUserPreferences userPreferences)
        {
            _cloudAdapter = cloudAdapter;
            _changesetDataUpdater = changesetDataUpdater;
            _changesetDataRetriever = changesetDataRetriever;
            _projectService = projectService;
            _changeTrackingService = changeTrackingService;
            _userPreferences = userPreferences;
        }

        /// <summary>
        /// Raised synchronously on the caller's thread with a text meant for the user.
        /// </summary>
        public event EventHandler<string> OnOperationStatusChanged;

        /// <summary>
        /// Raised only while downloading, with 0, 50 and 100.
        /// </summary>
        public event EventHandler<int> OnProgressPercentChanged;

        public event EventHandler OnTokenExpired;

        public event EventHandler<string> OnServiceNotAvailable;

        public CloudConnectCompletionStatus GetCloudProjectList(string baseUrl, string token)
        {
            var result = new CloudConnectCompletionStatus();
            Status(string.Format("Connecting to the cloud at {0}", baseUrl));
            // Projects is assigned only when the call succeeds; otherwise it keeps its empty
            // initial list.
            Call(() => result.Projects = _cloudAdapter.GetProjects(baseUrl, token), result.ErrorMessages);
            // Completion means only that Call added no error message.
            result.IsCompleted = result.ErrorMessages.Count == 0;
            return result;
        }

        public InsertOperationResult DownloadLatestVersionFromCloud(string baseUrl, string token, Guid project)
        {
            var result = new InsertOperationResult();
            // With no version record the download asks after version 0, that is, for everything.
            // With CloudVersionId 7 it asks after=7.
            var version = _projectService.GetProjectVersion(_projectService.GetIdByGuid(project.ToString()));
            Status(string.Format("Downloading project {0} from the cloud", project));
            Progress(0);
            CloudChangeset changeset = null;
            // On failure the result carries Call's message with IsCompleted false, and progress
            // stops at 0.
            if (!Call(() => changeset = _cloudAdapter.GetChangeset(baseUrl, token, project, version == null ? 0 : version.CloudVersionId), result.ErrorMessages))
            {
                return result;
            }

            Progress(50);
            Status(string.Format("Received version {0} with {1} changed items", changeset.ProjectVersionId, changeset.ChangesetItems.Count));
            // The cloud's ProjectVersionId becomes the server version and ProjectUniqueVersionId
            // becomes the local version text. The updater stores both when it marks the project
            // synced, so the next download asks after this version.
            result = _changesetDataUpdater.Update(new Changeset
            {
                ProjectId = changeset.ProjectId,
                ProjectServerVersionId = changeset.ProjectVersionId,
                ProjectLocalVersionId = changeset.ProjectUniqueVersionId.ToString(),
                ChangesetItems = changeset.ChangesetItems
            });
            Progress(100);
            Status(result.IsCompleted ? "Download completed" : "Download failed: " + string.Join(" ", result.ErrorMessages));
            return result;
        }

        public CloudExportStatus ExportChangesetToStudio(int projectId, string projectGuid, string token)
        {
            var result = new CloudExportStatus();
            // An unknown project id throws ArgumentException from the retriever. Call does not
            // catch that exception.
            var changeset = _changesetDataRetriever.GetChangeset(projectId);
            result.ChangesetItemsCount = changeset.ChangesetItems.Count;
            Status(string.Format("Sending {0} changed items of project {1} to the cloud", result.ChangesetItemsCount, projectGuid));
            CloudExportResult exported = null;
            // The URL comes from preferences, not from an argument; projectGuid is used only in
            // the status text.
            if (Call(() => exported = _cloudAdapter.ExportChangeset(_userPreferences.GetValue<string>(CloudUrl), token, changeset), result.ErrorMessages))
            {
                // Tracked changes are cleared only after the cloud accepts them. A failed export
                // keeps them for the next attempt.
                _changeTrackingService.DeleteByProjectId(projectId);
                result.ProjectVersionId = exported.ProjectVersionId;
                result.IsCompleted = true;
                Status(string.Format("The cloud keeps the changes as version {0}", exported.ProjectVersionId));
            }

            return result;
        }

        public ImportFileOperationStatus ImportBinaries(string baseUrl, string token, int projectId, List<string> controllers)
        {
            Status(string.Format("Fetching the binaries of {0} controllers from the cloud", controllers.Count));
            var fetched = 0;
            // Error messages go to a list that is not kept, but Call still raises its events.
            Call(() =>
            {
                foreach (var detail in _cloudAdapter.GetBinaryDetails(baseUrl, token, controllers))
                {
                    // Each binary is downloaded and saved before the next one is requested.
                    var path = _binaryStore.Save(detail, _cloudAdapter.GetBinary(baseUrl, token, detail.ControllerGuid));
                    Status(string.Format("{0}: {1} bytes of {2} in {3}", detail.ControllerName, detail.BinaryFileSize, detail.BinaryDate, path));
                    fetched++;
                }
            }, new List<string>());
            // For example, if 3 controllers are asked for and only 2 are saved, the result is
            // Failure. Files saved before a failure stay on disk.
            return fetched == controllers.Count ? ImportFileOperationStatus.Success : ImportFileOperationStatus.Failure;
        }

        /// <summary>
        /// Runs the cloud call; on a refusal or no answer, raises its event, keeps its message and tells false.
        /// </summary>
        private bool Call(Action call, List<string> errorMessages)
        {
            try
            {
                call();
                return true;
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                // Only HTTP failures and timeouts are caught here; HttpClient reports a timeout as
                // TaskCanceledException. All other exceptions propagate to the caller.
                Logger.Error("CloudSync", () => "Cloud call failed: " + ex.Message);
                // StatusCode is null when no response arrived, for example on a timeout or a
                // refused connection.
                var status = (ex as HttpRequestException)?.StatusCode;
                if (status == HttpStatusCode.Unauthorized)
                {
                    // A 401 answer means the token was refused, so the caller is asked to sign in
                    // again.
                    errorMessages.Add("The cloud token has expired; sign in again.");
                    OnTokenExpired?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // For example, a 500 answer gives "The cloud answered 500.", while no answer
                    // gives the not-available text.
                    errorMessages.Add(status == null ? "The cloud service is not available." : string.Format("The cloud answered {0}.", (int) status));
                    // The event carries the message just added.
                    OnServiceNotAvailable?.Invoke(this, errorMessages[errorMessages.Count - 1]);
                }

                return false;
            }
        }

        private void Status(string message)
        {
            OnOperationStatusChanged?.Invoke(this, message);
        }

        private void Progress(int percent)
        {
            OnProgressPercentChanged?.Invoke(this, percent);
        }
    }
}
