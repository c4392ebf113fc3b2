/*
 * Holds the display strings for one controller and announces each change through
 * INotifyPropertyChanged so bound views refresh. Each public property wraps one private string
 * field. Its setter stores the value and then calls OnPropertyChanged, which takes the property
 * name from the calling setter and raises PropertyChanged with it. No values are derived or
 * checked here, and every field stays null until something assigns it.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region using
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    #endregion 

    /// <summary>
    /// The class provides the controller properties which need to be shown
    /// </summary>
    public class ControllerPropertiesViewModel : INotifyPropertyChanged
    {
        #region // - - - - - - -  declarations- - - - - - - - 
        /// <summary>
        /// Backing store for the properties below, one field per property. All of them start as
        /// null, so anything bound before population reads null.
        /// </summary>
        private string _uniqueId;        
        private string _controllerType;
        private string _modeofController;
        private string _comments;
        /// <summary>
        /// Backs FirmwareRevision; no property is named FirmwareVersion. The change notification
        /// carries the property's name, FirmwareRevision, so bindings must use that name.
        /// </summary>
        private string _firmwareVersion;
        private string _binaryApplicationDate;
        private string _systemStatus;
        private string _modelName;
        private string _macAddress;
        private string _applicationSoftwareVersion;
        private string _instanceId;
        private string _controllerName;
        private string _ipAddress;
        private string _lastApplicationDownload;
        #endregion // - - - - - - -  declarations ends here   - - - - - - - - 

        #region // - - - - - - -  properties - - - - - - - - - - - - - - ****

        /// <summary>
        /// Gets or sets the unique id.
        /// </summary>
        /// <value>The unique id.</value>
        public string UniqueId
        {
            get
            {
                return _uniqueId;
            }
            set
            {
                // The field is written before OnPropertyChanged so that handlers reading UniqueId
                // back see the new value. No equality check is made, so assigning the same string
                // again still raises the event.
                _uniqueId = value;
                OnPropertyChanged();
            }
        }

        public string InstanceId
        {
            get
            {
                return _instanceId;
            }
            set
            {
                _instanceId = value;
                OnPropertyChanged();
            }
        }

        public string ControllerType
        {
            get
            {
                return _controllerType;
            }
            set
            {
                _controllerType = value;
                OnPropertyChanged();
            }
        }

        public string ModeofController
        {
            get
            {
                return _modeofController;
            }
            set
            {
                _modeofController = value;
                OnPropertyChanged();
            }
        }

        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                _comments = value;
                OnPropertyChanged();
            }
        }

        public string FirmwareRevision
        {
            get
            {
                return _firmwareVersion;
            }
            set
            {
                _firmwareVersion = value;
                OnPropertyChanged();
            }
        }

        public string BinaryApplicationDate
        {
            get
            {
                return _binaryApplicationDate;
            }
            set
            {
                _binaryApplicationDate = value;
                OnPropertyChanged();
            }
        }

        public string SystemStatus
        {
            get
            {
                return _systemStatus;
            }
            set
            {
                _systemStatus = value;
                OnPropertyChanged();
            }
        }

        public string ModelName
        {
            get
            {
                return _modelName;
            }
            set
            {
                _modelName = value;
                OnPropertyChanged();
            }
        }

        public string MacAddress
        {
            get
            {
                return _macAddress;
            }
            set
            {
                _macAddress = value;
                OnPropertyChanged();
            }
        }

        public string ApplicationSoftwareVersion
        {
            get
            {
                return _applicationSoftwareVersion;
            }
            set
            {
                _applicationSoftwareVersion = value;
                OnPropertyChanged();
            }
        }

        public string ControllerName
        {
            get
            {
                return _controllerName;
            }
            set
            {
                _controllerName = value;
                OnPropertyChanged();
            }
        }

        public string IpAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                _ipAddress = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like every property here, this is a plain string with no format enforced; whatever text
        /// is assigned is returned as is.
        /// </summary>
        public string LastApplicationDownload
        {
            get
            {
                return _lastApplicationDownload;
            }
            set
            {
                _lastApplicationDownload = value;
                OnPropertyChanged();
            }
        }

        #endregion properties

        #region // - - - - - - -  Implementation - - - - - - - - - - - - - ****
        /// <summary>
        /// Raised once per setter call, carrying the name of the property that was assigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The compiler fills propertyName with the name of the calling member, so a setter's bare
        /// OnPropertyChanged() call reports its own property; a call from the IpAddress setter
        /// reports IpAddress. Because the method is protected virtual, a subclass can override how
        /// notifications are raised.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copies the delegate into a local before the null test, so a subscriber removed on
            // another thread between the test and the call cannot leave a null to invoke. With no
            // subscribers, nothing is raised.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // - - - - - - -  Implementation ends here - - - - - - - -****
    }
}
