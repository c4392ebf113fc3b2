using Honeywell.CPOpen.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Common
{
    /// <summary>
    /// Turns values read from a controller into the text the screens show.
    /// </summary>
    public static class PointDataConverter
    {
        /// <summary>
        /// The name of a device's System_Status value.
        /// </summary>
        public static string GetSystemStatus(int systemStatus)
        {
            return ((SystemStatus) systemStatus).ToString();
        }
    }
}
