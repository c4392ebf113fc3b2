/*
 * Holds the values of one binary point during checkout as bindable properties on top of the
 * inherited checkout base. Every setter stores the value first and then calls the inherited
 * OnPropertyChanged with the property's name. Five properties raise their own typed event after
 * that call, carrying the new string: present value, relinquish default, state text, priority
 * array and alarm value. This lets code react to those specific changes without having to inspect
 * property names. No setter compares the new value with the old one, so assigning the same value
 * still notifies and still raises the event.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using System;

    public class BvPointCheckoutViewModel : PointCheckoutBase
    {
        private string _relinquishDefault;

        private string _presentValue;

        private string _stateText;

        private string _inactiveText;

        /// <summary>
        /// Raised by the PresentValue setter with the value exactly as assigned. That value can be
        /// null, even though the getter turns null into an empty string.
        /// </summary>
        public event EventHandler<EventArgs<string>> PresentValueReceived;

        public event EventHandler<EventArgs<string>> PriorityArrayChanged;

        public event EventHandler<EventArgs<string>> AlarmValueChanged;

        public event EventHandler<EventArgs<string>> RelinquishDefaultChanged;

        public event EventHandler<EventArgs<string>> StateTextChanged;

        private string _activeText;

        /// <summary>
        /// Fills the inherited status, event-enable and acknowledgement holders with new instances,
        /// and does the same for TransitionEvents, so they are non-null before any data arrives.
        /// EventTimeStamps gets a three-slot array whose entries start as null. CheckoutStatus
        /// starts with whatever string the mapper helper returns for code 5.
        /// </summary>
        public BvPointCheckoutViewModel()
        {
            this.StatusFlags = new StatusFlags();
            this.EventEnable = new EventEnable();
            this.AckedTransitions = new AckedTransitions();
            EventTimeStamps = new string[3];
            CheckoutStatus = PointTypeMapperHelper.GetPointCheckoutStatusString(5);
            this.TransitionEvents = new TransitionEvents();
        }

        public string RelinquishDefault
        {
            get
            {
                return _relinquishDefault;
            }

            // The order is field, then notification, then event, so handlers that read
            // RelinquishDefault back already see the new value.
            set
            {
                _relinquishDefault = value;
                OnPropertyChanged("RelinquishDefault");
                // Subscribers are checked before invoking because raising an event with no
                // handlers would throw a NullReferenceException.
                if (RelinquishDefaultChanged != null)
                {
                    RelinquishDefaultChanged(this, new EventArgs<string>(_relinquishDefault));
                }
            }
        }

        public string PresentValue
        {
            get
            {
                // Returns an empty string before any value is set or after null is assigned, so
                // readers of this getter never receive null.
                return _presentValue ?? string.Empty;
            }

            set
            {
                _presentValue = value;
                OnPropertyChanged("PresentValue");
                if (PresentValueReceived != null)
                {
                    PresentValueReceived(this, new EventArgs<string>(_presentValue));
                }
            }
        }

        public string StateText
        {
            get
            {
                return _stateText;
            }

            set
            {
                _stateText = value;
                OnPropertyChanged("StateText");
                if (StateTextChanged != null)
                {
                    StateTextChanged(this, new EventArgs<string>(_stateText));
                }
            }
        }

        /// <summary>
        /// InActiveText and ActiveText only notify and have no dedicated event. The name passed to
        /// OnPropertyChanged keeps the exact spelling of the property, including the capital A
        /// here.
        /// </summary>
        public string InActiveText
        {
            get
            {
                return _inactiveText;
            }

            set
            {
                _inactiveText = value;
                OnPropertyChanged("InActiveText");
            }
        }

        public string ActiveText
        {
            get
            {
                return _activeText;
            }
            set
            {
                _activeText = value;
                OnPropertyChanged("ActiveText");
            }
        }

        private string _mappedToModbus;

        /// <summary>
        /// Stored as a string, so nothing here converts it to a flag or validates it.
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

        private string _priorityArray;

        private string _alarmValue;

        /// <summary>
        /// The whole priority array is kept as one string, and every assignment raises
        /// PriorityArrayChanged with that string.
        /// </summary>
        public string PriorityArray
        {
            get
            {
                return _priorityArray;
            }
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

        public string AlarmValue
        {
            get
            {
                return _alarmValue;
            }
            set
            {
                _alarmValue = value;
                OnPropertyChanged("AlarmValue");
                if (AlarmValueChanged != null)
                {
                    AlarmValueChanged(this, new EventArgs<string>(_alarmValue));
                }
            }
        }

        private string _minOnTime;

        /// <summary>
        /// MinOnTime and MinOffTime are kept as strings with no parsing or range check, and they
        /// only notify.
        /// </summary>
        public string MinOnTime
        {
            get
            {
                return _minOnTime;
            }
            set
            {
                _minOnTime = value;
                OnPropertyChanged("MinOnTime");
            }
        }

        private string _minOffTime;
        public string MinOffTime
        {
            get
            {
                return _minOffTime;
            }
            set
            {
                _minOffTime = value;
                OnPropertyChanged("MinOffTime");
            }
        }

        private TransitionEvents _transitionEvents;

        /// <summary>
        /// Replacing the holder notifies, but changes made inside the existing TransitionEvents
        /// object never pass through this setter.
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

        private int _changeOfStateCountEE;

        /// <summary>
        /// Plain ints that start at 0 until assigned and raise only the property notification. Each
        /// one is paired with a separate object id property.
        /// </summary>
        public int ChangeOfStateCountEE
        {
            get
            {
                return _changeOfStateCountEE;
            }
            set
            {
                _changeOfStateCountEE = value;
                OnPropertyChanged("ChangeOfStateCountEE");
            }
        }

        private int _elapsedTimeEE;

        public int ElapsedTimeEE
        {
            get
            {
                return _elapsedTimeEE;
            }
            set
            {
                _elapsedTimeEE = value;
                OnPropertyChanged("ElapsedTimeEE");
            }
        }
        private int _changeOfStateCountEEObjectId;
        public int ChangeOfStateCountEEObjectId
        {
            get
            {
                return _changeOfStateCountEEObjectId;
            }
            set
            {
                _changeOfStateCountEEObjectId = value;
                OnPropertyChanged("ChangeOfStateCountEEObjectId");
            }
        }

        private int _elapsedTimeEEObjectId;
        public int ElapsedTimeEEObjectId
        {
            get
            {
                return _elapsedTimeEEObjectId;
            }
            set
            {
                _elapsedTimeEEObjectId = value;
                OnPropertyChanged("ElapsedTimeEEObjectId");
            }
        }
    }
}
