using System.Collections.Generic;
using System.IO;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The start's settings file: one key=value a line, # starts a comment.
    /// </summary>
    public class Settings
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>
        /// Reads the settings file.
        /// </summary>
        public Settings(string path)
        {
            Folder = Path.GetDirectoryName(Path.GetFullPath(path));
            foreach (var line in File.ReadAllLines(path))
            {
                var text = line.Trim();
                var separator = text.IndexOf('=');
                if (text.StartsWith("#") || separator <= 0)
                {
                    continue;
                }

                _values[text.Substring(0, separator).Trim()] = text.Substring(separator + 1).Trim();
            }
        }

        /// <summary>
        /// The folder of the settings file, against which relative paths are taken.
        /// </summary>
        public string Folder { get; }

        /// <summary>
        /// The value of a key, or the default when the file does not name it.
        /// </summary>
        public string Get(string key, string defaultValue = null)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// A path setting made absolute against the given folder.
        /// </summary>
        public string GetPath(string key, string folder)
        {
            return Path.GetFullPath(Path.Combine(folder, Get(key)));
        }
    }
}
