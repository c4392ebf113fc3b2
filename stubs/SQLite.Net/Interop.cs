// Stands in for SQLite.Net-PCL's SQLite.Net.Interop: the platform, its API, the handle, the open flags and the result
// codes that 004 names.
namespace SQLite.Net.Interop
{
    /// <summary>
    /// What a platform hands the connection; here only the call that reads the last inserted row id.
    /// </summary>
    public interface ISQLitePlatform
    {
        /// <summary>
        /// The platform's native SQLite calls.
        /// </summary>
        ISQLiteApi SQLiteApi { get; }
    }

    /// <summary>
    /// The native SQLite calls that 004 makes itself.
    /// </summary>
    public interface ISQLiteApi
    {
        /// <summary>
        /// The row id of the last row inserted on the connection of the handle.
        /// </summary>
        long LastInsertRowid(IDbHandle db);
    }

    /// <summary>
    /// An open database connection's native handle.
    /// </summary>
    public interface IDbHandle
    {
    }

    /// <summary>
    /// Receives the connection's SQL trace.
    /// </summary>
    public interface ITraceListener
    {
        /// <summary>
        /// One traced statement or timing line.
        /// </summary>
        void Receive(string message);
    }

    /// <summary>
    /// How a connection opens its file; the bits are SQLite's own.
    /// </summary>
    [System.Flags]
    public enum SQLiteOpenFlags
    {
        ReadWrite = 2,
        FullMutex = 0x10000
    }

    /// <summary>
    /// SQLite's result codes; a code not named here still passes through as its number.
    /// </summary>
    public enum Result
    {
        Busy = 5
    }
}
