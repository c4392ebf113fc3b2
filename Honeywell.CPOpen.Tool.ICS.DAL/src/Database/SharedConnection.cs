/*
 * Holds one static SQLite connection for all subclasses, opened by the static constructor the
 * first time the type is used. It reads DBFilePathHolder.FilePath at that moment.
 */
using SQLite.Net;
using SQLite.Net.Interop;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    public class SharedConnection
    {
        protected static SQLiteConnection Connection;

        static SharedConnection()
        {
            var platform = InversionOfControlWrapper.GetInstance().Create<IDatabaseContext>().GetPlatform();

            // FullMutex serializes use across threads. With ticks off, DateTime values are stored
            // as strings.
            Connection = new SQLiteConnection(platform, DBFilePathHolder.FilePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex, storeDateTimeAsTicks: false);

            Connection.TraceListener = new OutputTraceListener();
        }
    }
}
