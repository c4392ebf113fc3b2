/*
 * Carries the editable settings of one event enrollment as bindable properties: name, description,
 * object id, limits, delays, event type, notify type and notification class. Each setter assigns
 * its backing field and calls OnPropertyChanged with no argument, so CallerMemberName supplies the
 * property name. PropertyChanged fires on every assignment, including one that repeats the current
 * value. No value is validated or converted here.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;


namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class EventEnrollmentBase:INotifyPropertyChanged
    {
        #region Constructor
        /// <summary>
        /// Leaves every field at its default: strings are null, ObjectId is 0 and NotifyType is its
        /// enum's zero value.
        /// </summary>
        public EventEnrollmentBase()
        {

        }
        #endregion

        #region PublicProperty
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }
        private string _description;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged();
            }
        }

        private uint _objectId;
        public uint ObjectId
        {
            get
            {
                return _objectId;
            }
            set
            {
                _objectId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Limits are kept as text exactly as entered, so an empty or non-numeric string is stored
        /// unchanged.
        /// </summary>
        private string _highLimit;
        public string HighLimit
        {
            get
            {
                return _highLimit;
            }
            set
            {
                _highLimit = value;
                OnPropertyChanged();
            }
        }

        private string _lowLimit;
        public string LowLimit
        {
            get
            {
                return _lowLimit;
            }
            set
            {
                _lowLimit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Both delays are strings as well, and no unit or range is enforced here.
        /// </summary>
        private string _timeDelay;
        public string TimeDelay
        {
            get
            {
                return _timeDelay;
            }
            set
            {
                _timeDelay = value;
                OnPropertyChanged();
            }
        }

        private string _toNormalTimeDelay;
        public string ToNormalTimeDelay
        {
            get
            {
                return _toNormalTimeDelay;
            }
            set
            {
                _toNormalTimeDelay = value;
                OnPropertyChanged();
            }
        }

        private string _eventType;
        /// <summary>
        /// EventType is plain text, while NotifyType below uses the NotifyType enum type.
        /// </summary>
        public string EventType
        {
            get
            {
                return _eventType;
            }
            set
            {
                _eventType = value;
                OnPropertyChanged();
            }
        }

        private NotifyType _notifyType;
        public NotifyType NotifyType
        {
            get
            {
                return _notifyType;
            }
            set
            {
                _notifyType = value;
                OnPropertyChanged();
            }
        }

        private string _notificationClass;
        public string NotificationClass
        {
            get
            {
                return _notificationClass;
            }
            set
            {
                _notificationClass = value;
                OnPropertyChanged();
            }
        }
        #endregion


        /// <summary>
        /// Raised once per setter call, carrying the name of the property that was assigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Because it is public and virtual, outside code can raise a notification for any name and
        /// subclasses can intercept it. An explicit null or empty name is conventionally read by
        /// bindings as all properties changed.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Reading the event into a local keeps the null test and the invocation on the same
            // delegate, even if a handler unsubscribes in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
