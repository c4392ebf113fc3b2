using Honeywell.CPOpen.Tool.ICS.Core.Init;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Init
{
    /// <summary>
    /// The ApplicationBuilderBase Class.
    /// </summary>
    public class ApplicationBuilderBase
    {
        /// <summary>
        ///  BuildDatabaseDependencies
        /// </summary>
        /// <param name="initializer"></param>
        public void BuildDatabaseDependencies(Initializer initializer)
        {
            // Each Build method only queues an initializer with Add; registration happens when
            // that initializer's Initialize runs, not here.
            initializer.Add(new RegisterDataBaseInterfaces());
        }

        /// <summary>
        ///  BuildCommonDependencies
        /// </summary>
        /// <param name="initializer"></param>

        public void BuildCommonDependencies(Initializer initializer)
        {
            // Common service registrations are queued separately from the database ones so callers
            // choose which groups to add.
            initializer.Add(new RegisterInterfaces());
        }

        /// <summary>
        /// Build the logger.
        /// </summary>
        /// <param name="initializer">The initializer.</param>
        public void BuildLogger(Initializer initializer)
        {
            // Logging registration is queued the same way as the others and runs when the
            // initializer does.
            initializer.Add(new RegisterLogger());
        }
    }
}
