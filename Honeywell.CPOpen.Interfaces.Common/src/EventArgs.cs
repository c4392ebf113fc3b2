using System;

namespace Honeywell.CPOpen.Interfaces.Common
{
    /// <summary>
    /// Provides data for various events.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the value that accompanies the changed value event.
    /// </typeparam>
    public class EventArgs<T> : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EventArgs{T}" /> class.
        /// </summary>
        /// <param name="value">The value of the new item.</param>
        public EventArgs(T value) 
        {            
            // Stores the value as given; null is accepted when T permits it.
            this.Value = value; 
        }
        /// <summary>
        /// Leaves Value at default(T), null or zero, until a caller assigns it.
        /// </summary>
        public EventArgs()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value of the changed item.
        /// </summary>
        public T Value { get; set; }

        #endregion
    }
}
