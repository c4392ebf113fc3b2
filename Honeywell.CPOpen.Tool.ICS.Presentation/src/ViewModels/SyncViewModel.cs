/*
 * Carries user, project, download and sync-status values for binding, and each public property
 * raises PropertyChanged with its own name when set. Most properties read and write a private
 * auto-property. OperationStatus instead uses a public field that starts with a connecting
 * message, so a view shows that text before any status is assigned.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region using
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    #endregion

    /// <summary>
    /// The class provides the status which needs to be shown
    /// </summary>
    public class SyncViewModel : INotifyPropertyChanged
    {
        #region // - - - - - - -  declarations- - - - - - - - - - - - - ****
        /// <summary>
        /// These backing members are private auto-properties rather than fields. Each compiles to a
        /// hidden field plus accessors, and the public properties below read and write them just as
        /// they would fields.
        /// </summary>
        private string _userName { get; set; }
        private string _userId { get; set; }
        private string _projectId { get; set; }
        private string _projectGuid { get; set; }
        private string _projectName { get; set; }
        private string _projectDescription { get; set; }
        private string _projectLatestVersionId { get; set; }
        private string _downloadStatus { get; set; }
        private string _syncTimeStamps { get; set; }
        /// <summary>
        /// Defaults to false, so IsSynced reads false until its setter assigns a value.
        /// </summary>
        private bool _isSynced { get; set; }
        #endregion // - - - - - - -  declarations ends here   - - - - - - - - ****

        public string OperationStatus
        {
            get
            {
                // Returns the initial connecting message until a value is assigned.
                return _status;
            }
            set
            {
                // Because _status is public, writing it directly changes what this getter returns
                // without raising PropertyChanged; only this setter notifies.
                _status = value;
                OnPropertyChanged();
            }
        }

        #region // - - - - - - -  properties - - - - - - - - - - - - - - ****
        /// <summary>
        /// The operation status.
        /// </summary>
        public string _status = "Connecting...It may take a few minutes, please wait...";
        #endregion // - - - - - - -  properties ends here - - - - - - - - -****

        /// <summary>
        /// Field initializers, including the _status message, run before this empty body, so a new
        /// instance already reports that message.
        /// </summary>
        public SyncViewModel() { }

        public string Username
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnPropertyChanged();
            }
        }

        public string UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                OnPropertyChanged();
            }
        }

        public string ProjectId
        {
            get { return _projectId; }
            set
            {
                _projectId = value;
                OnPropertyChanged();
            }
        }
        public string ProjectGuid
        {
            get { return _projectGuid; }
            set
            {
                _projectGuid = value;
                OnPropertyChanged();
            }
        }
        public string ProjectName
        {
            get { return _projectName; }
            set
            {
                _projectName = value;
                OnPropertyChanged();
            }
        }

        public string ProjectDescription
        {
            get { return _projectDescription; }
            set
            {
                _projectDescription = value;
                OnPropertyChanged();
            }
        }

        public string ProjectLatestVersionId
        {
            get { return _projectLatestVersionId; }
            set
            {
                _projectLatestVersionId = value;
                OnPropertyChanged();
            }
        }

        public string DownloadStatus
        {
            get { return _downloadStatus; }
            set
            {
                _downloadStatus = value;
                OnPropertyChanged();
            }
        }
        public string SyncTimeStamps
        {
            get { return _syncTimeStamps; }
            set
            {
                _syncTimeStamps = value;
                OnPropertyChanged();
            }
        }

        public bool IsSynced
        {
            get { return _isSynced; }
            set
            {
                _isSynced = value;
                OnPropertyChanged();
            }
        }
        #region // - - - - - - -  Implementation - - - - - - - - - - - - - ****
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so outside code can raise a notification for any property, for
        /// example OnPropertyChanged("OperationStatus") after assigning _status directly. The
        /// handler is copied to a local first so that the null test and the call use the same
        /// delegate.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // - - - - - - -  Implementation ends here - - - - - - - -****
    }
}
