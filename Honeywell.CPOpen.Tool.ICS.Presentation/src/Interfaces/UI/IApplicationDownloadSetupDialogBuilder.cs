/*
 * Fluent builder for an application download setup dialog: each setter returns the builder so
 * calls chain, and Dialog exposes the resulting IPropertyDialog.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces.UI
{
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

    public interface IApplicationDownloadSetupDialogBuilder
    {
        IApplicationDownloadSetupDialogBuilder SetControllertTypeId(int controllerTypeId);

        IApplicationDownloadSetupDialogBuilder AddProperty(DialogProperty property);

        IApplicationDownloadSetupDialogBuilder SetTitle(string title);

        IApplicationDownloadSetupDialogBuilder SetMessage(string message);

        IApplicationDownloadSetupDialogBuilder SetConfirmTitle(string title);

        IApplicationDownloadSetupDialogBuilder SetCancelTitle(string title);

        /// <summary>
        /// Returned as an IPropertyDialog, so callers show it through ShowForResult.
        /// </summary>
        IPropertyDialog Dialog { get; }
    }
}
