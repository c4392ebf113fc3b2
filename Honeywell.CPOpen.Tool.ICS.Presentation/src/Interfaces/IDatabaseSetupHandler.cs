namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Creates and upgrades the local database file.
    /// </summary>
    public interface IDatabaseSetupHandler
    {
        /// <summary>
        /// Initialise the database
        /// </summary>
        bool Initialise(string databaseFilePath);

        /// <summary>
        /// Upgrade the database
        /// </summary>
        /// <param name="soucreDBpath">soucreDB</param>
        /// <param name="targetDBPath">targetDB</param>
        void UpgradeDatabase(string soucreDBpath, string targetDBPath);
    }
}
