/*
 * Holds the display state for checking out one analog input point: device and unit text, the
 * present value as a float plus separate mantissa and characteristic strings, recorded value and
 * offset, change-of-value increment, alarm limits with deadband, and observed maximum and minimum.
 * Most setters store the value and then call the inherited OnPropertyChanged with the property's
 * name, so listeners learn of the change. The constructor creates the nested status, enable,
 * acknowledgement and transition objects before anything reads them. No property here checks,
 * converts or derives one value from another.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AiPointCheckoutViewModel : PointCheckoutBase
    {
        /// <summary>
        /// The string fields start null. The float fields start at 0 until they are set.
        /// </summary>
        private string _deviceType;
        private string _engineeringUnit;
        private string _characteristics;
        private string _presentValueCharacteristic;
        private float _recordedValue;
        private float _offset;
        private float _cov;
        private float _lowLimit;
        private float _highLimit;
        /// <summary>
        /// LimitEnable is a reference type. Changing its members in place raises no "LimitEnable"
        /// notification; only assigning a new object through the property does.
        /// </summary>
        private LimitEnable _limitEnable;
        private float _deadband;
        private string _presentValueMantissa;
        private float _presentValue;
        private float _maxPresentValue;
        private float _minPresentValue;

        #region
        private TransitionEvents _transitionEvents;
        #endregion

        /// <summary>
        /// Creates fresh StatusFlags, LimitEnable, EventEnable, AckedTransitions and
        /// TransitionEvents objects, so readers find non-null objects from the start.
        /// EventTimeStamps gets three slots whose entries start as null strings. LimitEnable and
        /// TransitionEvents are assigned through this class's notifying setters, so those
        /// notifications fire during construction, before any listener can be attached.
        /// </summary>
        public AiPointCheckoutViewModel()
        {
            StatusFlags = new StatusFlags();
            LimitEnable = new LimitEnable();
            EventEnable = new EventEnable();
            AckedTransitions = new AckedTransitions();
            EventTimeStamps = new string[3];
            TransitionEvents = new TransitionEvents();
        }

        public string DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                _deviceType = value;
                // The string passed must match the property name exactly. If a rename leaves the
                // literal behind, listeners matching on the new name stop getting updates for this
                // property.
                OnPropertyChanged("DeviceType");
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

        public string Characteristics
        {
            get
            {
                return _characteristics;
            }
            set
            {
                _characteristics = value;
                OnPropertyChanged("Characteristics");
            }
        }

        /// <summary>
        /// PresentValue holds only the raw float. The mantissa and characteristic strings below are
        /// set separately, and nothing here keeps them in step with it.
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

        /// <summary>
        /// RecordedValue and Offset are stored independently; no corrected value is computed from
        /// them here.
        /// </summary>
        public float RecordedValue
        {
            get
            {
                return _recordedValue;
            }
            set
            {
                _recordedValue = value;
                OnPropertyChanged("RecordedValue");
            }
        }

        public float Offset
        {
            get
            {
                return _offset;
            }

            set
            {
                _offset = value;
                OnPropertyChanged("Offset");
            }
        }

        /// <summary>
        /// Cov, Deadband and the two limits are plain stored floats with no range or ordering
        /// check, so a LowLimit above HighLimit is kept as given.
        /// </summary>
        public float Cov
        {
            get
            {
                return _cov;
            }

            set
            {
                _cov = value;
                OnPropertyChanged("Cov");
            }
        }

        public float Deadband
        {
            get
            {
                return _deadband;
            }

            set
            {
                _deadband = value;
                OnPropertyChanged("Deadband");
            }
        }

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
        /// MaxPresentValue and MinPresentValue are set from outside. This class does not update
        /// them when PresentValue changes.
        /// </summary>
        public float MaxPresentValue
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

        public float MinPresentValue
        {
            get
            {
                return _minPresentValue;
            }

            set
            {
                _minPresentValue = value;
                OnPropertyChanged("MinPresentValue");
            }
        }

        /// <summary>
        /// Only replacing the whole TransitionEvents object raises a notification. Changes to its
        /// members do not pass through this setter.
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
    }
}
