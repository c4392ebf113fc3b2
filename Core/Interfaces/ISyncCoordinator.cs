using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Project sync with the desktop engineering tool at an address, each call with the tool's passcode.
    /// </summary>
    public interface ISyncCoordinator
    {
        /// <summary>
        /// Raised with each progress message of an operation.
        /// </summary>
        event EventHandler<string> OnOperationStatusChanged;

        /// <summary>
        /// Imports the tool's versions that the local project lacks; the whole project when projectId names none.
        /// </summary>
        InsertOperationResult DownloadLatestVersionFromStudio(string ipAddress, string passcode, int projectId);

        /// <summary>
        /// Removes the local copy of the tool's project and imports it whole.
        /// </summary>
        InsertOperationResult FullDownloadFromStudioInCaseOfSyncOrReimportFailure(string ipAddress, string passcode);

        /// <summary>
        /// Sends the project's local changes to the tool as one changeset.
        /// </summary>
        ExportResult ExportChangesetToStudio(string ipAddress, string passcode, int projectId);

        /// <summary>
        /// Fetches the application binaries of the controllers (their guids) into files.
        /// </summary>
        ImportFileOperationStatus GetBinaryFiles(string ipAddress, int projectId, IList<string> controllerList, string passcode);
    }
}
