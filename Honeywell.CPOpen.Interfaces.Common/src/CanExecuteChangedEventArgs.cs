/*
 * Event arguments carrying one untyped object value, passed in through the constructor and still
 * writable afterwards.
 */
using System;

namespace Honeywell.CPOpen.Interfaces.Common
{
    public class CanExecuteChangedEventArgs:EventArgs
    {
        public object Value { get; set; }

        public CanExecuteChangedEventArgs(object value)
        {
            Value = value;
        }
    }
}
