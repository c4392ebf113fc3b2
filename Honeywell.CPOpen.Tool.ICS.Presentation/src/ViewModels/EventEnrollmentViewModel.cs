/*
 * Gives the inherited event enrollment base a TransitionEvents holder, which is created in the
 * constructor and can be replaced through a notifying setter.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class EventEnrollmentViewModel : EventEnrollmentBase
    {
        private TransitionEvents _transitionEvents;

        public EventEnrollmentViewModel()
        {
            this.TransitionEvents = new TransitionEvents();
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
