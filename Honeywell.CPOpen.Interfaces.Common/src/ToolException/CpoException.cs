/*
 * Application exception carrying a flag for whether its message may be shown to the user.
 */
using System;

namespace Honeywell.CPOpen.Interfaces.Common.ToolException
{
    public class CpoException : Exception
    {
        #region public constructor
        /// <summary>
        /// Chains with an empty message, then a null inner exception, so every path ends in the
        /// three-argument constructor.
        /// </summary>
        public CpoException(bool canDisplayToUser)
            : this(canDisplayToUser, string.Empty)
        {

        }

        public CpoException(bool canDisplayToUser, string message)
            : this(canDisplayToUser, message, null)
        {

        }

        public CpoException(bool canDisplayToUser, string message, Exception innerException)
            : base(message, innerException)
        {
            this.CanDisplayToUser = canDisplayToUser;
        }
        #endregion


        public bool CanDisplayToUser
        {
            get; set;
        }
    }
}
