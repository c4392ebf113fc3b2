using System;
using System.Runtime.Serialization;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Exceptions
{
	/// <summary>
	/// Represents errors that occur during Bacnet BACS framework execution
	/// </summary>
	[DataContract]
	public class BacnetCommunicationFrameworkException : Exception
	{

        /// <summary>
        /// Initializes a new instance of the <see cref="BacnetCommunicationFrameworkException"/> class.
        /// </summary>
        public BacnetCommunicationFrameworkException()
        {
        }

	    /// <summary>
        /// Initializes a new instance of the <see cref="BacnetCommunicationFrameworkException"/> class.
	    /// </summary>
	    /// <param name="message">The message.</param>
		public BacnetCommunicationFrameworkException(String message) : base(message)
		{

		}

        /// <summary>
        /// Initializes a new instance of the <see cref="BacnetCommunicationFrameworkException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
		public BacnetCommunicationFrameworkException(String message, Exception inner) : base(message,inner)
		{
		}

	}
}
