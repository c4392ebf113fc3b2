/*
 * Holds the display state for checking out one binary output point: polarity, relinquish default,
 * present value, state texts, safety position, priority array, alarm value, minimum on and off
 * times, transition events, and counter and timer values with object ids. Most setters store the
 * value and call the inherited OnPropertyChanged with the property name. RelinquishDefault,
 * StateText, SafetyPosition and PriorityArray then each raise a matching event with the new
 * string. PresentValue raises only PresentValueReceived and no property notification. Apart from
 * the integer counters, every value is held as a string.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using System;
    using ICS.Interfaces.Common.Util;

    public class BoPointCheckoutViewModel : PointCheckoutBase
    {
        /// <summary>
        /// These are public delegate fields, not events, so outside code can invoke them or
        /// overwrite their handlers with =; subscribers should use +=. Each one is raised only by
        /// its own setter below, after any change notification.
        /// </summary>
        public EventHandler<EventArgs<string>> PresentValueReceived;
        public EventHandler<EventArgs<string>> PriorityArrayChanged;
        public EventHandler<EventArgs<string>> SafetyPositionChanged;
        public EventHandler<EventArgs<string>> RelinguishDefaultChanged;
        public EventHandler<EventArgs<string>> StateTextChanged;

        private string _polarity;
        /// <summary>
        /// The string fields start null, and the counter fields below start at 0.
        /// </summary>
        private string _relinquishDefault;
        private string _presentValue;
        private string _stateText;
        private string _inactiveText;
        private string _activeText;
        private string _safetyPosition;
        private string _priorityArray;
        private string _alarmValue;
        private string _minOnTime;
        private string _minOffTime;

        #region
        private TransitionEvents _transitionEvents;
        private int _changeOfStateCountEE;
        private int _elapsedTimeEE;
        private int _changeOfStateCountEEObjectId;
        private int _elapsedTimeEEObjectId;
        #endregion

        /// <summary>
        /// Creates fresh status, enable, acknowledgement and transition objects, plus a three-slot
        /// timestamp array whose entries start null. No LimitEnable is created.
        /// </summary>
        public BoPointCheckoutViewModel()
        {
            StatusFlags = new StatusFlags();
            EventEnable = new EventEnable();
            AckedTransitions = new AckedTransitions();
            TransitionEvents = new TransitionEvents();
            EventTimeStamps = new string[3];
        }

        public string Polarity
        {
            get
            {
                return _polarity;
            }

            set
            {
                _polarity = value;
                OnPropertyChanged("Polarity");
            }
        }

        public string RelinquishDefault
        {
            get
            {
                return _relinquishDefault;
            }

            // Notifies first, then raises RelinguishDefaultChanged with the stored string, which
            // may be null. The null check skips the event when nobody has subscribed.
            set
            {
                _relinquishDefault = value;
                OnPropertyChanged("RelinquishDefault");

                if (RelinguishDefaultChanged != null)
                {
                    RelinguishDefaultChanged(this, new EventArgs<string>(_relinquishDefault));
                }
            }
        }

        public string PresentValue
        {
            get
            {
                // Returns an empty string while the backing field is null.
                return _presentValue ?? string.Empty;
            }
            // Raises only PresentValueReceived and calls no OnPropertyChanged. The event carries
            // the raw field, so subscribers may receive null.
            set
            {
                _presentValue = value;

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

            // Listeners of the change notification see the new text before StateTextChanged
            // subscribers do.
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

        public string SafetyPosition
        {
            get
            {
                return _safetyPosition;
            }

            // Notifies first, then raises SafetyPositionChanged with the new value.
            set
            {
                _safetyPosition = value;

                _safetyPosition = value;
                OnPropertyChanged("SafetyPosition");

                if (SafetyPositionChanged != null)
                {
                    SafetyPositionChanged(this, new EventArgs<string>(_safetyPosition));
                }
            }
        }

        public string PriorityArray
        {
            get
            {
                return _priorityArray;
            }
            // Notifies first, then raises PriorityArrayChanged with the stored string.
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
        /// Unlike the binary input model, setting AlarmValue raises no separate event, only the
        /// change notification.
        /// </summary>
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
            }
        }

        /// <summary>
        /// The minimum on and off times are strings, so units and parsing are left to whoever reads
        /// them.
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

        /// <summary>
        /// The counter and timer values start at 0 and notify on every assignment.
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

        /// <summary>
        /// The object ids are stored independently of the values they accompany.
        /// </summary>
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
