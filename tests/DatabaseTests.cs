/*
 * These tests run the database initialiser against fresh SQLite files from TestDatabase.NewPath. A
 * new file must get one table per model with exactly the mapped columns. Running the initialiser
 * again on a file must keep its rows. UpgradeDatabase must replay a source database's DBVersion
 * scripts onto the target. Rows are inserted and read back through separate connections that are
 * disposed in between, so each check reads what was stored in the file rather than state held by
 * one connection.
 */
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using SQLite.Net;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void NewDatabaseGetsTheTableAndColumnsOfEveryModel()
        {
            var path = TestDatabase.NewPath();

            Assert.True(TestDatabase.Initialiser().InitialiseDatabase(path));

            // The models are the top-level classes in BaseEntity's assembly whose namespace ends
            // in .DAL.Models, except ChangedItem. The count of 35 makes the test fail whenever a
            // model is added or removed without the number being changed too.
            var models = typeof(BaseEntity).Assembly.GetTypes()
                .Where(x => x.IsClass && !x.IsNested && x.Namespace?.EndsWith(".DAL.Models") == true && x != typeof(ChangedItem)).ToList();
            Assert.Equal(35, models.Count);
            using (var connection = new SQLite.SQLiteConnection(path))
            {
                foreach (var model in models)
                {
                    var mapping = connection.GetMapping(model);
                    // Both column lists are sorted by name, so only the set of column names is
                    // compared, not the order of the columns in the table.
                    var columns = connection.GetTableInfo(mapping.TableName).Select(x => x.Name).OrderBy(x => x);
                    Assert.Equal(mapping.Columns.Select(x => x.Name).OrderBy(x => x), columns);
                }
            }
        }

        [Fact]
        public void InitialisingAnExistingDatabaseKeepsItsRows()
        {
            var path = TestDatabase.NewPath();
            TestDatabase.Initialiser().InitialiseDatabase(path);
            using (var connection = new SQLiteConnection(TestDatabase.Platform, path))
            {
                // The row goes in through a separate connection that is closed before the second
                // initialisation, so the initialiser meets a file that already holds data.
                connection.Execute("INSERT INTO \"Subnet\" (\"Guid\", \"SubnetName\") VALUES (?, ?)", "g", "kept");
            }

            Assert.True(TestDatabase.Initialiser().InitialiseDatabase(path));

            using (var connection = new SQLiteConnection(TestDatabase.Platform, path))
            {
                Assert.Equal("kept", connection.ExecuteScalar<string>("SELECT \"SubnetName\" FROM \"Subnet\""));
            }
        }

        [Fact]
        public void UpgradeRunsTheSourcesNewerScriptsStampsTheirVersionAndKeepsTheRows()
        {
            var source = TestDatabase.NewPath();
            var target = TestDatabase.NewPath();
            var initialiser = TestDatabase.Initialiser();
            initialiser.InitialiseDatabase(target);
            using (var connection = new SQLiteConnection(TestDatabase.Platform, target))
            {
                connection.Execute("INSERT INTO \"Subnet\" (\"Guid\", \"SubnetName\") VALUES (?, ?)", "g", "kept");
            }

            using (var connection = new SQLiteConnection(TestDatabase.Platform, source))
            {
                // The source database is only a DBVersion table of version numbers and SQL
                // scripts, which UpgradeDatabase reads from.
                connection.Execute("CREATE TABLE \"DBVersion\" (\"Version\" integer, \"UpCode\" varchar)");
                // Version 1 drops Subnet, yet the assertions below need the Subnet row still there
                // after the upgrade.
                connection.Execute("INSERT INTO \"DBVersion\" VALUES (?, ?)", 1, "DROP TABLE \"Subnet\"");
                // Version 2 holds two statements, and the second has a semicolon inside a quoted
                // literal; the Note row must still read 'a;b' afterwards.
                connection.Execute("INSERT INTO \"DBVersion\" VALUES (?, ?)", 2, "CREATE TABLE \"Note\" (\"Text\" varchar); INSERT INTO \"Note\" VALUES ('a;b');");
            }

            initialiser.UpgradeDatabase(source, target);

            using (var connection = new SQLiteConnection(TestDatabase.Platform, target))
            {
                // After the upgrade, user_version must equal 2, the highest version in the
                // source's DBVersion table.
                Assert.Equal(2, connection.ExecuteScalar<int>("PRAGMA user_version"));
                Assert.Equal("a;b", connection.ExecuteScalar<string>("SELECT \"Text\" FROM \"Note\""));
                Assert.Equal("kept", connection.ExecuteScalar<string>("SELECT \"SubnetName\" FROM \"Subnet\""));
            }
        }
    }
}
