/*
 * Two flags say whether the high and low limits are enabled. Each setter stores the value and
 * raises PropertyChanged with the property's name as a literal, on every assignment whether or not
 * the value changed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Honeywell.CPOpen.Tool.ICS.Presentation.Annotations;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class LimitEnable : INotifyPropertyChanged
    {
        private bool _highLimitEnable;
        private bool _lowLimitEnable;

        /// <summary>
        /// High limit enable
        /// </summary>
        public bool HighLimitEnable
        {
            get { return _highLimitEnable; }
            set
            {
                _highLimitEnable = value;
                // A misspelled literal here would still compile but leave name-filtered bindings
                // stale.
                OnPropertyChanged("HighLimitEnable");
            }
        }

        /// <summary>
        /// Low limit enable.
        /// </summary>
        public bool LowLimitEnable
        {
            get { return _lowLimitEnable; }
            set
            {
                _lowLimitEnable = value;
                OnPropertyChanged("LowLimitEnable");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy guards against the event becoming null between the check and the
            // call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
