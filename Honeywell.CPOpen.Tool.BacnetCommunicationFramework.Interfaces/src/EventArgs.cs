using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// Represents a generic event argument
    /// </summary>
    /// <typeparam name="T">Type of the event</typeparam>
    public class EventArgs<T>: EventArgs
    {
        /// <summary>
        /// Default contructor for this type
        /// </summary>
        /// <param name="value">Value of the event argument</param>
        public EventArgs(T value)
        {
            // The value is stored as given, null included; the parameterless constructor leaves it
            // at default(T), and the public setter lets handlers replace it later.
            Value = value;
        }
        
        /// <summary>
        /// Default contructor for this type
        /// </summary>
        public EventArgs()
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets value of the argument of the event
        /// </summary>
        public T Value { get; set; }

        #endregion
    }
}
