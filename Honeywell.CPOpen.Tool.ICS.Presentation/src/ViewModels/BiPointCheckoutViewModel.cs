/*
 * Holds the display state for checking out one binary input point: polarity, present value, state
 * texts, alarm value, transition events, and counter and timer values with their object ids. Most
 * setters store the value and call the inherited OnPropertyChanged with the property name.
 * PresentValue is the exception: setting it raises PresentValueReceived instead. AlarmValue raises
 * AlarmValueChanged after its notification. This model has no limits or LimitEnable.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using System;

    using ICS.Interfaces.Common.Util;

    public class BiPointCheckoutViewModel : PointCheckoutBase
    {
        /// <summary>
        /// These are public delegate fields, not events. Outside code can invoke them, or replace
        /// all handlers by assigning with =, so subscribers should use +=.
        /// </summary>
        public EventHandler<EventArgs<string>> AlarmValueChanged;
        public EventHandler<EventArgs<string>> PresentValueReceived;

        /// <summary>
        /// The text fields start null.
        /// </summary>
        private string _polarity;
        private string _presentValue;
        private string _stateText;
        private string _inactiveText;
        private string _activeText;
        private string _alarmValue;

        #region
        private TransitionEvents _transitionEvents;
        /// <summary>
        /// Hold the change-of-state count and elapsed time values and their object ids, all 0 until
        /// set.
        /// </summary>
        private int _changeOfStateCountEE;
        private int _elapsedTimeEE;
        private int _changeOfStateCountEEObjectId;
        private int _elapsedTimeEEObjectId;
        #endregion

        /// <summary>
        /// Creates fresh status, enable, acknowledgement and transition objects, plus a three-slot
        /// timestamp array whose entries start null. Unlike the analog models, it creates no
        /// LimitEnable.
        /// </summary>
        public BiPointCheckoutViewModel()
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

        public string PresentValue
        {
            get
            {
                // Returns an empty string while the backing field is null.
                return _presentValue ?? string.Empty;
            }
            // This setter calls no OnPropertyChanged, so updates reach only PresentValueReceived
            // subscribers. The event carries the raw field, so a subscriber can receive null even
            // though the getter would return an empty string.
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

            set
            {
                _stateText = value;
                OnPropertyChanged("StateText");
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

        public string AlarmValue
        {
            get
            {
                return _alarmValue;
            }
            // Notifies first, then raises AlarmValueChanged with the new string. The null check
            // skips the event when nobody has subscribed.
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
