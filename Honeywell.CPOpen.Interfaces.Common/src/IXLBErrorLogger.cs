/*
 * Contract for logging errors and status during binary generation, tracking per-controller success
 * in a summary table, and clearing the log.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface IXLBErrorLogger
    {
        void LogError(string strModule, string strMessage);
        void UpdateStatusMessage(string strMessage);
        void LogStatusMessage(string message);
        void UpdateSummaryTable(string controllerName, bool binaryGenerationStatus);
        void SetBinaryGenerationSummary();
        void ClearLogger();
    }
}
