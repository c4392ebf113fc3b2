namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

    /// <summary>
    ///     The bacnet firmware downloader for plant.
    /// </summary>
    internal class BacnetFirmwareDownloaderForPlant : IBacnetFirmwareDownloaderForPlant
    {
        #region Fields

        /// <summary>
        ///     The _event broker.
        /// </summary>
        private IBacnetEventBroker _eventBroker;

        /// <summary>
        ///     The _reinitialize command store.
        /// </summary>
        private readonly IDictionary<int, ApplicationDownloadStore> _reinitializeCommandStore;

        /// <summary>
        ///     The _bacnet stack wrapper.
        /// </summary>
        private readonly IBacnetStackWrapper _bacnetStackWrapper;

        /// <summary>
        ///     The _bacnet file downloader.
        /// </summary>
        private readonly IBacnetFileDownloader _bacnetFileDownloader;

        /// <summary>
        ///     The _firmware file for download.
        /// </summary>
        private ApplicationDownloadStore _firmwareFileForDownload;

        /// <summary>
        ///     The _bacnet property data formater.
        /// </summary>
        private readonly IBacnetPropertyDataFormater _bacnetPropertyDataFormater;

        /// <summary>
        ///     The _simple ack decoder.
        /// </summary>
        private readonly IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;

        /// <summary>
        ///     The _call back method.
        /// </summary>
        private Action<FileDownloadResult> _callBackMethod;

        /// <summary>
        ///     The _controller password.
        /// </summary>
        private string _controllerPassword;

        /// <summary>
        ///     The _synchronous basic device details retriever.
        /// </summary>
        private ISynchronousBasicDeviceDetailsRetriever _synchronousBasicDeviceDetailsRetriever;

        /// <summary>
        ///     The _object create processor.
        /// </summary>
        private readonly IQueuedProcessor<ReadWriteResponse> _objectCreateProcessor;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="BacnetFirmwareDownloaderForPlant" /> class.
        /// </summary>
        /// <param name="eventBroker">
        ///     The event broker.
        /// </param>
        /// <param name="bacnetStackWrapper">
        ///     The bacnet stack wrapper.
        /// </param>
        /// <param name="bacnetFileDownloader">
        ///     The bacnet file downloader.
        /// </param>
        /// <param name="bacnetPropertyDataFormater">
        ///     The bacnet property data formater.
        /// </param>
        /// <param name="simpleAckDecoderFactory">
        ///     The simple ack decoder factory.
        /// </param>
        /// <param name="synchronousBasicDeviceDetailsRetriever">
        ///     The synchronous Basic Device Details Retriever.
        /// </param>
        /// <param name="queuedFactory">
        ///     The queued Processorfactory.
        /// </param>
        public BacnetFirmwareDownloaderForPlant(
            IBacnetEventBroker eventBroker, 
            IBacnetStackWrapper bacnetStackWrapper, 
            IBacnetFileDownloader bacnetFileDownloader, 
            IBacnetPropertyDataFormater bacnetPropertyDataFormater, 
            IReadPropertyResponseDecodeCoordinatorFactory simpleAckDecoderFactory, 
            ISynchronousBasicDeviceDetailsRetriever synchronousBasicDeviceDetailsRetriever, 
            IQueuedProcessorfactory queuedFactory)
        {
            // The simple-ack decoder is built once here and reused for every reinitialize reply
            // this instance handles.
            this._synchronousBasicDeviceDetailsRetriever = synchronousBasicDeviceDetailsRetriever;
            this._simpleAckDecoder = simpleAckDecoderFactory.Create(ResponseType.SimpleAckRespone);
            this._bacnetPropertyDataFormater = bacnetPropertyDataFormater;
            this._bacnetFileDownloader = bacnetFileDownloader;
            this._eventBroker = eventBroker;
            this._bacnetStackWrapper = bacnetStackWrapper;
            // Every ReadWriteResponse published on the broker reaches this instance;
            // OnReinitializeResponse drops those whose request id is not in the store.
            this._eventBroker.Subscribe<ReadWriteResponse>(this.OnReinitializeResponse);
            // The store maps a reinitialize request id to the download state it belongs to, so the
            // reply can be matched to it.
            this._reinitializeCommandStore = new Dictionary<int, ApplicationDownloadStore>();
            this._objectCreateProcessor = queuedFactory.Create<ReadWriteResponse>();
            // Replies are handed to a queued processor so decoding and the next download step run
            // off the broker's delivery call.
            this._objectCreateProcessor.AddActionToPerform(this.ReadWriteResponse);
        }

        #endregion

        #region Methods

        /// <summary>
        ///     The read write response.
        /// </summary>
        /// <param name="readWriteResponse">
        ///     The read write response.
        /// </param>
        private void ReadWriteResponse(ReadWriteResponse readWriteResponse)
        {
            // Runs for every matched reinitialize reply, both the first restart for download and
            // the final restart after all files are written.
            var unformattedBacnetPropertyDatas =
                this._simpleAckDecoder.Decode(readWriteResponse.Buffer, readWriteResponse.ResponseLength);
            var bacnetPropertys = this._bacnetPropertyDataFormater.Format(unformattedBacnetPropertyDatas);
            if (bacnetPropertys != null && bacnetPropertys.Any())
            {
                var bacnetProperty = bacnetPropertys.FirstOrDefault();
                // A reply counts as a controller error only when both error class and error code
                // are non-zero; the caller gets the failure and the sequence stops.
                if (bacnetProperty.ErrorClass != 0 && bacnetProperty.ErrorCode != 0)
                {
                    this._callBackMethod(
                        new FileDownloadResult
                            {
                                IsDownloadComplete = false, 
                                DeviceInstance = this._firmwareFileForDownload.DeviceInstance, 
                                BacnetProperty = bacnetProperty, 
                                FileType = this._firmwareFileForDownload.SelectedFileToDownload?.Type
                            });
                    return;
                }
            }
            else
            {
                // An empty or undecodable reply throws instead of reporting through the callback,
                // so the caller is not told of this failure.
                throw new Exception("Failed to decode data from controller");
            }

            // After the final restart the store reports all files complete, so this reply ends the
            // sequence with success instead of starting another file.
            if (this._firmwareFileForDownload.IsAllFileDownloadComplete)
            { 
                this._callBackMethod(
                    new FileDownloadResult
                        {
                            IsDownloadComplete = true, 
                            DeviceInstance = this._firmwareFileForDownload.DeviceInstance, 
                            FileType = this._firmwareFileForDownload.SelectedFileToDownload.Type
                        });
                return;
            }

            // Otherwise this is the reply to the first restart, and the file downloads begin.
            this.SendRequestToDownloadNextFile();
        }

        /// <summary>
        ///     The lock for the reinitialize command store.
        /// </summary>
        private readonly object _lockForStore = new object();

        /// <summary>
        ///     The on reinitialize response.
        /// </summary>
        /// <param name="readWriteResponse">
        ///     The reinitialize response.
        /// </param>
        private void OnReinitializeResponse(ReadWriteResponse readWriteResponse)
        {
            // Same lock as DownloadBinaries, so a reply cannot be looked up before its request id
            // has been added to the store.
            lock (this._lockForStore)
            {
                var requestId = readWriteResponse.RequestId;
                if (!this._reinitializeCommandStore.ContainsKey(requestId))
                {
                    return;
                }

                // The entry is removed once matched, so a repeated reply with the same request id
                // is ignored.
                this._firmwareFileForDownload = this._reinitializeCommandStore[requestId];
                this._reinitializeCommandStore.Remove(requestId);
                this._objectCreateProcessor.AddDataItemtoQueue(readWriteResponse);
            }
        }

        /// <summary>
        ///     The send request to download.
        /// </summary>
        private void SendRequestToDownloadNextFile()
        {
            // The file list is read again from the controller, which may create the firmware file
            // objects when none exist yet.
            var filesForDownload = this.GetFirmwareFilesForDownload(this._firmwareFileForDownload.DeviceInstance);
            if (filesForDownload == null || !filesForDownload.Any())
            {
                // No device instance is set on this failure result.
                this._callBackMethod(new FileDownloadResult
                    {
                        IsDownloadComplete = false, 
                        ReasonForFailure = "Could not read firmware file", 
                        FileType = "firmware file"
                    });
                return;
            }

            // SetData is called again with the controller's file list, keeping the path, device,
            // size and delay given at the start.
            this._firmwareFileForDownload.SetData(
                this._firmwareFileForDownload.BinaryPath, 
                this._firmwareFileForDownload.DeviceInstance, 
                filesForDownload, 
                this._firmwareFileForDownload.MaxSizeToDownload, 
                this._firmwareFileForDownload.FileWriteDelayInMiliSeconds);
            var requestFileData = new DownloadFileData();
            var selectedFileDownloadInfo = this._firmwareFileForDownload.SelectedFileToDownload;
            requestFileData.DeviceInstance = this._firmwareFileForDownload.DeviceInstance;
            requestFileData.FileInstance = selectedFileDownloadInfo.InstanceId;
            requestFileData.FilePath = selectedFileDownloadInfo.Path;
            requestFileData.FileType = selectedFileDownloadInfo.Type;
            requestFileData.FileWriteDelay = selectedFileDownloadInfo.FileWriteDelay;

            // The chunk size is capped by GetMazSizeForDownload, not taken straight from the
            // controller's APDU length.
            this._bacnetFileDownloader.DownloadFile(
                requestFileData, 
                this.OnFileDownloadComplete, 
                this.GetMazSizeForDownload(this._firmwareFileForDownload.MaxSizeToDownload));

            // SelectNextFile runs right after the download is started, while that download is
            // still going on.
            this._firmwareFileForDownload.SelectNextFile();
        }


        /// <summary>
        /// Get The MaZ Size For Download.
        /// </summary>
        /// <param name="maxSizeForDownload">MaxSizeForDownload.</param>
        /// <returns>Maz Size For Download.</returns>
        private int GetMazSizeForDownload(int maxSizeForDownload)
        {
            // Maps the controller's APDU limit to one of two chunk sizes: above 1024 gives 1024,
            // anything up to and including 1024 gives 440. For example 1476 gives 1024 and 480
            // gives 440.
            int maxSize = 440;
            if (maxSizeForDownload > 1024)
            {
                maxSize = 1024;
            }

            return maxSize;
        }


        /// <summary>
        ///     The on file download complete.
        /// </summary>
        /// <param name="fileDownloadResult">
        ///     The file download result.
        /// </param>
        private void OnFileDownloadComplete(FileDownloadResult fileDownloadResult)
        {
            // A failed file is passed straight to the caller and no restart is sent.
            if (!fileDownloadResult.IsDownloadComplete)
            {
                this._callBackMethod(fileDownloadResult);
                return;
            }
            //// If all the file download is complete, we need to send the final ReinitializeDevice request
            if (this._firmwareFileForDownload.IsAllFileDownloadComplete)
            {
                // The final restart, endfirmbacnetdownload where the first request used
                // startfirmbacnetdownload, activates the downloaded firmware; its reply comes back
                // through OnReinitializeResponse.
                // The request is sent and its id stored under one lock, as in DownloadBinaries.
                lock (this._lockForStore)
                {
                    var requestId = this._bacnetStackWrapper.SendReinitializeDevice(
                        this._firmwareFileForDownload.DeviceInstance, 
                        this._controllerPassword, 
                        (int)ReinitializeState.endfirmbacnetdownload);
                    this._reinitializeCommandStore.Add(requestId, this._firmwareFileForDownload);
                }

                return;
            }

            var requestFileData = new DownloadFileData();
            var selectedFileDownloadInfo = this._firmwareFileForDownload.SelectedFileToDownload;
            requestFileData.DeviceInstance = this._firmwareFileForDownload.DeviceInstance;
            requestFileData.FileInstance = selectedFileDownloadInfo.InstanceId;
            requestFileData.FilePath = selectedFileDownloadInfo.Path;
            requestFileData.FileType = selectedFileDownloadInfo.Type;
            requestFileData.FileWriteDelay = selectedFileDownloadInfo.FileWriteDelay;
            this._bacnetFileDownloader.DownloadFile(
                requestFileData, 
                this.OnFileDownloadComplete, 
                this.GetMazSizeForDownload(this._firmwareFileForDownload.MaxSizeToDownload));
            this._firmwareFileForDownload.SelectNextFile();
        }

        /// <summary>
        ///     The download binaries.
        /// </summary>
        /// <param name="binaryPath">
        ///     The binary path.
        /// </param>
        /// <param name="deviceInstance">
        ///     The device instance.
        /// </param>
        /// <param name="callBackMethod">
        ///     The call back method.
        /// </param>
        /// <param name="controllerPassword">
        ///     The controller Password.
        /// </param>
        /// <param name="fileWriteDelayInMiliSeconds">
        ///     The fileWriteDelayInMiliSeconds.
        /// </param>
        public void DownloadBinaries(
            string binaryPath, 
            uint deviceInstance, 
            Action<FileDownloadResult> callBackMethod, 
            string controllerPassword, 
            int fileWriteDelayInMiliSeconds)
        {
            // The controller's maximum APDU length is read before anything is sent; int.Parse
            // throws if the value is not a number.
            var device = this._synchronousBasicDeviceDetailsRetriever.GetDevice(deviceInstance);
            var apduLengthProperty =
                this._synchronousBasicDeviceDetailsRetriever.GetDeviceProperty(
                    device, 
                    BacnetPropertyType.MaxApduLengthAccepted, 
                    "APDU Size");
            var apduLength = int.Parse(apduLengthProperty.Value);
            // Password and callback are kept in fields, so only one download per instance is
            // tracked at a time.
            this._controllerPassword = controllerPassword;
            this._callBackMethod = callBackMethod;
            // The request is sent and its id stored under one lock, so a fast reply cannot arrive
            // before the id is in the store.
            lock (this._lockForStore)
            {
                var requestId = this._bacnetStackWrapper.SendReinitializeDevice(
                    deviceInstance, 
                    controllerPassword, 
                    (int)ReinitializeState.startfirmbacnetdownload);
                this._firmwareFileForDownload = new ApplicationDownloadStore();
                this._firmwareFileForDownload.SetData(
                    binaryPath, 
                    deviceInstance, 
                    apduLength, 
                    fileWriteDelayInMiliSeconds);
                this._reinitializeCommandStore.Add(requestId, this._firmwareFileForDownload);
            }
        }

        /// <summary>
        ///     The get firmware files for download.
        /// </summary>
        /// <param name="deviceInstance">
        ///     The device instance.
        /// </param>
        /// <returns>
        ///     The <see cref="ControllerFileInfo[]" />.
        /// </returns>
        private ControllerFileInfo[] GetFirmwareFilesForDownload(uint deviceInstance)
        {
            IList<ControllerFileInfo> filesForDownload = null;
            // The helper is resolved from the container on each call, not injected.
            filesForDownload = InversionOfControlWrapper.GetInstance().Create<IFirmwareDownloadHelper>().GetFirmwareFile(deviceInstance);
            if (filesForDownload != null)
            {
                return filesForDownload.ToArray();
            }

            return null;
        }

        #endregion
    }

}
