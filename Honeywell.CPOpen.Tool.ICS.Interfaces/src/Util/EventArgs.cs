/*
 * Wraps one value of any type as event data that handlers can read or replace.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        /// <summary>
        /// Leaves Value at default(T) until it is assigned.
        /// </summary>
        public EventArgs()
        {
        }

        public T Value { get; set; }
    }
}
