/*
 * Holds three independent on/off flags for the to-off-normal, to-fault and to-normal transitions
 * and reports each change through INotifyPropertyChanged. Each setter stores its value and then
 * calls OnPropertyChanged with a literal property name. No old and new values are compared, so
 * assigning the same value still raises the event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Honeywell.CPOpen.Tool.ICS.Presentation.Annotations;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class EventEnable : INotifyPropertyChanged
    {
        private bool _toOffNormal;
        private bool _toFault;
        private bool _toNormal;

        /// <summary>
        ///     To off normal
        /// </summary>
        public bool ToOffNormal
        {
            get { return _toOffNormal; }
            set
            {
                _toOffNormal = value;
                // The literal must match the property name exactly, or listeners that filter by
                // name miss the update.
                OnPropertyChanged("ToOffNormal");
            }
        }

        /// <summary>
        ///     To fault.
        /// </summary>
        public bool ToFault
        {
            get { return _toFault; }
            set
            {
                _toFault = value;
                OnPropertyChanged("ToFault");
            }
        }

        /// <summary>
        ///     To normal.
        /// </summary>
        public bool ToNormal
        {
            get { return _toNormal; }
            set
            {
                _toNormal = value;
                OnPropertyChanged("ToNormal");
            }
        }
        /// <summary>
        ///     Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means a handler unsubscribing between the null
            // test and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
