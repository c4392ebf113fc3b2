/*
 * Records the database file path for the shared connection, and brings a target SQLite database up
 * to date by replaying migration scripts stored in a source database. Initialize copies the path
 * into DBFilePathHolder, which SharedConnection reads when it opens its static connection, so
 * SetDatabaseFile and then Initialize must run before that type is first used. UpgradeDatabase
 * compares the target's user_version with the DBVersion rows of the source. It runs each newer
 * row's script one statement at a time and then stores the highest version it applied.
 */
using SQLite.Net;
using SQLite.Net.Interop;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    public class DatabaseSetup : IDatabaseSetup
    {
        private string _databaseFilePath;

        public void SetDatabaseFile(string databaseFilePath)
        {
            this._databaseFilePath = databaseFilePath;
        }

        public void Initialize()
        {
            DBFilePathHolder.FilePath = this._databaseFilePath;
        }

        public void UpgradeDatabase(string sourceDBPath, string targetDBPath)
        {
            var platform = InversionOfControlWrapper.GetInstance().Create<ISQLitePlatform>();

            using (SQLiteConnection sourceDB = new SQLiteConnection(platform, sourceDBPath))
            using (SQLiteConnection targetDB = new SQLiteConnection(platform, targetDBPath))
            {
                // user_version is SQLite's header integer, and a fresh database reads 0, so every
                // stored version above 0 gets applied.
                var targetVersion = targetDB.ExecuteScalar<int>("PRAGMA user_version");
                // Ascending order makes the scripts run in sequence. With target 3 and source rows
                // 2, 4 and 5, only 4 and then 5 run.
                var missingVersions = sourceDB
                    .Table<DBVersion>()
                    .Where(dbv => dbv.Version > targetVersion)
                    .OrderBy(dbv => dbv.Version)
                    .ToList();

                if (missingVersions.Count == 0)
                {
                    // With nothing to apply, user_version is left as it is.
                    return;
                }

                foreach (var version in missingVersions)
                {
                    var queries = SplitQueries(version.UpCode);
                    foreach (var query in queries)
                    {
                        targetDB.Execute(query);
                    }
                }

                // Written once, after all scripts. Because the list is sorted, Last is the highest
                // version, which is 5 in the example.
                targetDB.Execute(string.Format("PRAGMA user_version = {0}", missingVersions.Last().Version));
            }
        }

        /// <summary>
        /// Splits a script on semicolons that sit outside single or double quotes, which the two
        /// flags track by toggling. For example, INSERT INTO t VALUES('a;b'); DELETE FROM t gives
        /// two statements. Empty pieces, as from ;;, are dropped.
        /// </summary>
        private List<string> SplitQueries(string code)
        {
            var toReturn = new List<string>();

            var ignoreSemicolonBecauseOfApostrophe = false;
            var ignoreSemicolonBecauseOfInverted = false;

            var queryStart = 0;
            for (var i = 0; i < code.Length; i++)
            {
                if (code[i] == ';' && !ignoreSemicolonBecauseOfInverted && !ignoreSemicolonBecauseOfApostrophe)
                {
                    var query = code.Substring(queryStart, i - queryStart).Trim();
                    if (!string.IsNullOrEmpty(query))
                    {
                        toReturn.Add(query);
                    }
                    queryStart = i + 1;
                }

                if (code[i] == '"')
                {
                    ignoreSemicolonBecauseOfInverted = !ignoreSemicolonBecauseOfInverted;
                }

                if (code[i] == '\'')
                {
                    ignoreSemicolonBecauseOfApostrophe = !ignoreSemicolonBecauseOfApostrophe;
                }
            }

            // Text after the last semicolon becomes one more statement if it is not blank once
            // trimmed.
            if (queryStart < (code.Length - 1))
            {
                var query = code.Substring(queryStart, code.Length - queryStart).Trim();
                if (!string.IsNullOrEmpty(query))
                {
                    toReturn.Add(query);
                }
            }

            return toReturn;
        }
    }
}
