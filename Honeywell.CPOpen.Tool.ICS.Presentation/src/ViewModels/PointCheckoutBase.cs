/*
 * Serves as a bindable base record for one point under checkout: identifiers, alarm and event
 * settings, status strings and its test history. Each of these is exposed as a property whose
 * setter stores the value and raises PropertyChanged through OnPropertyChanged. Two setters do
 * more: after the normal notification, NotifyType and OutOfService also invoke their own delegate
 * fields with the new value, letting listeners react to just those two changes. The constructor
 * seeds PointTestHistory with an empty list, so the history is non-null until a caller assigns
 * null. Nothing here validates or derives values; integers start at 0, and strings and arrays
 * start at null.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region using
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    #endregion

    /// <summary>
    /// Not abstract, so it can be instantiated directly as well as derived from. Derived classes
    /// can override OnPropertyChanged to change how every setter's notification is raised.
    /// </summary>
    public class PointCheckoutBase : INotifyPropertyChanged
    {
        #region declarations        
        // Reason For Change : Create a RaiseNotifyTypePropertyChanged event to raise from base view model.
        public EventHandler<EventArgs<NotifyType>> RaiseNotifyTypePropertyChanged;

        /// <summary>
        /// Invoked by the OutOfService setter after PropertyChanged, with the new bool. Like
        /// RaiseNotifyTypePropertyChanged, it is a public delegate field rather than an event, so
        /// outside code can add handlers with += and can also replace all of them with =.
        /// </summary>
        public EventHandler<EventArgs<bool>> RaiseOutOfServicePropertyChanged;

        /// <summary>
        /// Raised by every setter in this class via OnPropertyChanged, including the NotifyType and
        /// OutOfService setters, before their own delegates run.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private EventEnable _eventEnable;
        private string _notificationClass;
        private NotifyType _notifyType;
        private AckedTransitions _ackedTransitions;
        private string[] _eventTimeStamps;
        private string _pointName;

        /// <summary>
        /// The identifiers below are plain ints with no range check; an unset one reads 0.
        /// </summary>
        public int PointId
        {
            get
            {
                return _pointId;
            }
            set
            {
                _pointId = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Holds a reference to a StatusFlags object. Replacing the object raises StatusFlags here,
        /// but toggling a flag inside it raises only that object's own PropertyChanged, so bindings
        /// must reach into the nested object to see those changes.
        /// </summary>
        public StatusFlags StatusFlags
        {
            get
            {
                return _statusFlags;
            }
            set
            {
                _statusFlags = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Kept as text, so any unit or format is decided by whoever assigns it.
        /// </summary>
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
        /// <summary>
        /// Gets or sets the event enable.
        /// </summary>
        ///  <value>The event enable.</value>
        public EventEnable EventEnable
        {
            get { return _eventEnable; }
            set
            {
                _eventEnable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the notification class.
        /// </summary>
        /// <value>The notification class.</value>
        public string NotificationClass
        {
            get { return _notificationClass; }
            set
            {
                _notificationClass = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type of the notify.
        /// </summary>
        /// <value>The type of the notify.</value>
        public NotifyType NotifyType
        {
            get { return _notifyType; }
            set
            {
                // Stores the value, then notifies bindings, then invokes
                // RaiseNotifyTypePropertyChanged. Handlers of the delegate therefore run after the
                // binding notification and receive the value read back from the field.
                _notifyType = value;
                OnPropertyChanged();

                //// Reason For Change : Raise NotifyTypePropertyChanged event.
                if (RaiseNotifyTypePropertyChanged != null)
                {
                    // Passes this instance as sender and the stored value into
                    // EventArgs<NotifyType>.
                    RaiseNotifyTypePropertyChanged(this, new EventArgs<NotifyType>(_notifyType));
                }
            }
        }

        /// <summary>
        /// Gets or sets the acked transitions.
        /// </summary>
        /// <value>The acked transitions.</value>
        public AckedTransitions AckedTransitions
        {
            get { return _ackedTransitions; }
            set
            {
                _ackedTransitions = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the event time stamps.
        /// </summary>
        /// <value>The event time stamps.</value>
        public string[] EventTimeStamps
        {
            // Only replacing the array raises a notification; writing an element of the existing
            // array changes what readers see but raises nothing.
            get { return _eventTimeStamps; }
            set
            {
                _eventTimeStamps = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// An int here, unlike the string InstanceId of ControllerPropertiesViewModel; it reads 0
        /// until set.
        /// </summary>
        public int InstanceId
        {
            get { return _instanceId; }
            set
            {
                _instanceId = value;
                OnPropertyChanged();
            }
        }

        public int EventInhibit
        {
            get { return _eventInhibit; }
            set
            {
                _eventInhibit = value;
                OnPropertyChanged();
            }
        }

        public int ObjectId
        {
            get { return _objectId; }
            set
            {
                _objectId = value;
                OnPropertyChanged();
            }
        }

        public int ControllerId
        {
            get { return _controllerId; }
            set
            {
                _controllerId = value;
                OnPropertyChanged();
            }
        }

        public int ControllerInstanceNumber
        {
            get { return _controllerInstanceNumber; }
            set
            {
                _controllerInstanceNumber = value;
                OnPropertyChanged();
            }
        }

        public int PlantId
        {
            get { return _plantId; }
            set
            {
                _plantId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reliability, EventState, Mode and the other status values are free text here; this class
        /// maps no enums or codes to them.
        /// </summary>
        public string Reliability
        {
            get { return _reliability; }
            set
            {
                _reliability = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The _out of service
        /// </summary>
        private bool _outOfService;

        /// <summary>
        /// Gets or sets a value indicating whether [out of service].
        /// </summary>
        /// <value><c>true</c> if [out of service]; otherwise, <c>false</c>.</value>
        public bool OutOfService
        {
            get
            {
                return _outOfService;
            }
            set
            {
                // This flag is separate from StatusFlags.OutOfService. Setting one never updates
                // the other, so callers that need both in step must set both.
                _outOfService = value;
                OnPropertyChanged();

                //// Reason For Change : Raise OutOfServicePropertyChanged event.
                if (RaiseOutOfServicePropertyChanged != null)
                {
                    // Runs only when at least one handler is attached; the handlers get this
                    // instance as sender and the stored bool.
                    RaiseOutOfServicePropertyChanged(this, new EventArgs<bool>(_outOfService));
                }
            }
        }

        /// <summary>
        /// Gets or sets the plant reference.
        /// </summary>
        /// <value>The plant reference.</value>
        public string PlantReference
        {
            get { return _plantReference; }
            set
            {
                _plantReference = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        /// <value>The reason.</value>
        public string Reason
        {
            get { return _reason; }
            set
            {
                _reason = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                OnPropertyChanged();
            }
        }

        public string PointName
        {
            get
            {
                return _pointName;
            }
            set
            {
                _pointName = value;
                OnPropertyChanged();
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged();
            }
        }

        public string CheckoutStatus
        {
            get
            {
                return _checkoutStatus;
            }
            set
            {
                _checkoutStatus = value;
                OnPropertyChanged();
            }
        }

        public string WiringCheckoutStatus
        {
            get
            {
                return _wiringCheckoutStatus;
            }
            set
            {
                _wiringCheckoutStatus = value;
                OnPropertyChanged();
            }
        }

        public string EventState
        {
            get
            {
                return _eventState;
            }
            set
            {
                _eventState = value;
                OnPropertyChanged();
            }
        }        

        public string TerminalAddress
        {
            get
            {
                return _terminalAddress;
            }
            set
            {
                _terminalAddress = value;
                OnPropertyChanged();
            }
        }

        public string Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
                OnPropertyChanged();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Declared beside its property. The remaining backing fields are grouped after
        /// PointTestHistory, which C# allows because member order within a class does not affect
        /// use.
        /// </summary>
        private string _controllerName;

        /// <summary>
        /// Gets or sets the name of the controller.
        /// </summary>
        /// <value>The name of the controller.</value>
        public string ControllerName
        {
            get { return _controllerName; }
            set
            {
                _controllerName = value;
                OnPropertyChanged();
            }
        }

        private string _plantName;

        /// <summary>
        /// Gets or sets the name of the plant.
        /// </summary>
        /// <value>The name of the plant.</value>
        public string PlantName
        {
            get { return _plantName; }
            set
            {
                _plantName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The _pointTestHistory
        /// </summary>
        private List<PointTestRecord> _pointTestHistory;

        /// <summary>
        /// Gets or sets the point test history.
        /// </summary>
        /// <value>The point test history.</value>
        public List<PointTestRecord> PointTestHistory
        {
            // As with EventTimeStamps, adding or removing records in the existing list raises no
            // notification; only assigning a new list does.
            get { return _pointTestHistory; }
            set
            {
                _pointTestHistory = value;
                OnPropertyChanged();
            }
        }
        private int _instanceId;

        private string _reason;
        private string _comment;
        private string _checkoutStatus;
        private string _wiringCheckoutStatus;
        private string _eventState;
        private string _type;
        private int _objectId;
        private int _eventInhibit;
        private StatusFlags _statusFlags;
        private string _timeDelay;
        private int _pointId;
        private int _controllerId;
        private int _controllerInstanceNumber;
        private int _plantId;
        private string _reliability;
        private string _terminalAddress;
        private string _mode;
        private string _description;
        private string _plantReference;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="PointCheckoutBase"/> class.
        /// </summary>
        public PointCheckoutBase()
        {
            // Goes through the setter, which calls OnPropertyChanged. No handler can be attached
            // yet during construction, so nothing is raised, but an override of OnPropertyChanged
            // in a derived class would run here before the derived constructor body.
            PointTestHistory = new List<PointTestRecord>();
        }
        #endregion

        #region implementation
        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The method is public, so code outside the class can raise a notification for any
            // name. Passing null or an empty string signals, by the INotifyPropertyChanged
            // convention, that all properties changed. The local copy keeps the null test and the
            // call on the same delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
