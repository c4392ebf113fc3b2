using System;
using System.Threading.Tasks;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core
{
    /// <summary>
    /// Runs work off the calling (UI) thread, one action after the other in the order given, so an action may use
    /// what an earlier one loaded; a failure is logged, as nobody waits for it.
    /// </summary>
    public static class BackgroundTaskExecutor
    {
        private static readonly object QueueLock = new object();

        private static Task _last = Task.CompletedTask;

        /// <summary>
        /// Queues the action after those queued before; the task ends when it has run.
        /// </summary>
        public static Task Execute(Action action)
        {
            lock (QueueLock)
            {
                _last = _last.ContinueWith(previous =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        Logger.Fatal("Exception", () => $"Message: {exception.Message}\n Stacktrace: {exception.StackTrace} at time {TimeProvider.GetCurrentTime()}");
                    }
                }, TaskScheduler.Default);
                return _last;
            }
        }
    }
}
