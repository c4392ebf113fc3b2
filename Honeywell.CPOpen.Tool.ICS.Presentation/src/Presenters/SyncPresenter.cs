namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Core.Sync;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
    using Presentation.Interfaces;
    using Presentation.ViewModels;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class SyncPresenter
    /// </summary>
    public class SyncPresenter : ISyncPresenter
    {
        /// <summary>
        /// Whose API is used for invoking all the sync related methods.
        /// </summary>
        private readonly ISyncCoordinator _syncCoordinator;

        /// <summary>
        /// Model for maintaining Sync Properties.
        /// </summary>
        /// <value>The sync model.</value>
        private SyncViewModel _syncModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncPresenter"/> class.
        /// </summary>
        /// <param name="syncCoordinator">Sync coordinator instance.</param>
        public SyncPresenter(ISyncCoordinator syncCoordinator)
        {
            // A null coordinator fails at the next line with a NullReferenceException, because the
            // handler is attached straight away.
            _syncCoordinator = syncCoordinator;

            // The coordinator keeps a reference to this presenter for as long as the subscription
            // lasts, and this class never unsubscribes. Every status string the coordinator raises
            // is passed on through OnImportSycnProgress.
            _syncCoordinator.OnOperationStatusChanged += _syncCoordinator_OnOperationStatusChanged;

            // A single view model is created per presenter, and GetSyncViewModel always hands back
            // this same instance.
            _syncModel = new SyncViewModel();
        }

        /// <summary>
        /// Syncs the coordinator on status changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="result">The result.</param>
        private void _syncCoordinator_OnOperationStatusChanged(object sender, string result)
        {
            // Status text is forwarded unchanged. Nothing is raised if no one has subscribed to
            // OnImportSycnProgress.
            ImportSycnProgress(result);
        }

        /// <summary>
        /// Gets the sync view model.
        /// </summary>
        /// <returns>SyncViewModel.</returns>
        public SyncViewModel GetSyncViewModel()
        {
            return _syncModel;
        }

        /// <summary>
        /// Used to sync from studio
        /// </summary>
        public InsertOperationResult SyncFromStudio(string ipAddress, string passcode, int projectId)
        {
            // BaseException is rethrown as is so its own user message survives. Any other
            // exception becomes a BaseException carrying the fixed message "Operation failed.Try
            // again later".
            try
            {
                return _syncCoordinator.DownloadLatestVersionFromStudio(ipAddress, passcode, projectId);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            { throw new BaseException(ex.Message, ex.InnerException, "Operation failed.Try again later"); }
        }

        /// <summary>
        /// Used for import all data from studio when sync or reimport failed.
        /// </summary>
        /// <returns>InsertOperationResult</returns>
        public InsertOperationResult ImportAllFromStudioInCaseOfFailure(string ipAddress, string passcode)
        {
            try
            {
                // This uses the same error handling as SyncFromStudio. Only the address and
                // passcode are passed here, with no project id.
                return _syncCoordinator.FullDownloadFromStudioInCaseOfSyncOrReimportFailure(ipAddress, passcode);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BaseException(ex.Message, ex.InnerException, "Operation failed.Try again later");
            }
        }

        /// <summary>
        /// Exports the latest change set.
        /// </summary>
        public ExportResult ExportLatestChangeset(string ipAddress, int projectId, string passcode)
        {
            try
            {
                // The coordinator takes the passcode before the project id, which is the reverse
                // of this method's parameter order.
                return _syncCoordinator.ExportChangesetToStudio(ipAddress, passcode, projectId);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BaseException(ex.Message, ex.InnerException, "Operation failed.Try again later");
            }
        }


        /// <summary>
        /// Gets the binary files.
        /// </summary>
        public ImportFileOperationStatus GetBinaryFiles(string ipAdress, int projectId, IList<string> controllerList, string passcode)
        {
            try
            {
                // The controller list goes to the coordinator as given; this method neither checks
                // nor copies it.
                return _syncCoordinator.GetBinaryFiles(ipAdress, projectId, controllerList, passcode);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BaseException(ex.Message, ex.InnerException, "Operation failed.Try again later");
            }
        }

        /// <summary>
        /// On import sycn progress.
        /// </summary>
        public event EventHandler<string> OnImportSycnProgress;

        /// <summary>
        /// Imports the sycn progress.
        /// </summary>
        /// <param name="status">The status.</param>
        protected virtual void ImportSycnProgress(string status)
        {
            // The handler is invoked only when at least one subscriber is attached.
            if (OnImportSycnProgress != null)
            {
                OnImportSycnProgress(this, status);
            }
        }
    }
}
