/*
 * Downloads an application's binaries into a controller and passes on its progress. It first makes
 * sure the communication layer knows the controller, discovering it when needed. It then
 * subscribes to the broker's progress events, keeping only those for this device instance, and
 * starts the framework's download. The subscription is dropped either when the result arrives or
 * when starting the download throws.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler
{
    /// <summary>
    /// Downloads applications through the framework's application downloader and passes on the
    /// progress it publishes for the controller.
    /// </summary>
    public class ApplicationDownloaderBacnetHandler : IApplicationDownloaderBacnetHandler
    {
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;

        private readonly IBacnetApplicationDownloader _applicationDownloader;

        private readonly IApplicationDownloadProgressEventBroker _progressEventBroker;

        /// <summary>
        /// Takes the device finder, the downloader and the broker of its progress.
        /// </summary>
        public ApplicationDownloaderBacnetHandler(ISynchronousBasicDeviceDetailsRetriever deviceDetailsRetriever, IBacnetApplicationDownloader applicationDownloader,
            IApplicationDownloadProgressEventBroker progressEventBroker)
        {
            _deviceDetailsRetriever = deviceDetailsRetriever;
            _applicationDownloader = applicationDownloader;
            _progressEventBroker = progressEventBroker;
        }

        /// <summary>
        /// Downloads the folder's binaries into the controller; progress stops with the first result.
        /// </summary>
        public void Download(uint deviceInstance, string binaryPath, string password, Action<FileProgressData> progress, Action<FileDownloadResult> completed)
        {
            // The device is looked up first, and discovery is tried only when it is unknown. The
            // download goes on if either step finds it.
            if (_deviceDetailsRetriever.GetDevice(deviceInstance) == null && !_deviceDetailsRetriever.DiscoverDevice(deviceInstance))
            {
                // A missing controller is reported through completed rather than as an exception,
                // and no progress subscription is made in this case.
                completed(new FileDownloadResult { DeviceInstance = deviceInstance, ReasonForFailure = "Controller not found" });
                return;
            }

            // The broker carries progress for every download, so events for other device instances
            // are filtered out here. The token is kept to unsubscribe later.
            var token = _progressEventBroker.Subscribe<FileProgressData>(x =>
            {
                if (x.DeviceInstance == deviceInstance)
                {
                    progress(x);
                }
            });
            try
            {
                _applicationDownloader.DownloadBinaries(binaryPath, deviceInstance, result =>
                {
                    // Unsubscribing before calling completed stops progress reaching the caller
                    // once the result has been handed over.
                    _progressEventBroker.Unsubscribe(token);
                    completed(result);
                }, password);
            }
            catch
            {
                // If starting the download throws, the completion callback may never run, so the
                // subscription is dropped here and the exception is rethrown unchanged.
                _progressEventBroker.Unsubscribe(token);
                throw;
            }
        }
    }
}
