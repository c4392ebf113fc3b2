/*
 * Declares downloading application binaries from a path to a device instance, reporting the
 * outcome through a FileDownloadResult callback.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application
{
    public interface IBacnetApplicationDownloader
    {
        void DownloadBinaries(string binaryPath, uint deviceInstance, Action<FileDownloadResult> callBackMethod, string controllerPassword);
    }
}
