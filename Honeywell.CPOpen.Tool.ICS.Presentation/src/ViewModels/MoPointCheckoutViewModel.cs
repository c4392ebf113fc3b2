/*
 * Holds the checkout state of one multi-state output point: strings for the point's values and
 * texts, a TransitionEvents object, and status, event and time stamp members set up by the
 * constructor. Setters store the value and, except for PresentValue, call OnPropertyChanged with
 * the property name. Six of the setters then raise a dedicated event with the stored string. There
 * is no validation or change detection, so any assignment, including a repeat, notifies.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Interfaces = Honeywell.CPOpen.Tool.ICS.Interfaces;
    using System;

    /// <summary>
    /// View model for a multi-state output point under checkout; its members match the multi-state
    /// input model.
    /// </summary>
    public class MoPointCheckoutViewModel : PointCheckoutBase
    {
        #region "Private Members"
        /// <summary>
        /// NumberOfStates is kept as a string, and it is neither parsed nor checked against
        /// StateText here.
        /// </summary>
        private string _numberofstates;
        private string _relinquishDefault;
        private string _presentValue;
        private string _stateText;

        private string _controllerReference;
        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Subscribers get the stored string in EventArgs&lt;string&gt;. Each event is raised
        /// synchronously from its property's setter, on the thread that assigns the property.
        /// </summary>
        public event EventHandler<EventArgs<string>> PresentValueReceived;

        public event EventHandler<EventArgs<string>> AlarmValueChanged;

        public event EventHandler<EventArgs<string>> FaultValueChanged;

        public event EventHandler<EventArgs<string>> PriorityArrayChanged;

        public event EventHandler<EventArgs<string>> StateTextChanged;

        public event EventHandler<EventArgs<string>> RelinguishDefaultChanged;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Initialises the helper objects and the status, so a freshly built instance exposes no
        /// null flags, enable, acknowledged-transition or transition objects.
        /// </summary>
        public MoPointCheckoutViewModel()
        {
            this.StatusFlags = new StatusFlags();
            this.EventEnable = new EventEnable();
            this.AckedTransitions = new AckedTransitions();
            // Fixed at three entries, all null until time stamps are assigned.
            EventTimeStamps = new string[3];
            // Starts with the status string the helper maps for code 5.
            CheckoutStatus = PointTypeMapperHelper.GetPointCheckoutStatusString(5);
            // Assigned through the setter, which also calls OnPropertyChanged for TransitionEvents
            // during construction.
            this.TransitionEvents = new TransitionEvents();
        }

        #endregion
        #region "Public Members"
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
                // The new value is stored before OnPropertyChanged and RelinguishDefaultChanged
                // run, so handlers reading the property see it.
                _relinquishDefault = value;
                OnPropertyChanged("RelinquishDefault");
                // The event name is spelled as declared above; subscribers must use that spelling.
                if (RelinguishDefaultChanged != null)
                {
                    RelinguishDefaultChanged(this, new Interfaces.Common.Util.EventArgs<string>(_relinquishDefault));
                }
            }
        }

        public string PresentValue
        {
            get
            {
                // Readers get an empty string instead of null, while the event may pass null.
                return _presentValue ?? string.Empty;
            }

            // No PropertyChanged is raised here; listeners must subscribe to PresentValueReceived.
            set
            {
                // Every assignment raises PresentValueReceived, even when the value equals the
                // current one.
                _presentValue = value;
                if (PresentValueReceived != null)
                {
                    PresentValueReceived(this, new Interfaces.Common.Util.EventArgs<string>(_presentValue));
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
                // Notification order here is OnPropertyChanged first, then StateTextChanged.
                _stateText = value;
                OnPropertyChanged("StateText");
                if (StateTextChanged != null)
                {
                    StateTextChanged(this, new Interfaces.Common.Util.EventArgs<string>(_stateText));
                }
            }
        }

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

        private string _priorityArray;

        public string PriorityArray
        {
            get
            {
                return _priorityArray;
            }
            set
            {
                // Null is accepted and forwarded unchanged to PriorityArrayChanged subscribers.
                _priorityArray = value;
                OnPropertyChanged("PriorityArray");
                if (PriorityArrayChanged != null)
                {
                    PriorityArrayChanged(this, new Interfaces.Common.Util.EventArgs<string>(_priorityArray));
                }
            }
        }

        private string _alarmValues;

        public string AlarmValues
        {
            get
            {
                return _alarmValues;
            }
            set
            {
                // The string is stored and forwarded as given, with no parsing or validation.
                _alarmValues = value;
                OnPropertyChanged("AlarmValues");
                if (AlarmValueChanged != null)
                {
                    AlarmValueChanged(this, new Interfaces.Common.Util.EventArgs<string>(_alarmValues));
                }
            }
        }

        private string _faultvalues;

        public string FaultValues
        {
            get
            {
                return _faultvalues;
            }
            set
            {
                // As in the alarm setter, bindings are notified before FaultValueChanged
                // subscribers.
                _faultvalues = value;
                OnPropertyChanged("FaultValues");
                if (FaultValueChanged != null)
                {
                    FaultValueChanged(this, new Interfaces.Common.Util.EventArgs<string>(_faultvalues));
                }
            }
        }

        private TransitionEvents _transitionEvents;

        public TransitionEvents TransitionEvents
        {
            get
            {
                return _transitionEvents;
            }
            set
            {
                // Replacing the object is the only change that notifies; edits inside the existing
                // TransitionEvents instance do not reach this setter.
                _transitionEvents = value;
                OnPropertyChanged("TransitionEvents");
            }
        }

        #endregion
    }
}
