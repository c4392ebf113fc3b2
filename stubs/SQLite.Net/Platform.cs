// Stands in for SQLite.Net-PCL's generic (desktop) platform, SQLite.Net.Platform.Generic; sqlite-net-pcl loads the
// native library itself, so the platform only reads the last row id.
using SQLite.Net.Interop;

namespace SQLite.Net.Platform.Generic
{
    /// <summary>
    /// The platform of a desktop process.
    /// </summary>
    public class SQLitePlatformGeneric : ISQLitePlatform, ISQLiteApi
    {
        /// <summary>
        /// This platform is its own API.
        /// </summary>
        public ISQLiteApi SQLiteApi
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The row id of the last row inserted on the handle's connection.
        /// </summary>
        public long LastInsertRowid(IDbHandle db)
        {
            return global::SQLite.SQLite3.LastInsertRowid(((DbHandle) db).Handle);
        }
    }
}
