/*
 * Passes database setup requests straight through to the injected IDatabaseInitialiser and adds no
 * logic of its own.
 */
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class DatabaseSetupHandler : IDatabaseSetupHandler
    {
        #region constructor

        private readonly IDatabaseInitialiser _databaseInitialiser;

        public DatabaseSetupHandler(IDatabaseInitialiser databaseInitialiser)
        {
            _databaseInitialiser = databaseInitialiser;
        }

        #endregion

        #region IDatabaseSetupHandler Methods

        /// <summary>
        /// Returns the initialiser's result for the given path unchanged.
        /// </summary>
        public bool Initialise(string databaseFilePath)
        {
            return _databaseInitialiser.InitialiseDatabase(databaseFilePath);
        }

        /// <summary>
        /// Forwards the source and target paths in the same order they were received.
        /// </summary>
        public void UpgradeDatabase(  string sourceDBPath,string targetDBPath)
        {
            _databaseInitialiser.UpgradeDatabase(sourceDBPath, targetDBPath);
        }

        #endregion


    }
}
