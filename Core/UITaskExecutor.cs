using System;

namespace Honeywell.CPOpen.Tool.ICS.Core
{
    /// <summary>
    /// Hands work to the UI thread through the dispatcher the platform sets at start.
    /// </summary>
    public static class UITaskExecutor
    {
        private static Action<Action> _dispatcher = action => action();

        /// <summary>
        /// Sets the platform's UI-thread dispatcher.
        /// </summary>
        public static void SetDispatcher(Action<Action> dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Runs the action on the UI thread.
        /// </summary>
        public static void Execute(Action action)
        {
            _dispatcher(action);
        }
    }
}
