/*
 * Holds three acknowledgement flags, one per transition kind, as bindable properties. Each setter
 * stores the value and then raises PropertyChanged with that property's name, so bound views
 * refresh.
 */
using Honeywell.CPOpen.Tool.ICS.Presentation.Annotations;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AckedTransitions : INotifyPropertyChanged
    {
        #region private Variables
        private bool _toOffNormal;
        private bool _toFault;
        private bool _toNormal;
        #endregion

        #region Public Properties

        public bool ToOffNormal
        {
            get { return _toOffNormal; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                _toOffNormal = value;
                OnPropertyChanged(nameof(ToOffNormal));
            }
        }

        public bool ToFault
        {
            get { return _toFault; }
            set
            {
                _toFault = value;
                OnPropertyChanged(nameof(ToFault));
            }
        }

        public bool ToNormal
        {
            get { return _toNormal; }
            set
            {
                _toNormal = value;
                OnPropertyChanged(nameof(ToNormal));
            }
        }

        #endregion
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters pass the name explicitly; a call with no argument gets the caller's member
        /// name through CallerMemberName.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local means a subscriber removed after the null check
            // cannot make the invocation hit null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
