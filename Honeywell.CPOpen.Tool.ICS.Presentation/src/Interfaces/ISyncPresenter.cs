namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Core.Sync;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Moves project data and controller binary files between this tool and the engineering studio
    /// at the given address, using the passcode on each call.
    /// </summary>
    public interface ISyncPresenter
    {
        /// <summary>
        /// Gets the synchronize view model.
        /// </summary>
        /// <returns>SyncViewModel object</returns>
        SyncViewModel GetSyncViewModel();

        /// <summary>
        /// Synchronizes the specified ip address.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="passcode">The passcode.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>InsertOperationResult object</returns>
        InsertOperationResult SyncFromStudio(string ipAddress, string passcode, int projectId = 0);

        /// <summary>
        /// Exports the latest changeset.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="passcode">The passcode.</param>
        /// <returns>ExportResult object</returns>
        ExportResult ExportLatestChangeset(string ipAddress, int projectId, string passcode);

        /// <summary>
        /// Gets the binary files.
        /// </summary>
        /// <param name="ipAdress">The ip adress.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="controllerList">The controller list.</param>
        /// <param name="passcode">The passcode.</param>
        /// <returns>ImportFileOperationStatus object</returns>
        ImportFileOperationStatus GetBinaryFiles(string ipAdress, int projectId, IList<string> controllerList, string passcode);

        /// <summary>
        /// Occurs when [on import sycn progress].
        /// </summary>
        event EventHandler<string> OnImportSycnProgress;

        /// <summary>
        /// Imports all from studio in case of failure.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="passcode">The passcode.</param>
        /// <returns>InsertOperationResult object</returns>
        InsertOperationResult ImportAllFromStudioInCaseOfFailure(string ipAddress, string passcode);


    }
}
