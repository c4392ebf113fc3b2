/*
 * Extends the inherited event enrollment base with deadband and reference strings and a
 * TransitionEvents holder. Each setter stores the value and then calls the inherited
 * OnPropertyChanged with the property's name.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class ElapsedTimeEEViewModel : EventEnrollmentBase
    {
        private string _deadband;
        private TransitionEvents _transitionEvents;
        private string _reference;

        /// <summary>
        /// TransitionEvents is created up front, while Deadband and Reference stay null until
        /// assigned.
        /// </summary>
        public ElapsedTimeEEViewModel()
        {
            this.TransitionEvents = new TransitionEvents();
        }
        /// <summary>
        /// Kept as a string, so no numeric parsing or range check happens here.
        /// </summary>
        public string Deadband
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

        public string Reference
        {
            get
            {
                return _reference;
            }
            set
            {
                _reference = value;
                OnPropertyChanged("Reference");
            }
        }
    }
}
