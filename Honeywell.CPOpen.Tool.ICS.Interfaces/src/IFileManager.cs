namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    /// <summary>
    /// The platform's file access, relative to the application's storage folder.
    /// </summary>
    public interface IFileManager
    {
        /// <summary>
        /// The paths of the files in a folder; empty when the folder does not exist.
        /// </summary>
        string[] ListOfFiles(string folderPath);

        /// <summary>
        /// The size of a file in bytes; 0 when it does not exist.
        /// </summary>
        long FileSize(string filePath);

        /// <summary>
        /// Appends lines to a file, creating it and its folder when missing.
        /// </summary>
        void WriteLines(string filePath, string[] lines);

        /// <summary>
        /// Compresses a file into a zip archive and returns the archive's path.
        /// </summary>
        string CompressFile(string sourceFilePath, string archiveFilePath);

        /// <summary>
        /// Deletes a file.
        /// </summary>
        void DeleteFile(string filePath);
    }
}
