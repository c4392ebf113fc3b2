using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Downloads applications into controllers and keeps the project's controllers in step with it.
    /// </summary>
    public interface IApplicationDownloaderCoordinator
    {
        /// <summary>
        /// Downloads the binaries of the folder into the device: progress of each file as it goes, then the result.
        /// </summary>
        void Download(int deviceInstanceId, string applicationBinariesPath, string password, Action<FileProgressData> progress, Action<FileDownloadResult> completed);

        /// <summary>
        /// The id of the controller with the unique id, or 0.
        /// </summary>
        int GetControllerWithMatchingUniqueId(string uniqueId);

        /// <summary>
        /// Clears the device instance the controller is mapped to.
        /// </summary>
        void ResetMappedDeviceInstance(int controllerId);
    }
}
