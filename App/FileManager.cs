/*
 * Carries out the IFileManager file operations on disk below one root folder, and every path goes
 * through Resolve first.
 */
using System.IO;
using System.IO.Compression;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The platform's file access: paths are taken relative to the application's storage folder.
    /// </summary>
    public class FileManager : IFileManager
    {
        private readonly string _root;

        /// <summary>
        /// Works in the given storage folder.
        /// </summary>
        public FileManager(string root)
        {
            _root = root;
        }

        public string[] ListOfFiles(string folderPath)
        {
            var folder = Resolve(folderPath);
            // Full paths of the files directly in the folder; a missing folder gives an empty
            // array.
            return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        }

        public long FileSize(string filePath)
        {
            var file = new FileInfo(Resolve(filePath));
            // A missing file has size 0.
            return file.Exists ? file.Length : 0;
        }

        public void WriteLines(string filePath, string[] lines)
        {
            var file = Resolve(filePath);
            // Creates the parent folders first; the lines are always appended, never replacing
            // existing content.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.AppendAllLines(file, lines);
        }

        public string CompressFile(string sourceFilePath, string archiveFilePath)
        {
            var source = Resolve(sourceFilePath);
            var archive = Resolve(archiveFilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(archive));
            // An older archive is deleted so the zip holds only this file, as one entry under its
            // file name; the full archive path is returned.
            File.Delete(archive);
            using (var zip = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(source, Path.GetFileName(source));
            }

            return archive;
        }

        public void DeleteFile(string filePath)
        {
            File.Delete(Resolve(filePath));
        }

        private string Resolve(string path)
        {
            // Path.Combine drops the root when the path is already rooted, so absolute paths pass
            // through unchanged.
            return Path.Combine(_root, path);
        }
    }
}
