namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The platform's key/value store of the user's settings, kept across starts.
    /// </summary>
    public interface IUserPreferences
    {
        /// <summary>
        /// The stored value of a key, or the type's default when the key is not stored.
        /// </summary>
        T GetValue<T>(string key);

        /// <summary>
        /// Stores a value under a key, replacing the one stored before.
        /// </summary>
        void SetValue<T>(string key, T value);

        /// <summary>
        /// True when a value is stored under the key.
        /// </summary>
        bool DoesValueExist(string key);
    }
}
