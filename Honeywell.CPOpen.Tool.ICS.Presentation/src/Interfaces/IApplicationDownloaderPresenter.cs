using System;
using System.Threading.Tasks;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces.UI;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Prepares, runs and tracks application downloads to a controller.
    /// </summary>
    public interface IApplicationDownloaderPresenter
    {
        /// <summary>
        /// Prepare the settings for the application download by populating the dialog with the properties.
        /// </summary>
        /// <param name="controllerModel">Controller model on which application download is performed.</param>
        /// <param name="dialogBuilder">Dialog Builder.</param>
        /// <returns>Prepare download result</returns>
        Task<PrepareDownloadResult> PrepareDownloadAsync(ControllerViewModel controllerModel, IApplicationDownloadSetupDialogBuilder dialogBuilder);

        /// <summary>
        /// Download the Binary into the controller.
        /// </summary>
        /// <param name="deviceInstanceId">Controller Id.</param>
        /// <param name="applicationBinariesPath">Path of the unpacked binary files.</param>
        /// <param name="password">Password</param>
        /// <param name="applicationDownloadProgressCallback">Callback to receive the progress percentage after each chunk file are read.</param>
        /// <param name="applicationDownloadStatusCallback">Callback to receive the download status.</param>
        void Download(int deviceInstanceId, string applicationBinariesPath, string password,
            Action<FileProgressData> applicationDownloadProgressCallback,
            Action<FileDownloadResult> applicationDownloadStatusCallback);

        /// <summary>
        /// Looks up the controller whose unique id matches the given one and returns its id.
        /// </summary>
        int GetControllerWithMatchingUniqueId(string uniqueId);

        /// <summary>
        /// Set device instance mapped in the Controller view model back
        /// to default value
        /// </summary>
        void ResetMappedDeviceInstance(int controllerId);
    }
}
