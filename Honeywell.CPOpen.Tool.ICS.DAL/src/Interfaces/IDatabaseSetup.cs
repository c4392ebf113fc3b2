/*
 * Declares choosing a database file, initializing, and upgrading from a source path to a target
 * path.
 */
namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    public interface IDatabaseSetup
    {
        void SetDatabaseFile(string databaseFilePath);

        void Initialize();

        void UpgradeDatabase(string sourceDBPath, string targetDBPath);
    }
}
