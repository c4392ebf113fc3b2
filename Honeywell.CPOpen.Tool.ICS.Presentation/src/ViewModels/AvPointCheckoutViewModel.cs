/*
 * Holds the display state for checking out one analog value point: unit, present value,
 * change-of-value increment, recorded value and offset, relinquish default, Modbus mapping,
 * priority array, alarm limits and observed extremes. Notifying setters store the value and call
 * the inherited OnPropertyChanged with their name. PriorityArray then also raises
 * PriorityArrayChanged. Unlike the analog input model, the recorded value and offset are strings
 * here. MappedToModbus is also a string, while AvGeneral keeps it as a bool, so values moving
 * between them need conversion.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using System;
    using ICS.Interfaces.Common.Enums;
    using ICS.Interfaces.Common.Util;

    public class AvPointCheckoutViewModel : PointCheckoutBase
    {
        /// <summary>
        /// A public delegate field, not an event like PresentValueReceived below. Outside code may
        /// therefore invoke it, or overwrite its handlers by assigning with =.
        /// </summary>
        public EventHandler<EventArgs<string>> PriorityArrayChanged;

        public event EventHandler<EventArgs<string>> PresentValueReceived;

        private string _engineeringUnit;
        /// <summary>
        /// The text-valued fields start null and the float fields start at 0.
        /// </summary>
        private string _presentValue;
        private float _cov;
        private string _recordedValue;
        private string _offset;
        private float _relinquishDefault;
        private string _mappedToModbus;
        private string _priorityArray;
        private float _maxPresentValue;
        private float _minPresentValue;

        #region
        private LimitEnable _limitEnable;
        private float _deadband;
        private float _highLimit;
        private float _lowLimit;
        private TransitionEvents _transitionEvents;
        #endregion

        /// <summary>
        /// Creates fresh nested objects and a three-slot timestamp array with null entries. It also
        /// seeds CheckoutStatus with the helper's string for NotChecked, so the point reads as not
        /// yet checked before any result is set. LimitEnable and TransitionEvents are assigned
        /// through their notifying setters.
        /// </summary>
        public AvPointCheckoutViewModel()
        {
            StatusFlags = new StatusFlags();
            LimitEnable = new LimitEnable();
            EventEnable = new EventEnable();
            AckedTransitions = new AckedTransitions();
            EventTimeStamps = new string[3];
            CheckoutStatus = PointTypeMapperHelper.GetPointCheckoutStatusString(PointCheckoutStatusType.NotChecked);
            TransitionEvents = new TransitionEvents();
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
        /// The getter returns an empty string while the backing field is null.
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
        /// RecordedValue and Offset are kept as strings, so no parsing or offset arithmetic happens
        /// here.
        /// </summary>
        public string RecordedValue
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

        public string Offset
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

        /// <summary>
        /// This is a string here but a bool in AvGeneral, so copying between them needs a
        /// conversion.
        /// </summary>
        public string MappedToModbus
        {
            get
            {
                return _mappedToModbus;
            }
            set
            {
                _mappedToModbus = value;
                OnPropertyChanged("MappedToModbus");
            }
        }

        public string PriorityArray
        {
            get
            {
                return _priorityArray;
            }
            // Notifies first, then raises PriorityArrayChanged with the stored string, which may
            // be null. The null check skips the event when nobody has subscribed.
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
        /// The limits and deadband are stored as given, with no ordering or range check.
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

        /// <summary>
        /// The observed extremes are stored as given and are not computed from PresentValue.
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
