using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using SQLite.Net.Interop;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The platform's database context: the SQLite platform that the data access layer opens its connection with.
    /// </summary>
    public class DatabaseContext : IDatabaseContext
    {
        private readonly ISQLitePlatform _platform;

        /// <summary>
        /// Hands out the given platform.
        /// </summary>
        public DatabaseContext(ISQLitePlatform platform)
        {
            _platform = platform;
        }

        /// <summary>
        /// The SQLite platform of this process.
        /// </summary>
        public ISQLitePlatform GetPlatform()
        {
            return _platform;
        }
    }
}
