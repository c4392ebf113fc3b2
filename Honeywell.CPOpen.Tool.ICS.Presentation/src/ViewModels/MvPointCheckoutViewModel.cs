namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region Import namespaces

    using System;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using EventArgs = Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.EventArgs<string>;

    #endregion    

    /// <summary>
    /// Inside this namespace EventArgs is aliased to the string-carrying EventArgs&lt;string&gt;,
    /// so every handler below receives the new value as a string.
    /// </summary>
    public class MvPointCheckoutViewModel : PointCheckoutBase
    {
        #region Delegates/EventHandlers

        /// <summary>
        /// These are public delegate fields rather than events, so += adds a handler while =
        /// replaces all earlier ones, and outside code can also invoke them directly.
        /// </summary>
        public EventHandler<EventArgs> PresentValueReceived;

        public EventHandler<EventArgs> AlarmValueChanged;

        public EventHandler<EventArgs> FaultValueChanged;

        public EventHandler<EventArgs> PriorityArrayChanged;

        public EventHandler<EventArgs> StateTextChanged;

        public EventHandler<EventArgs> RelinguishDefaultChanged;

        #endregion

        #region Private member attributes

        /// <summary>
        /// Every value is held as a string, including the number of states, so this class does no
        /// parsing.
        /// </summary>
        private string _numberofstates;

        private string _relinquishDefault;

        private string _presentValue;

        private string _stateText;

        private string _controllerReference;

        private string _priorityArray;

        private string _alarmValues;

        private string _faultvalues;

        private TransitionEvents _transitionEvents;

        #endregion

        #region Constructor

        /// <summary>
        /// Reports changes in two ways: through OnPropertyChanged and through the string delegates
        /// declared above. Each setter that has a delegate stores the value, then (except
        /// PresentValue) notifies, and only then invokes its delegate, so a handler that reads the
        /// property already sees the new value.
        /// </summary>
        public MvPointCheckoutViewModel()
        {
            StatusFlags = new StatusFlags();
            EventEnable = new EventEnable();
            AckedTransitions = new AckedTransitions();
            EventTimeStamps = new string[3];
            // The starting CheckoutStatus text comes from PointTypeMapperHelper for code 5 rather
            // than a literal, so it follows whatever that helper returns for that code.
            CheckoutStatus = PointTypeMapperHelper.GetPointCheckoutStatusString(5);
            TransitionEvents = new TransitionEvents();
        }
        #endregion

        #region Public properties

        public string NumberOfStates
        {
            get
            {
                return _numberofstates;
            }
            set
            {
                _numberofstates = value;
                OnPropertyChanged("NumberOfStates");
            }
        }

        public string RelinquishDefault
        {
            get
            {
                return _relinquishDefault;
            }
            set
            {
                _relinquishDefault = value;
                OnPropertyChanged("RelinquishDefault");
                // The delegate is invoked only when a handler is attached, and it receives the
                // stored value, which may be null.
                if (RelinguishDefaultChanged != null)
                {
                    RelinguishDefaultChanged(this, new EventArgs(_relinquishDefault));
                }
            }
        }

        public string PresentValue
        {
            get
            {
                // A null field reads as an empty string, so this getter never returns null even
                // though the field and the delegate argument can hold null.
                return _presentValue ?? string.Empty;
            }
            set
            {
                _presentValue = value;
                // No OnPropertyChanged call here; a change is reported only through
                // PresentValueReceived, so property-change listeners are not told.
                if (PresentValueReceived != null)
                {
                    PresentValueReceived(this, new EventArgs(_presentValue));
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
                    StateTextChanged(this, new EventArgs(_stateText));
                }
            }
        }

        /// <summary>
        /// ControllerReference notifies only through OnPropertyChanged and has no delegate of its
        /// own.
        /// </summary>
        public string ControllerReference
        {
            get
            {
                return _controllerReference;
            }
            set
            {
                _controllerReference = value;
                OnPropertyChanged("ControllerReference");
            }
        }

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
                    PriorityArrayChanged(this, new EventArgs(_priorityArray));
                }
            }
        }

        public string AlarmValues
        {
            get
            {
                return _alarmValues;
            }
            set
            {
                _alarmValues = value;
                OnPropertyChanged("AlarmValues");
                if (AlarmValueChanged != null)
                {
                    AlarmValueChanged(this, new EventArgs(_alarmValues));
                }
            }
        }

        public string FaultValues
        {
            get
            {
                return _faultvalues;
            }
            set
            {
                _faultvalues = value;
                OnPropertyChanged("FaultValues");
                if (FaultValueChanged != null)
                {
                    FaultValueChanged(this, new EventArgs(_faultvalues));
                }
            }
        }

        /// <summary>
        /// Only assigning a new TransitionEvents object notifies; edits inside the current object
        /// do not pass through this setter.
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
