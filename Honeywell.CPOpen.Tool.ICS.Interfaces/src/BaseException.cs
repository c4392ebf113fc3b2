/*
 * Defines an exception that carries two texts: the usual diagnostic Message and a separate
 * UserMessage meant for display, which every constructor stores no matter which base constructor
 * it calls.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    public class BaseException : Exception
    {
        private string _userMessage;

        /// <summary>
        /// Calls no base constructor with a message, so Message keeps the runtime's default text
        /// and only UserMessage holds the caller's text.
        /// </summary>
        public BaseException(string userMesage)
        {
            _userMessage = userMesage;
        }

        public BaseException(string message, string userMessage) : base(message)
        {
            _userMessage = userMessage;
        }

        public BaseException(string message, Exception inner, string userMessage) : base(message, inner)
        {
            _userMessage = userMessage;
        }

        public string UserMessage => _userMessage;
    }
}
