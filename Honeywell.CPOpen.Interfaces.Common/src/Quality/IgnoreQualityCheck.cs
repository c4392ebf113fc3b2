using System;

namespace Honeywell.CPOpen.Interfaces.Common.Quality
{
    /// <summary>
    /// Marker attribute used to exclude a type from quality checks.
    /// </summary>
    public class IgnoreQualityCheck : Attribute
    {
        /// <summary>
        /// Marks a type as excluded from quality checks.
        /// </summary>
        public IgnoreQualityCheck()
        {
        }

        /// <summary>
        /// Marks a type as excluded from quality checks, giving the reason.
        /// </summary>
        /// <param name="reason">Why the type is excluded.</param>
        public IgnoreQualityCheck(string reason)
        {
            Reason = reason;
        }

        /// <summary>
        /// Why the type is excluded.
        /// </summary>
        public string Reason { get; }
    }
}
