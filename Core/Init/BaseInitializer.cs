namespace Honeywell.CPOpen.Tool.ICS.Core.Init
{
    /// <summary>
    /// One start-up step: registers a part's services with the container.
    /// </summary>
    public abstract class BaseInitializer
    {
        /// <summary>
        /// Runs the step.
        /// </summary>
        public abstract void Initialize();
    }
}
