/*
 * Holds the values shown while checking out one point of this kind. Each property wraps a private
 * field, and its setter calls the inherited OnPropertyChanged with the property's own name so
 * listeners can re-read it. No setter checks its input or compares it with the current value, so
 * every assignment notifies, even when nothing changed. The constructor gives the inherited status
 * and event objects, LimitEnable and TransitionEvents fresh instances, and sizes EventTimeStamps
 * at three, so none of them starts as null. PresentValue is the one property whose setter stores
 * the value without any notification.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region Import namespaces
   
    using System;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    #endregion    

    /// <summary>
    /// StatusFlags, EventEnable, AckedTransitions, EventTimeStamps and OnPropertyChanged come from
    /// PointCheckoutBase; this class adds only the members below.
    /// </summary>
    public class AccPointCheckoutViewModel : PointCheckoutBase
    {
        #region Private member attributes
        
        /// <summary>
        /// Read and write these fields only through their properties, because that is where change
        /// notification happens; writing a field directly skips it.
        /// </summary>
        private string _engineeringUnit;
        private float _presentValue;
        private float _pulseRate;
        private float _scale;
        private string _preScale;
        private float _valueBeforeChange;
        private float _valueSet;
        /// <summary>
        /// MaxPresentValue is a double while PresentValue and the limits are float, so comparing
        /// them widens the float to double.
        /// </summary>
        private double _maxPresentValue;
        private float _limitMonitoringInterval;
        private LimitEnable _limitEnable;
        private float _highLimit;
        private float _lowLimit;
        /// <summary>
        /// The mantissa and characteristic strings are kept apart from the float PresentValue;
        /// setting one does not update the others.
        /// </summary>
        private string _presentValueMantissa;
        private string _presentValueCharacteristic;
        private TransitionEvents _transitionEvents;
        private int _eventEnrollment;
        private int _eventEnrollmentObjectId;

        #endregion

        #region Events/Delegates

        public event EventHandler<EventArgs<string>> PresentValueReceived;

        public event EventHandler<EventArgs<string>> PriorityArrayChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// String properties such as EngineeringUnit and PreScale are not set here and stay null
        /// until assigned.
        /// </summary>
        public AccPointCheckoutViewModel()
        {
            StatusFlags = new StatusFlags();
            EventEnable = new EventEnable();
            // LimitEnable is set through its property, so OnPropertyChanged("LimitEnable") already
            // runs during construction.
            LimitEnable = new LimitEnable();
            AckedTransitions = new AckedTransitions();
            // Three slots, each null until a timestamp string is stored in it.
            EventTimeStamps = new string[3];
            TransitionEvents = new TransitionEvents();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The property name is passed as a string literal, so renaming the property without
        /// changing the literal leaves listeners waiting for a name that is never raised.
        /// </summary>
        public string PresentValueMantissa
        {
            get
            {
                return _presentValueMantissa;
            }
            set
            {
                _presentValueMantissa = value;
                OnPropertyChanged("PresentValueMantissa");
            }
        }

        public string PresentValueCharacteristic
        {
            get
            {
                return _presentValueCharacteristic;
            }
            set
            {
                _presentValueCharacteristic = value;
                OnPropertyChanged("PresentValueCharacteristic");
            }
        }

        public string EngineeringUnit
        {
            get
            {
                return _engineeringUnit;
            }
            set
            {
                _engineeringUnit = value;
                OnPropertyChanged("EngineeringUnit");
            }
        }

        /// <summary>
        /// Stores the value without calling OnPropertyChanged or raising PresentValueReceived, so
        /// anything showing PresentValue must read it again to see a new value.
        /// </summary>
        public float PresentValue
        {
            get
            {
                return _presentValue;
            }
            set
            {
                _presentValue = value;
            }
        }

        public float PulseRate
        {
            get
            {
                return _pulseRate;
            }
            set
            {
                _pulseRate = value;
                OnPropertyChanged("PulseRate");
            }
        }

        public float Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                OnPropertyChanged("Scale");
            }
        }

        public string PreScale
        {
            get
            {
                return _preScale;
            }
            set
            {
                _preScale = value;
                OnPropertyChanged("PreScale");
            }
        }

        public float ValueBeforeChange
        {
            get
            {
                return _valueBeforeChange;
            }
            set
            {
                _valueBeforeChange = value;
                OnPropertyChanged("ValueBeforeChange");
            }
        }

        public float ValueSet
        {
            get
            {
                return _valueSet;
            }
            set
            {
                _valueSet = value;
                OnPropertyChanged("ValueSet");
            }
        }

        public double MaxPresentValue
        {
            get
            {
                return _maxPresentValue;
            }
            set
            {
                _maxPresentValue = value;
                OnPropertyChanged("MaxPresentValue");
            }
        }

        public float LimitMonitoringInterval
        {
            get
            {
                return _limitMonitoringInterval;
            }
            set
            {
                _limitMonitoringInterval = value;
                OnPropertyChanged("LimitMonitoringInterval");
            }
        }

        /// <summary>
        /// Only assigning a new LimitEnable object notifies; changing a member of the current
        /// object does not pass through this setter.
        /// </summary>
        public LimitEnable LimitEnable
        {
            get
            {
                return _limitEnable;
            }
            set
            {
                _limitEnable = value;
                OnPropertyChanged("LimitEnable");
            }
        }

        /// <summary>
        /// HighLimit and LowLimit are stored independently; nothing here keeps HighLimit above
        /// LowLimit.
        /// </summary>
        public float HighLimit
        {
            get
            {
                return _highLimit;
            }
            set
            {
                _highLimit = value;
                OnPropertyChanged("HighLimit");
            }
        }

        public float LowLimit
        {
            get
            {
                return _lowLimit;
            }
            set
            {
                _lowLimit = value;
                OnPropertyChanged("LowLimit");
            }
        }

        /// <summary>
        /// Same rule as LimitEnable: only replacing the whole TransitionEvents object raises a
        /// notification.
        /// </summary>
        public TransitionEvents TransitionEvents
        {
            get
            {
                return _transitionEvents;
            }
            set
            {
                _transitionEvents = value;
                OnPropertyChanged("TransitionEvents");
            }
        }

        public int EventEnrollment
        {
            get
            {
                return _eventEnrollment;
            }
            set
            {
                _eventEnrollment = value;
                OnPropertyChanged("EventEnrollment");
            }
        }

        /// <summary>
        /// EventEnrollment and EventEnrollmentObjectId both read zero until they are set.
        /// </summary>
        public int EventEnrollmentObjectId
        {
            get
            {
                return _eventEnrollmentObjectId;
            }
            set
            {
                _eventEnrollmentObjectId = value;
                OnPropertyChanged("EventEnrollmentObjectId");
            }
        }

        #endregion
    }
}
