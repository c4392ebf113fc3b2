using System;

namespace Honeywell.CPOpen.Interfaces.Common.Quality
{
    /// <summary>
    /// Marker attribute with no members, used to exclude a type from quality checks.
    /// </summary>
    public class IgnoreQualityCheck : Attribute
    {

    }
}
