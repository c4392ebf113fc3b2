/*
 * Outcome of preparing a download: success, failure, or cancellation.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public enum PrepareDownloadResultStatus
    {
        Success,
        Failure,
        Canceled
    }
}
