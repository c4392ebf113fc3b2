using System.Threading.Tasks;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// Continuation for tasks nobody waits on: logs the exception a faulted task ended with.
    /// </summary>
    public static class CustomTaskExceptionHandler
    {
        /// <summary>
        /// Logs the task's exception, if it faulted; does not wait and does not rethrow.
        /// </summary>
        public static void HandleTaskExceptionWithoutWait(Task task)
        {
            if (task.IsFaulted)
            {
                Logger.Logger.Error(LogTagConstants.ExceptionTag, () => task.Exception.ToString());
            }
        }
    }
}
