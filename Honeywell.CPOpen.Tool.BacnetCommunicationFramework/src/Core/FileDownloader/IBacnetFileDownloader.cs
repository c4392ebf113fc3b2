/*
 * Downloads a file described by DownloadFileData, limited by a maximum size. The outcome is
 * reported through a FileDownloadResult callback.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    public interface IBacnetFileDownloader
    {
        void DownloadFile(DownloadFileData fileData, Action<FileDownloadResult> action, int maxSizeToDownload);
    }
}
