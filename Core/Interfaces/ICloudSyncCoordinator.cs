using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Project sync with the cloud at a base URL, each call with the user's token.
    /// </summary>
    public interface ICloudSyncCoordinator
    {
        /// <summary>
        /// Raised with each progress message of an operation.
        /// </summary>
        event EventHandler<string> OnOperationStatusChanged;

        /// <summary>
        /// Raised with the percentage done of a download.
        /// </summary>
        event EventHandler<int> OnProgressPercentChanged;

        /// <summary>
        /// Raised when the cloud refuses the token.
        /// </summary>
        event EventHandler OnTokenExpired;

        /// <summary>
        /// Raised with a message when the cloud does not answer.
        /// </summary>
        event EventHandler<string> OnServiceNotAvailable;

        /// <summary>
        /// The token's projects in the cloud.
        /// </summary>
        CloudConnectCompletionStatus GetCloudProjectList(string baseUrl, string token);

        /// <summary>
        /// Imports the project's versions that the local copy lacks; the whole project when there is none.
        /// </summary>
        InsertOperationResult DownloadLatestVersionFromCloud(string baseUrl, string token, Guid project);

        /// <summary>
        /// Sends the project's local changes to the cloud (at the preferences' CloudUrl) as one changeset.
        /// </summary>
        CloudExportStatus ExportChangesetToStudio(int projectId, string projectGuid, string token);

        /// <summary>
        /// Fetches the application binaries of the controllers (their guids) into files.
        /// </summary>
        ImportFileOperationStatus ImportBinaries(string baseUrl, string token, int projectId, List<string> controllers);
    }
}
