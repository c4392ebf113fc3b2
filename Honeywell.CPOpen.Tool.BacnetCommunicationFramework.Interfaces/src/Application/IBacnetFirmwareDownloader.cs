/*
 * Declares a firmware download to a device instance that takes a file write delay in seconds and
 * reports through FileDownloadResult callbacks.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application
{
    public interface IBacnetFirmwareDownloader
    {
        void DownloadBinaries(string binaryPath, uint deviceInstance, Action<FileDownloadResult> callBackMethod, string controllerPassword, int fileWriteDelayInSeconds);
    }
}
