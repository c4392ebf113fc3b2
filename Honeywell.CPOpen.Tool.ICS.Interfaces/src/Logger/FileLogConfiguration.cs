/*
 * Settings for the file logger: folder names, the 1 MB rollover size, the base log file name, the
 * archive pattern "{name}_{timestamp}.zip" and the line layout "[time | level ][tag]: message".
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger
{
    public class FileLogConfiguration
    {
        public const string LOG_FOLDER_NAME = "Honeywell_logs";
        public const string ARCHIVE_FOLDER_NAME = "archive";
        public long MaxLogfileSize = 1048576; // 1 MB
        public string LogFileName = "ics_log";
        public string LogArchiveFileNameFormat = "{0}_{1}.zip";
        public string LogMessageFormat = "[{0:MM-dd-yy H:mm:ss.fff} | {1} ][{2}]: {3}";
    }
}
