/*
 * Holds a machine name and an IP address as bindable values and raises PropertyChanged whenever
 * either one is assigned, so listeners can re-read them. Each setter stores the field first and
 * then notifies, so a handler that reads the property sees the new value.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class CPOStudioModel : INotifyPropertyChanged
    {
        private string _machineName;
        private string _iPAddress;       

        public string MachineName
        {
            get
            {
                return this._machineName;
            }
            set
            {
                // The event fires on every assignment, including when the value is unchanged.
                this._machineName = value;
                // The literal must match the property name exactly, so renaming the property means
                // updating this string.
                this.OnPropertyChanged("MachineName");
            }
        }

        public string IPAddress
        {
            get
            {
                return this._iPAddress;
            }
            set
            {
                this._iPAddress = value;
                this.OnPropertyChanged("IPAddress");
            }
        }                             

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local keeps the null check and the call on the same list,
            // even if a handler is removed on another thread in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
