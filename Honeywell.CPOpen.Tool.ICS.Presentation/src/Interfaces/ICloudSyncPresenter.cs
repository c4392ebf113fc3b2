using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Defines the interface for the cloud sync presenter
    /// </summary>
    public interface ICloudSyncPresenter
    {
        /// <summary>
        /// Gets the sync view model.
        /// </summary>
        SyncViewModel GetSyncViewModel();

        /// <summary>
        /// Authenticates the specified token.
        /// </summary>
        /// <param name="token">The token.</param>
        CloudConnectCompletionStatus GetCloudProjectList(string token);

        /// <summary>
        /// Syncs from cloud.
        /// </summary>
        /// <param name="projectGuid">The project unique identifier.</param>
        /// <param name="token">The token.</param>
        InsertOperationResult SyncFromCloud(string projectGuid, string token);

        /// <summary>
        /// Exports the latest changeset.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="projectGuid">The project unique identifier.</param>
        /// <param name="token">The token.</param>
        CloudExportStatus ExportLatestChangeset(int projectId,string projectGuid, string token);

        /// <summary>
        /// Imports the binaries.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="selectedControllers">The selected controllers.</param>
        ImportFileOperationStatus ImportBinaries(string token, int projectId, List<string> selectedControllers);

        /// <summary>
        /// Occurs when [on import synchronize progress].
        /// </summary>
        event System.EventHandler<string> OnImportSyncProgress;

        /// <summary>
        /// Occurs when [on progress percent changed].
        /// </summary>
        event System.EventHandler<int> OnProgressPercentChanged;

        /// <summary>
        /// Occurs when [on token expired].
        /// </summary>
        event System.EventHandler OnTokenExpired;

        /// <summary>
        /// Occurs when [on service not available].
        /// </summary>
        event System.EventHandler<string> OnServiceNotAvailable;
    }
}
