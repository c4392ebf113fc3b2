namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    /// <summary>
    /// Prepares the log files for export and cleans them up afterwards.
    /// </summary>
    public interface ILogExporter
    {
        /// <summary>
        /// Deletes the archive made for the last export.
        /// </summary>
        void CleanTemporaryLogs();

        /// <summary>
        /// Deletes every archived log.
        /// </summary>
        void CleanArchivedLogs();

        /// <summary>
        /// Compresses the current log and returns the archive's path, or empty on failure.
        /// </summary>
        string PrepareCurrentLog();

        /// <summary>
        /// The paths of all archived logs.
        /// </summary>
        string[] PrepareAllLogs();
    }
}
