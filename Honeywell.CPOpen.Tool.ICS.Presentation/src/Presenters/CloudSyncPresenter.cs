/*
 * Sits between the views and a cloud sync coordinator. Three of the public methods read the cloud
 * base URL from user preferences, check it and the caller's token, and pass the call on. The
 * coordinator's status, progress, token-expired and service-unavailable events are subscribed in
 * the constructor. They are raised again as this presenter's own events, with the presenter as
 * sender. Exceptions from the project list, download and export calls are rethrown when already
 * BaseException and otherwise wrapped in one with a fixed user message. One SyncViewModel, made in
 * the constructor, is handed out by GetSyncViewModel.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using System;
using Honeywell.CPOpen.Tool.ICS.DAL;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class CloudSyncPresenter : ICloudSyncPresenter
    {
        #region Private Variables

        private static string CLOUD_IP = "CloudIpAddress";
        /// <summary>
        /// This key holds the cloud base URL in user preferences. It is looked up at each call
        /// rather than stored in a field.
        /// </summary>
        private static string CLOUD_URL = "CloudUrl";
        private static string CLOUD_TOKEN = "CloudToken";

        private readonly ICloudSyncCoordinator _cloudSyncCoordinator;
        private IUserPreferences _userPreferences;
        private SyncViewModel _syncModel;
        #endregion

        #region Constructor

        /// <summary>
        /// Neither dependency is null-checked, so a null coordinator fails at the first
        /// subscription with NullReferenceException.
        /// </summary>
        public CloudSyncPresenter(ICloudSyncCoordinator syncCoordinator, IUserPreferences userPreferences)
        {
            _cloudSyncCoordinator = syncCoordinator;
            _userPreferences = userPreferences;
            _cloudSyncCoordinator.OnOperationStatusChanged += _syncCoordinator_OnOperationStatusChanged;
            _cloudSyncCoordinator.OnProgressPercentChanged += _syncCoordinator_OnProgressPercentChanged;
            _cloudSyncCoordinator.OnTokenExpired += _syncCoordinator_OnTokenExpired;
            _cloudSyncCoordinator.OnServiceNotAvailable += _syncCoordinator_OnServiceNotAvailable;
            _syncModel = new SyncViewModel();
        }
       
        #endregion

        #region Events

        public event EventHandler<string> OnImportSyncProgress;
        public event EventHandler<int> OnProgressPercentChanged;
        public event EventHandler OnTokenExpired;
        public event EventHandler<string> OnServiceNotAvailable;

        #endregion

        #region Public Methods

        public CloudConnectCompletionStatus GetCloudProjectList(string token)
        {
            try
            {
                // Starts from a completed result, so the early-return path only flips IsCompleted
                // and adds the message. When URL and token are present, this result is replaced by
                // the coordinator's.
                var result = new CloudConnectCompletionStatus
                {
                    IsCompleted = true,
                };

                string cloundBaseUrl = _userPreferences.GetValue<String>(CLOUD_URL)  ;
                if (string.IsNullOrEmpty(cloundBaseUrl) || string.IsNullOrEmpty(token))
                {
                    result.IsCompleted = false;
                    result.ErrorMessages.Add("URL or TOKEN is not valid");
                    return result;
                }
                result = _cloudSyncCoordinator.GetCloudProjectList(cloundBaseUrl , token);

                return result;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The new BaseException carries the caught exception's message and inner
                // exception, plus a fixed text for the user.
                throw new BaseException(ex.Message, ex.InnerException, "Operation failed.Try again later");
            }
        }

        public SyncViewModel GetSyncViewModel()
        {
            return _syncModel;
        }

        /// <summary>
        /// Checks URL and token before parsing projectGuid, so an empty token is reported in the
        /// result even when the GUID is bad.
        /// </summary>
        public InsertOperationResult SyncFromCloud(string projectGuid, string token)
        {
            try
            {
                var result = new InsertOperationResult
                {
                    IsCompleted = true,
                };

                string cloundBaseUrl = _userPreferences.GetValue<String>(CLOUD_URL);
                if (string.IsNullOrEmpty(cloundBaseUrl) || string.IsNullOrEmpty(token))
                {
                    result.IsCompleted = false;
                    result.ErrorMessages.Add("URL or TOKEN is not valid");
                    return result;
                }

                // Guid.Parse throws FormatException or ArgumentNullException for a malformed or
                // null projectGuid, and the general catch below turns that into a BaseException.
                result = _cloudSyncCoordinator.DownloadLatestVersionFromCloud(cloundBaseUrl, token, Guid.Parse(projectGuid));
                return result;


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
        /// Unlike the other cloud calls, this passes projectId, projectGuid and token straight to
        /// the coordinator, with no preference lookup or token check.
        /// </summary>
        public CloudExportStatus ExportLatestChangeset(int projectId, string projectGuid, string token)
        {
            try
            {    
                return _cloudSyncCoordinator.ExportChangesetToStudio(projectId, projectGuid, token);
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
        /// Has no try block, so coordinator exceptions reach the caller unwrapped. An empty URL or
        /// token returns Failure without calling the coordinator.
        /// </summary>
        public ImportFileOperationStatus ImportBinaries(string token, int projectId, System.Collections.Generic.List<string> selectedControllers)
        {
            string cloundBaseUrl = _userPreferences.GetValue<String>(CLOUD_URL);
            if (string.IsNullOrEmpty(cloundBaseUrl) || string.IsNullOrEmpty(token))
            {
                return ImportFileOperationStatus.Failure;
            }
            return _cloudSyncCoordinator.ImportBinaries(cloundBaseUrl,token, projectId, selectedControllers);
          
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The four handlers below only forward the coordinator's arguments to the matching raise
        /// method, so subscribers see this presenter as sender instead of the coordinator.
        /// </summary>
        private void _syncCoordinator_OnOperationStatusChanged(object sender, string result)
        {
            ImportSycnProgress(result);
        }

        private void _syncCoordinator_OnProgressPercentChanged(object sender, int percent)
        {
            ProgressPercentChanged(percent);
        }
       
        private void _syncCoordinator_OnTokenExpired(object sender, EventArgs e)
        {
            TokenExpired();
        }

        private void _syncCoordinator_OnServiceNotAvailable(object sender, string message)
        {
            ServiceNotAvailable(message);
        }

        /// <summary>
        /// The raise methods are protected virtual so a subclass can change how events go out. Each
        /// one does nothing when no handler is subscribed.
        /// </summary>
        protected virtual void ImportSycnProgress(string status)
        {
            if (OnImportSyncProgress != null)
            {
                OnImportSyncProgress(this, status);
            }
        }

        protected virtual void ProgressPercentChanged(int percent)
        {
            if (OnProgressPercentChanged != null)
            {
                OnProgressPercentChanged(this, percent);
            }
        }

        protected virtual void TokenExpired()
        {
            if (OnTokenExpired != null)
            {
                // Sends null as the EventArgs, so handlers of OnTokenExpired get no argument
                // object.
                OnTokenExpired(this, null);
            }
        }
        protected virtual void ServiceNotAvailable(string message)
        {
            if (OnServiceNotAvailable != null)
            {
                OnServiceNotAvailable(this, message);
            }
        }
        #endregion
    }
}
