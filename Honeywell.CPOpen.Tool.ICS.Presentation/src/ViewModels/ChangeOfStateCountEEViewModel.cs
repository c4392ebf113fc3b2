/*
 * Adds a TransitionEvents holder to the inherited event enrollment base. The holder is created in
 * the constructor and replacing it calls OnPropertyChanged.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class ChangeOfStateCountEEViewModel : EventEnrollmentBase
    {
        private TransitionEvents _transitionEvents;

        public ChangeOfStateCountEEViewModel()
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
