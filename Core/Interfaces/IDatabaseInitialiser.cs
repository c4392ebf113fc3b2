namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Creates and upgrades the project database.
    /// </summary>
    public interface IDatabaseInitialiser
    {
        /// <summary>
        /// Brings the database at the path to the shipped schema and opens it for the data access layer; false when
        /// that fails.
        /// </summary>
        bool InitialiseDatabase(string databaseFilePath);

        /// <summary>
        /// Runs the scripts of the source database that are newer than the target's version on the target.
        /// </summary>
        void UpgradeDatabase(string sourceDBPath, string targetDBPath);
    }
}
