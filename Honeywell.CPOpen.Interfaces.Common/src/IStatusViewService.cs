/*
 * Contract for a status view with message, cancel button, hiding, refresh and interruption flag.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface IStatusViewService
    {
        void SetMessage(string message);

        bool UserInterrupted { get; }

        void ShowCancelButton();

        void HideStatusView();

        void RefreshProgress();
    }
}
