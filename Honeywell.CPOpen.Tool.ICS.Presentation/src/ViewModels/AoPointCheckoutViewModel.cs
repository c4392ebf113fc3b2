/*
 * Holds the display state for checking out one analog output point: device and unit text, present
 * value, change-of-value increment, alarm limits, floating and PWM drive settings, relinquish
 * default, safety position, run times and priority array. Each notifying setter stores the value
 * and then calls the inherited OnPropertyChanged with its name. SafetyPosition and PriorityArray
 * also raise their own events afterward, handing subscribers the new string. Most drive and timing
 * values are strings here, while FloatingPwm and AoGeneral keep them as integers, so moving values
 * between them needs a conversion.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using System;

    using ICS.Interfaces.Common.Util;

    public class AoPointCheckoutViewModel : PointCheckoutBase
    {
        public EventHandler<EventArgs<string>> PresentValueReceived;

        /// <summary>
        /// Raised by the PriorityArray setter after the change notification. These are public
        /// delegate fields, not events, so outside code that assigns with = replaces every attached
        /// handler; subscribers should use += instead.
        /// </summary>
        public EventHandler<EventArgs<string>> PriorityArrayChanged;

        /// <summary>
        /// Raised by the SafetyPosition setter with the new value, which may be null.
        /// </summary>
        public EventHandler<EventArgs<string>> SafetyPositionChanged;

        /// <summary>
        /// Backing fields: the string ones start null and the float ones start at 0.
        /// </summary>
        private string _deviceType;
        private string _engineeringUnit;
        private string _characteristics;
        private float _cov;
        private bool _alarm;
        private float _deadband;
        private float _highLimit;
        private float _lowLimit;
        private string _presentValue;
        private LimitEnable _limitEnable;
        private string _hysterisis;
        private string _pwmPeriod;
        private string _underdriveRepeatCount;
        private string _underdriveRepeatTime;
        private string _powerupSynchronization;
        private string _synchronization;
        private float _relinquishDefault;
        private string _safetyPosition;
        private string _openRunTime;
        private string _closeRunTime;
        private string _priorityArray;
        private float _maxPresentValue;
        private float _minPresentValue;

        #region
        private TransitionEvents _transitionEvents;
        #endregion

        /// <summary>
        /// Creates fresh nested status, enable, acknowledgement and transition objects, plus a
        /// three-slot timestamp array whose entries start null. AdvancedProperties is not created
        /// here and stays null until assigned.
        /// </summary>
        public AoPointCheckoutViewModel()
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

        /// <summary>
        /// This is an auto-property, so assigning it raises no change notification. Listeners keyed
        /// on its name will not see a replacement.
        /// </summary>
        public AoAdvancedProperties AdvancedProperties
        {
            get; set;
        }

        #region Suppported query properties
        public bool Alarm
        {
            get
            {
                return _alarm;
            }
            set
            {
                _alarm = value;
                OnPropertyChanged("Alarm");
            }
        }

        /// <summary>
        /// The limits and deadband are stored without any range or ordering check.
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


        /// <summary>
        /// Hysterisis and the PWM, underdrive and synchronization values are kept as strings, so
        /// any text is accepted. FloatingPwm holds the integer forms.
        /// </summary>
        public string Hysterisis
        {
            get
            {
                return _hysterisis;
            }
            set
            {
                _hysterisis = value;
                OnPropertyChanged("Hysterisis");
            }
        }

        public string PwmPeriod
        {
            get
            {
                return _underdriveRepeatCount;
            }
            set
            {
                _underdriveRepeatCount = value;
                OnPropertyChanged("PwmPeriod");
            }
        }

        public string UnderdriveRepeatCount
        {
            get
            {
                return _pwmPeriod;
            }
            set
            {
                _pwmPeriod = value;
                OnPropertyChanged("UnderdriveRepeatCount");
            }
        }

        public string UnderdriveRepeatTime
        {
            get
            {
                return _underdriveRepeatTime;
            }
            set
            {
                _underdriveRepeatTime = value;
                OnPropertyChanged("UnderdriveRepeatTime");
            }
        }

        public string PowerupSynchronization
        {
            get
            {
                return _powerupSynchronization;
            }
            set
            {
                _powerupSynchronization = value;
                OnPropertyChanged("PowerupSynchronization");
            }
        }

        public string Synchronization
        {
            get
            {
                return _synchronization;
            }
            set
            {
                _synchronization = value;
                OnPropertyChanged("Synchronization");
            }
        }

        /// <summary>
        /// RelinquishDefault is a float both here and in AoGeneral, so it copies across without
        /// conversion.
        /// </summary>
        public float RelinquishDefault
        {
            get
            {
                return _relinquishDefault;
            }
            set
            {
                _relinquishDefault = value;
                OnPropertyChanged("RelinquishDefault");
            }
        }

        public string SafetyPosition
        {
            get
            {
                return _safetyPosition;
            }
            // The order matters. OnPropertyChanged listeners see the new value first, and
            // SafetyPositionChanged subscribers come second. The null check skips raising the
            // event when nobody has subscribed.
            set
            {
                _safetyPosition = value;
                OnPropertyChanged("SafetyPosition");

                if (SafetyPositionChanged != null)
                {
                    SafetyPositionChanged(this, new EventArgs<string>(_safetyPosition));
                }
            }
        }

        /// <summary>
        /// The run times are strings here but integers in AoGeneral.
        /// </summary>
        public string OpenRunTime
        {
            get
            {
                return _openRunTime;
            }
            set
            {
                _openRunTime = value;
                OnPropertyChanged("OpenRunTime");
            }
        }

        public string CloseRunTime
        {
            get
            {
                return _closeRunTime;
            }
            set
            {
                _closeRunTime = value;
                OnPropertyChanged("CloseRunTime");
            }
        }

        public string PriorityArray
        {
            get
            {
                return _priorityArray;
            }
            // Follows the same order as SafetyPosition: notify first, then raise
            // PriorityArrayChanged with the stored string, even when it is null.
            set
            {
                _priorityArray = value;
                OnPropertyChanged("PriorityArray");

                if (PriorityArrayChanged != null)
                {
                    PriorityArrayChanged(this, new EventArgs<string>(_priorityArray));
                }
            }
        }

        /// <summary>
        /// The getter turns a null backing field into an empty string, so readers never get null,
        /// even before the first value is set. The field itself still holds null.
        /// </summary>
        public string PresentValue
        {
            get
            {
                return _presentValue ?? string.Empty;
            }
            set
            {
                _presentValue = value;

                OnPropertyChanged("PresentValue");
            }
        }

        /// <summary>
        /// MaxPresentValue and MinPresentValue are stored as given. They are not derived from
        /// PresentValue, which is a string in this class.
        /// </summary>
        public float MaxPresentValue
        {
            get { return _maxPresentValue; }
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
        /// Only replacing the TransitionEvents object raises a notification.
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

        #endregion
    }
}
