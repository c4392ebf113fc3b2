/*
 * Holds three texts named for the offnormal, fault and normal transitions, each null until
 * assigned and raising PropertyChanged with its own name when set. Nothing links these strings to
 * the TransitionEvents flags, so keeping them in step is up to the caller.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region using
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Annotations;
    #endregion

    public class TransitionEventsText : INotifyPropertyChanged
    {
        #region declarations
        private string _toOffNormalText;
        private string _toFaultText;
        private string _toNormalText;

        public string ToOffNormalText
        {
            get { return _toOffNormalText; }
            set
            {
                _toOffNormalText = value;
                OnPropertyChanged();
            }
        }

        public string ToFaultText
        {
            get { return _toFaultText; }
            set
            {
                _toFaultText = value;
                OnPropertyChanged();
            }
        }

        public string ToNormalText
        {
            get { return _toNormalText; }
            set
            {
                _toNormalText = value;
                OnPropertyChanged();
            }
        }
        #endregion declarations

        #region events
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Reads the event once into a local, so a subscriber leaving between the test and the
            // call cannot cause a null invocation. Assigning the same text again still raises the
            // event.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion events
    }
}
