using SQLite.Net.Interop;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    /// <summary>
    /// What the platform hands the data access layer for its database connection.
    /// </summary>
    public interface IDatabaseContext
    {
        /// <summary>
        /// The SQLite platform the connection is opened with.
        /// </summary>
        ISQLitePlatform GetPlatform();
    }
}
