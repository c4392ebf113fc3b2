using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Downloads an application (the binaries of a folder) into a controller.
    /// </summary>
    public interface IApplicationDownloaderBacnetHandler
    {
        /// <summary>
        /// Finds the controller if it is not known yet, then downloads the folder's binaries into it:
        /// progress of each file as it goes, then the result (also when the controller does not answer).
        /// </summary>
        void Download(uint deviceInstance, string binaryPath, string password, Action<FileProgressData> progress, Action<FileDownloadResult> completed);
    }
}
