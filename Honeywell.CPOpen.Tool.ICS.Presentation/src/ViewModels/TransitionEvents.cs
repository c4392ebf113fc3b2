/*
 * Holds three independent bool flags named for the to-offnormal, to-fault and to-normal
 * transitions, each defaulting to false and raising PropertyChanged with its own name when set. No
 * flag constrains another, so any combination is allowed, including all true or all false.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region using
    using Annotations;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    #endregion

    public class TransitionEvents : INotifyPropertyChanged
    {
        #region declarations
        private bool _toOffNormal;
        private bool _toFault;
        private bool _toNormal;

        public bool ToOffNormal
        {
            get { return _toOffNormal; }
            set
            {
                _toOffNormal = value;
                OnPropertyChanged();
            }
        }

        public bool ToFault
        {
            get { return _toFault; }
            set
            {
                _toFault = value;
                OnPropertyChanged();
            }
        }

        public bool ToNormal
        {
            get { return _toNormal; }
            set
            {
                _toNormal = value;
                OnPropertyChanged();
            }
        }

        #endregion declarations

        #region events
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copies the delegate first so the null test and the call use the same handler list.
            // With no subscribers, the setter just stores the value.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion events
    }
}
