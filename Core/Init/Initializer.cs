using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Core.Init
{
    /// <summary>
    /// Collects the start-up steps and runs them in the order they were added.
    /// </summary>
    public class Initializer
    {
        private readonly List<BaseInitializer> _initializers = new List<BaseInitializer>();

        /// <summary>
        /// Queues a step.
        /// </summary>
        public void Add(BaseInitializer initializer)
        {
            _initializers.Add(initializer);
        }

        /// <summary>
        /// Runs every queued step once, in order.
        /// </summary>
        public void Initialize()
        {
            foreach (var initializer in _initializers)
            {
                initializer.Initialize();
            }

            _initializers.Clear();
        }
    }
}
