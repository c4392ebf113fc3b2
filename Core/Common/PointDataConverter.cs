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

        private static readonly string[] EventStates = { "normal", "fault", "offnormal", "high-limit", "low-limit", "life-safety-alarm" };

        private static readonly string[] Reliabilities =
        {
            "no-fault-detected", "no-sensor", "over-range", "under-range", "open-loop", "shorted-loop", "no-output",
            "unreliable-other", "process-error", "multi-state-fault", "configuration-error"
        };

        /// <summary>
        /// The name of an Event_State value read from a controller (its number as text); the text itself when it is
        /// no known number.
        /// </summary>
        public static string GetEventStateString(string eventState)
        {
            return Name(EventStates, eventState);
        }

        /// <summary>
        /// The name of a Reliability value read from a controller (its number as text); the text itself when it is
        /// no known number.
        /// </summary>
        public static string GetReliabilityString(string reliability)
        {
            return Name(Reliabilities, reliability);
        }

        private static string Name(string[] names, string value)
        {
            return int.TryParse(value, out int index) && index >= 0 && index < names.Length ? names[index] : value;
        }
    }
}
