/*
 * Keeps the preferences in a dictionary loaded once from the file, so reads never touch the disk,
 * while each SetValue rewrites the whole file from the dictionary. One lock covers reads, changes
 * and the file write, so two threads never write the file at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The platform's preferences store: key=value lines in one file, written on every change.
    /// </summary>
    public class UserPreferences : IUserPreferences
    {
        private readonly string _path;

        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        private readonly object _lock = new object();

        /// <summary>
        /// Loads the preferences kept in the file, if it exists.
        /// </summary>
        public UserPreferences(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    // Splits at the first '=', so a value may itself contain '='. Unlike Settings,
                    // nothing is trimmed, and a line with no key before its '=' is skipped. A key
                    // seen twice keeps its last value.
                    var separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        _values[line.Substring(0, separator)] = line.Substring(separator + 1);
                    }
                }
            }
        }

        public T GetValue<T>(string key)
        {
            lock (_lock)
            {
                string value;
                // Values are converted with the invariant culture, the way SetValue wrote them; an
                // absent key gives default(T), such as 0 for int or null for string.
                return _values.TryGetValue(key, out value)
                    ? (T) Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)
                    : default(T);
            }
        }

        public void SetValue<T>(string key, T value)
        {
            lock (_lock)
            {
                // A double 1.5 is stored as "1.5" whatever the current culture.
                _values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                File.WriteAllLines(_path, _values.Select(x => x.Key + "=" + x.Value));
            }
        }

        public bool DoesValueExist(string key)
        {
            lock (_lock)
            {
                return _values.ContainsKey(key);
            }
        }
    }
}
