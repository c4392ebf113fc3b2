/*
 * Downloads firmware files to a device as a chain driven by replies. DownloadBinaries sends a
 * start-firmware-download reinitialize, builds an ApplicationDownloadStore, and sends a
 * StartRestore reinitialize whose request id is stored with that store. The matching reply reaches
 * OnReinitializeResponse, which queues it for ReadWriteResponse. ReadWriteResponse decodes the ack
 * and then reports an error, reports completion, or starts the next file download. When a file
 * download finishes and the store reports all files done, an EndRestore reinitialize is stored the
 * same way, and its reply returns to ReadWriteResponse to report completion. The callback,
 * password and current store are single fields, so a new DownloadBinaries call replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    internal class BacnetFirmwareDownloaderForUnitary : IBacnetFirmwareDownloaderForUnitary
    {
        private IBacnetEventBroker _eventBroker;
        /// <summary>
        /// Maps outstanding reinitialize request ids to their download store; guarded by
        /// _lockForStore because both senders and the broker handler touch it.
        /// </summary>
        private readonly IDictionary<int, ApplicationDownloadStore> _reinitializeCommandStore;
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private readonly IBacnetFileDownloader _bacnetFileDownloader;
        /// <summary>
        /// The store for the download in progress; overwritten by DownloadBinaries and again by
        /// OnReinitializeResponse from the matched entry.
        /// </summary>
        private ApplicationDownloadStore _firmwareFileForDownload;
        private readonly IBacnetPropertyDataFormater _bacnetPropertyDataFormater;
        private readonly IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;
        private Action<FileDownloadResult> _callBackMethod;
        private string _controllerPassword;
        private ISynchronousBasicDeviceDetailsRetriever _synchronousBasicDeviceDetailsRetriever;
        private readonly IQueuedProcessor<ReadWriteResponse> _objectCreateProcessor;
        private readonly object _lockForStore = new object();

        public BacnetFirmwareDownloaderForUnitary(IBacnetEventBroker eventBroker, IBacnetStackWrapper bacnetStackWrapper,
            IBacnetFileDownloader bacnetFileDownloader, IBacnetPropertyDataFormater bacnetPropertyDataFormater,
            IReadPropertyResponseDecodeCoordinatorFactory simpleAckDecoderFactory,
            ISynchronousBasicDeviceDetailsRetriever synchronousBasicDeviceDetailsRetriever,
            IQueuedProcessorfactory queuedFactory)
        {
            _synchronousBasicDeviceDetailsRetriever = synchronousBasicDeviceDetailsRetriever;
            _simpleAckDecoder = simpleAckDecoderFactory.Create(ResponseType.SimpleAckRespone);
            _bacnetPropertyDataFormater = bacnetPropertyDataFormater;
            _bacnetFileDownloader = bacnetFileDownloader;
            _eventBroker = eventBroker;
            _bacnetStackWrapper = bacnetStackWrapper;
            _eventBroker.Subscribe<ReadWriteResponse>(OnReinitializeResponse);
            _reinitializeCommandStore = new Dictionary<int, ApplicationDownloadStore>();
            _objectCreateProcessor = queuedFactory.Create<ReadWriteResponse>();
            // Every queued response is handled by ReadWriteResponse, so decoding and the follow-up
            // download are run by the queued processor rather than inside the broker callback.
            _objectCreateProcessor.AddActionToPerform(ReadWriteResponse);
        }

        /// <summary>
        /// Handles a reinitialize reply taken from the queue: it decodes and formats the reply,
        /// checks for an error, then either finishes or sends the next file.
        /// </summary>
        private void ReadWriteResponse(ReadWriteResponse readWriteResponse)
        {
            var decodedData = _simpleAckDecoder.Decode(
                    readWriteResponse.Buffer,
                    readWriteResponse.ResponseLength);

            var formattedData = _bacnetPropertyDataFormater.Format(decodedData);
            if (formattedData != null && formattedData.Any())
            {
                var property = formattedData.FirstOrDefault();
                // An error is reported only when both fields are nonzero. For example, ErrorClass
                // 2 with ErrorCode 0 falls through and is treated as success.
                if (property.ErrorClass != 0 && property.ErrorCode != 0)
                {
                    _callBackMethod.Invoke(new FileDownloadResult
                    {
                        IsDownloadComplete = false,
                        DeviceInstance = _firmwareFileForDownload.DeviceInstance,
                        BacnetProperty = property,
                        FileType = _firmwareFileForDownload.SelectedFileToDownload?.Type
                    });
                    return;
                }
            }
            else
            {
                // A reply that formats to nothing, or to null, is not reported through the
                // callback; it raises an exception here instead.
                throw new Exception("Failed to decode data from controller");
            }


            // After StartRestore the store still has files pending, so the next file is sent.
            // After the EndRestore sent from OnFileDownloadComplete, this branch reports
            // completion.
            if (_firmwareFileForDownload.IsAllFileDownloadComplete)
            {
                _callBackMethod.Invoke(new FileDownloadResult
                {
                    IsDownloadComplete = true,
                    DeviceInstance = _firmwareFileForDownload.DeviceInstance,
                    FileType = _firmwareFileForDownload.SelectedFileToDownload.Type
                });
            }
            else
            {
                SendRequestToDownloadNextFile();
            }

        }

        private void OnReinitializeResponse(ReadWriteResponse readWriteResponse)
        {
            // Same lock the senders hold while adding ids, so a reply that arrives right after a
            // send waits until its id has been stored.
            lock (_lockForStore)
            {
                if (!_reinitializeCommandStore.ContainsKey(readWriteResponse.RequestId))
                {
                    return;
                }
                // The stored entry becomes the current store before the response is queued, so the
                // queued handler works on the download this reply belongs to.
                _firmwareFileForDownload = _reinitializeCommandStore[readWriteResponse.RequestId];

                _reinitializeCommandStore.Remove(readWriteResponse.RequestId);
                _objectCreateProcessor.AddDataItemtoQueue(readWriteResponse);
                return;
            }

        }

        private void SendRequestToDownloadNextFile()
        {
            // Reloads the controller's file list each time. A null or empty list ends the chain
            // with a failure that has no DeviceInstance set.
            var filesInController = GetFirmwareFilesForDownload(_firmwareFileForDownload.DeviceInstance);
            if (filesInController == null || !filesInController.Any())
            {
                _callBackMethod.Invoke(new FileDownloadResult
                {
                    IsDownloadComplete = false,
                    ReasonForFailure = "Could not read firmware file",
                    FileType = "firmware file"
                });
                return;
            }
            // Refreshes the store with the controller's file list while keeping its path, device
            // instance, size limit and write delay.
            _firmwareFileForDownload.SetData(_firmwareFileForDownload.BinaryPath, _firmwareFileForDownload.DeviceInstance,
                filesInController, _firmwareFileForDownload.MaxSizeToDownload,
                _firmwareFileForDownload.FileWriteDelayInMiliSeconds);
            var fileData = new DownloadFileData();
            var fileInfo = _firmwareFileForDownload.SelectedFileToDownload;
            fileData.DeviceInstance = _firmwareFileForDownload.DeviceInstance;
            fileData.FileInstance = fileInfo.InstanceId;
            fileData.FilePath = fileInfo.Path;
            fileData.FileType = fileInfo.Type;
            fileData.FileWriteDelay = fileInfo.FileWriteDelay;
            // Blocks the calling thread for 10 seconds before each file download starts.
            Thread.Sleep(10000);
            _bacnetFileDownloader.DownloadFile(fileData, OnFileDownloadComplete, GetMazSizeForDownload(_firmwareFileForDownload.MaxSizeToDownload));
            // Advances the store's selection only after the current file's download has been
            // started with its data.
            _firmwareFileForDownload.SelectNextFile();
        }

        /// <summary>
        /// Chooses the chunk size from the device's max APDU length: 1476 gives 1024, while 1024 or
        /// 480 give 440, because only values strictly above 1024 switch to 1024.
        /// </summary>
        private int GetMazSizeForDownload(int maxSizeForDownload)
        {
            var sizeForDownload = 440;
            if (maxSizeForDownload > 1024)
            {
                sizeForDownload = 1024;
            }

            return sizeForDownload;
        }

        private void OnFileDownloadComplete(FileDownloadResult fileDownloadResult)
        {
            // A failed file download is passed straight to the caller, and no EndRestore is sent.
            if (fileDownloadResult.IsDownloadComplete == false)
            {
                _callBackMethod.Invoke(fileDownloadResult);
                return;
            }

            // A successful download moves on only when the store reports every file done;
            // otherwise this handler sends nothing.
            if (_firmwareFileForDownload.IsAllFileDownloadComplete)
            {
                lock (_lockForStore)
                {
                    // An end-restore request is sent after the last file, and its reply
                    // reaches ReadWriteResponse, which reports completion.
                    var reinitializeRequestId = _bacnetStackWrapper.SendReinitializeDevice(_firmwareFileForDownload.DeviceInstance, _controllerPassword, (int)ReinitializeState.EndRestore);
                    _reinitializeCommandStore.Add(reinitializeRequestId, _firmwareFileForDownload);
                }
            }
        }

        public void DownloadBinaries(string binaryPath, uint deviceInstance, Action<FileDownloadResult> callBackMethod, string controllerPassword,
            int fileWriteDelayInMiliSeconds)
        {
            // The device's MaxApduLengthAccepted value is parsed as an int; int.Parse throws if
            // the value is not numeric.
            var device = _synchronousBasicDeviceDetailsRetriever.GetDevice(deviceInstance);
            var maxSizeToDownload = int.Parse(_synchronousBasicDeviceDetailsRetriever.GetDeviceProperty(device, BacnetPropertyType.MaxApduLengthAccepted, "APDU Size").Value);
            var expectedRequestId = 0;
            _controllerPassword = controllerPassword;
            _callBackMethod = callBackMethod;
            // send reinitialize to stop controller not getting unresponsive when you send multiple lines in digger
            _bacnetStackWrapper.SendReinitializeDevice(deviceInstance, controllerPassword, (int)ReinitializeState.startfirmwaredownload);
            // Blocks the caller for 5 seconds after the first reinitialize. That request's id is
            // not stored, so its reply is ignored by OnReinitializeResponse.
            Thread.Sleep(5000);
            _firmwareFileForDownload = new ApplicationDownloadStore();
            _firmwareFileForDownload.SetData(binaryPath, deviceInstance, maxSizeToDownload, fileWriteDelayInMiliSeconds);

            // The send happens inside the lock so that a reply arriving right after it cannot be
            // looked up before its id is added.
            lock (_lockForStore)
            {
                expectedRequestId = _bacnetStackWrapper.SendReinitializeDevice(deviceInstance, controllerPassword, (int)ReinitializeState.StartRestore);
                _reinitializeCommandStore.Add(expectedRequestId, _firmwareFileForDownload);
            }
        }

        private ControllerFileInfo[] GetFirmwareFilesForDownload(uint deviceInstance)
        {
            IList<ControllerFileInfo> allFiles = null;

            // Resolves the helper from the IoC container on every call. A null list is returned as
            // null, which the caller treats as failure.
            allFiles = InversionOfControlWrapper.GetInstance().Create<IFirmwareDownloadHelper>().GetFirmwareFileForUnitary(deviceInstance);
            if (allFiles != null)
            {
                return allFiles.ToArray();
            }
            return null;
        }
    }
}
