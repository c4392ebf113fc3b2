using System.IO;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using SQLite.Net;
using SQLite.Net.Interop;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Creates the project database from the shipped schema script (DatabaseSchema.sql) through the data access
    /// layer's DatabaseSetup, which builds tables only from the scripts of a source database.
    /// </summary>
    public class DatabaseInitialiser : IDatabaseInitialiser
    {
        /// <summary>
        /// The schema version the shipped script brings a database to.
        /// </summary>
        public const int SchemaVersion = 1;

        private readonly IDatabaseSetup _databaseSetup;

        private readonly ISQLitePlatform _platform;

        /// <summary>
        /// Works through the DAL's setup on the platform's SQLite.
        /// </summary>
        public DatabaseInitialiser(IDatabaseSetup databaseSetup, ISQLitePlatform platform)
        {
            _databaseSetup = databaseSetup;
            _platform = platform;
        }

        /// <summary>
        /// Puts the shipped script into a temporary source database as its version and upgrades the database at
        /// the path from it: a missing file is created with every table, one at that version is kept as it is.
        /// </summary>
        public bool InitialiseDatabase(string databaseFilePath)
        {
            var sourcePath = Path.GetTempFileName();
            try
            {
                using (var source = new SQLiteConnection(_platform, sourcePath))
                {
                    source.Execute("CREATE TABLE \"DBVersion\" (\"Version\" integer NOT NULL UNIQUE, \"UpCode\" varchar NOT NULL)");
                    source.Execute("INSERT INTO \"DBVersion\" (\"Version\", \"UpCode\") VALUES (?, ?)", SchemaVersion, ReadSchema());
                }

                UpgradeDatabase(sourcePath, databaseFilePath);
                _databaseSetup.SetDatabaseFile(databaseFilePath);
                _databaseSetup.Initialize();
                return true;
            }
            catch (SQLiteException exception)
            {
                Logger.Error("Database", () => $"Setting up {databaseFilePath} failed: {exception.Message}");
                return false;
            }
            finally
            {
                File.Delete(sourcePath);
            }
        }

        /// <summary>
        /// Runs the source's scripts that are newer than the target's version on the target.
        /// </summary>
        public void UpgradeDatabase(string sourceDBPath, string targetDBPath)
        {
            _databaseSetup.UpgradeDatabase(sourceDBPath, targetDBPath);
        }

        private static string ReadSchema()
        {
            using (var reader = new StreamReader(typeof(DatabaseInitialiser).Assembly.GetManifestResourceStream("DatabaseSchema.sql")))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
