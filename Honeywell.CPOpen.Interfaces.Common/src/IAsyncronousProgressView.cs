/*
 * Contract for a progress display that shows a message and value, toggles cancel, and reports
 * interruption.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface IAsyncronousProgressView
    {
        void SetProgressMessage(string message, int progressValue);
        void ShowCancelButton(bool isVisible);
        bool UserInterrupted { get; } 
    }
}
