/*
 * Gathers log files for export on top of the injected file manager. PrepareCurrentLog compresses
 * the live log files into one fixed-name zip inside the archive folder and returns its path,
 * PrepareAllLogs lists everything in the archive folder, and the two Clean methods delete either
 * that one zip or the whole folder contents. The archive folder is the same one FileLogger writes
 * its rolled-over logs to, so PrepareAllLogs returns both those rolled-over archives and any zip
 * made here.
 */
using System;
using System.IO;


namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    public class FileLogExporter : ILogExporter
    {
        private IFileManager _fileService;

        /// <summary>
        /// Own instance, read only for the base log file name used to pick files.
        /// </summary>
        private Logger.FileLogConfiguration _config;

        /// <summary>
        /// Fixed name, so each PrepareCurrentLog writes to the same path.
        /// </summary>
        public const string ARCHIVE_FILE_NAME = "honeywell_logs_archive.zip";

        public FileLogExporter(IFileManager fileService)
        {
            _fileService = fileService;
            _config = new Logger.FileLogConfiguration();
        }

        /// <summary>
        /// Resolves to Honeywell_logs/archive/ plus the fixed zip name.
        /// </summary>
        private string ArchiveFilePath => Path.Combine(ArchiveFolderPath, ARCHIVE_FILE_NAME);

        private string ArchiveFolderPath =>
            Path.Combine(Logger.FileLogConfiguration.LOG_FOLDER_NAME,
                Logger.FileLogConfiguration.ARCHIVE_FOLDER_NAME);

        public void CleanTemporaryLogs()
        {
            // Deletes only the first listed file whose path contains the zip name, then stops;
            // rolled-over archives with other names stay.
            var files = _fileService.ListOfFiles(ArchiveFolderPath);
            foreach (var file in files)
            {
                if (file.Contains(ARCHIVE_FILE_NAME))
                {
                    _fileService.DeleteFile(file);
                    break;
                }
            }
        }

        public void CleanArchivedLogs()
        {
            // Deletes every listed file in the archive folder, the export zip included; files in
            // the main log folder are untouched.
            var files = _fileService.ListOfFiles(ArchiveFolderPath);
            foreach (var file in files)
            {
                _fileService.DeleteFile(file);
            }
        }

        public string PrepareCurrentLog()
        {
            var filePath = string.Empty;
            // Matches by substring, so any file in the log folder whose path contains "ics_log" is
            // compressed.
            var files = _fileService.ListOfFiles(Logger.FileLogConfiguration.LOG_FOLDER_NAME);
            foreach (var file in files)
            {
                if (file.Contains(_config.LogFileName))
                {
                    // If several files match, the path returned by the last CompressFile call is
                    // kept.
                    filePath = _fileService.CompressFile(file, ArchiveFilePath);
                }
            }

            // A zero-size archive counts as nothing to export and gives an empty string; if no
            // file matched, filePath is already empty.
            if (_fileService.FileSize(ArchiveFilePath) == 0)
                return string.Empty;

            return filePath;
        }

        public string[] PrepareAllLogs()
        {
            return _fileService.ListOfFiles(ArchiveFolderPath);
        }
    }
}
