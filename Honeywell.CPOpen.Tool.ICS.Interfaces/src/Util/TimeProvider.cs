using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// Gives the time stamp that log messages carry.
    /// </summary>
    public static class TimeProvider
    {
        /// <summary>
        /// The current local time, formatted for a log line.
        /// </summary>
        public static string GetCurrentTime()
        {
            return DateTime.Now.ToString("MM-dd-yy H:mm:ss.fff");
        }
    }
}
