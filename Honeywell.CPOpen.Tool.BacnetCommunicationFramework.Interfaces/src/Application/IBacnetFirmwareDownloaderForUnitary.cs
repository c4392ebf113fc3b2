/*
 * Declares the unitary variant of the firmware download, with the same signature as
 * IBacnetFirmwareDownloader, so it can be implemented separately.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application
{
    public interface IBacnetFirmwareDownloaderForUnitary
    {
        void DownloadBinaries(string binaryPath, uint deviceInstance, Action<FileDownloadResult> callBackMethod, string controllerPassword, int fileWriteDelayInSeconds);
    }
}
