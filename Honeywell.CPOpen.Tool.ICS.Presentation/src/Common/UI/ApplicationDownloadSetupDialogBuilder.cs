using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces.UI;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Common.UI
{
    /// <summary>
    /// Fluent builder; every setter returns itself and does nothing while no dialog is set.
    /// </summary>
    public class ApplicationDownloadSetupDialogBuilder : IApplicationDownloadSetupDialogBuilder
    {
        protected IPropertyDialog _dialog;

        public IPropertyDialog Dialog => _dialog;

        /// <summary>
        /// Add property to dialog.
        /// </summary>
        /// <param name="property">Property.</param>
        /// <returns>Self.</returns>
        public IApplicationDownloadSetupDialogBuilder AddProperty(DialogProperty property)
        {
            // Null dialog makes this a no-op rather than an error.
            _dialog?.Addproperty(property);

            return this;
        }

        /// <summary>
        /// Set cancel title.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <returns>Self.</returns>
        public IApplicationDownloadSetupDialogBuilder SetCancelTitle(string title)
        {
            if (_dialog != null)
            {
                _dialog.CancelTitle = title;
            }

            return this;
        }

        /// <summary>
        /// Set confirm title.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <returns>Self.</returns>
        public IApplicationDownloadSetupDialogBuilder SetConfirmTitle(string title)
        {
            if (_dialog != null)
            {
                _dialog.ConfirmTitle = title;
            }

            return this;
        }

        /// <summary>
        /// Resets the dialog for the given controller type id.
        /// </summary>
        /// <param name="controllerTypeId">Controller type id.</param>
        /// <returns>Self.</returns>
        public IApplicationDownloadSetupDialogBuilder SetControllertTypeId(int controllerTypeId)
        {
            // Changing controller type throws away the current dialog, so later setters do nothing
            // until a dialog is assigned again.
            _dialog = null;

            return this;
        }

        /// <summary>
        /// Set message.
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>Self.</returns>
        public IApplicationDownloadSetupDialogBuilder SetMessage(string message)
        {
            if (_dialog != null)
            {
                _dialog.Message = message;
            }

            return this;
        }

        /// <summary>
        /// Set dialog title.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <returns>Self.</returns>
        public IApplicationDownloadSetupDialogBuilder SetTitle(string title)
        {
            if (_dialog != null)
            {
                _dialog.Title = title;
            }

            return this;
        }
    }
}
