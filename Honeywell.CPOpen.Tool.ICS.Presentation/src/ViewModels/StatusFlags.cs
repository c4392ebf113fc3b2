namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region using
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Annotations;
    #endregion

    /// <summary>
    /// The class provides the status which needs to be shown
    /// </summary>
    public class StatusFlags : INotifyPropertyChanged
    {   
        #region // - - - - - - -  declarations- - - - - - - - - - - - - ****
        /// <summary>
        /// Four independent flags. None implies or clears another, so a point can be InAlarm and
        /// Fault at once. All four start false.
        /// </summary>
        private bool _inAlarm;
        private bool _fault;
        private bool _overridden;
        private bool _outOfService;
        #endregion // - - - - - - -  declarations ends here   - - - - - - - - ****

        #region // - - - - - - -  properties - - - - - - - - - - - - - - ****

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StatusFlags"/> is alarm.
        /// </summary>
        /// <value><c>true</c> if alarm; otherwise, <c>false</c>.</value>
        public bool InAlarm
        {
            get { return _inAlarm; }
            set
            {
                _inAlarm = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StatusFlags"/> is fault.
        /// </summary>
        /// <value><c>true</c> if fault; otherwise, <c>false</c>.</value>
        public bool Fault
        {
            get { return _fault; }
            set
            {
                _fault = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StatusFlags"/> is overridden.
        /// </summary>
        /// <value><c>true</c> if overridden; otherwise, <c>false</c>.</value>
        public bool Overridden
        {
            get { return _overridden; }
            set
            {
                _overridden = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StatusFlags"/> is OutOfService.
        /// </summary>
        /// <value><c>true</c> if out of service; otherwise, <c>false</c>.</value>
        public bool OutOfService
        {
            get { return _outOfService; }
            set
            {
                // Separate from PointCheckoutBase.OutOfService, which raises its own typed event.
                // Setting this one raises no such event.
                _outOfService = value;
                OnPropertyChanged();
            }
        }
        #endregion // - - - - - - -  properties ends here - - - - - - - - -****

        #region // - - - - - - -  Implementation - - - - - - - - - - - - - ****
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Change notices stay on this object. A PointCheckoutBase holding it reports only when
            // the whole StatusFlags is replaced, so a view follows single flags only by binding to
            // these properties directly. The handler is copied first, so an unsubscribe racing
            // with this call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // - - - - - - -  Implementation ends here - - - - - - - -****
    }
}
