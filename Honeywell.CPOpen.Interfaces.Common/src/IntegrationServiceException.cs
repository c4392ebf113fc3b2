/*
 * Declares an exception type that adds no members of its own and passes an optional message and
 * inner exception to the base Exception.
 */
using System;

namespace Honeywell.CPOpen.Interfaces.Common
{
    public class IntegrationServiceException : Exception
    {
        public IntegrationServiceException() : base()
        {
        }

        /// <summary>
        /// The inner exception becomes InnerException, so the underlying cause travels with this
        /// exception.
        /// </summary>
        public IntegrationServiceException(string message, Exception innerException) : 
            base(message, innerException)
        {
        }

        public IntegrationServiceException(string message) : base(message)
        {
        }
    }
}
