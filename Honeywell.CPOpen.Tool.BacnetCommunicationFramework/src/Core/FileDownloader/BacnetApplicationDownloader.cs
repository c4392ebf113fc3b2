/*
 * Downloads an application's files to a controller over BACnet as a chain of callbacks.
 * DownloadBinaries collects the controller files through an IApplicationConfigurationHelper, sends
 * a StartRestore reinitialize and records its request id. When the broker delivers a response
 * whose id is recorded, it is queued to ReadWriteResponse, which checks the acknowledgement and
 * starts the first file. Each finished file triggers the next, and after the last one an
 * EndRestore reinitialize is sent, whose acknowledgement produces the final success callback. The
 * current store, callback and password are instance fields, so only one download can run per
 * instance at a time.
 */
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
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

    public class BacnetApplicationDownloader : IBacnetApplicationDownloader
    {
        private IBacnetEventBroker _eventBroker;

        /// <summary>
        /// Maps reinitialize request ids to their download. It is cleared once a response matches,
        /// so at most one pending entry is acted on.
        /// </summary>
        private readonly IDictionary<int, ApplicationDownloadStore> _reinitializeCommandStore;
        
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        
        private readonly IBacnetFileDownloader _bacnetFileDownloader;

        private readonly object _lockForStore = new object();
        
        private ApplicationDownloadStore _currentApplicationFilesForDownload;

        private readonly IBacnetPropertyDataFormater _bacnetPropertyDataFormater;

        private readonly IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;

        private Action<FileDownloadResult> _callBackMethod;

        private string _controllerPassword;

        private ISynchronousBasicDeviceDetailsRetriever _synchronousBasicDeviceDetailsRetriever;

        /// <summary>
        /// Runs ReadWriteResponse for each response that the broker handler queues.
        /// </summary>
        private readonly IQueuedProcessor<ReadWriteResponse> _readWriteProcessor;

        public BacnetApplicationDownloader(
            IBacnetEventBroker eventBroker,
            IBacnetStackWrapper bacnetStackWrapper,
            IBacnetFileDownloader bacnetFileDownloader,
            IBacnetPropertyDataFormater bacnetPropertyDataFormater,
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
            // Every ReadWriteResponse from the broker reaches OnReinitializeResponse; ids not in
            // the store are ignored.
            _eventBroker.Subscribe<ReadWriteResponse>(OnReinitializeResponse);
            _reinitializeCommandStore = new Dictionary<int, ApplicationDownloadStore>();
            
            _readWriteProcessor = queuedFactory.Create<ReadWriteResponse>();
            _readWriteProcessor.AddActionToPerform(ReadWriteResponse);
        }

        private void OnReinitializeResponse(ReadWriteResponse readWriteResponse)
        {
            lock (_lockForStore)
            {
                if (!_reinitializeCommandStore.ContainsKey(readWriteResponse.RequestId))
                {
                    return;
                }

                _currentApplicationFilesForDownload = _reinitializeCommandStore[readWriteResponse.RequestId];
                // Clearing after the match means a repeated response with the same id is ignored.
                _reinitializeCommandStore.Clear();
                // Decoding and the follow-up requests run through the queue rather than inside the
                // lock.
                _readWriteProcessor.AddDataItemtoQueue(readWriteResponse);
            }
        }
        
        private void ReadWriteResponse(ReadWriteResponse readWriteResponse)
        {
            IEnumerable<UnformattedBacnetPropertyData> unformattedPropertyData = _simpleAckDecoder.Decode(readWriteResponse.Buffer, readWriteResponse.ResponseLength);
            IEnumerable<BacnetProperty> formatPropertyData = _bacnetPropertyDataFormater.Format(unformattedPropertyData);

            if (formatPropertyData != null && formatPropertyData.Any())
            {
                BacnetProperty bacnetProperty = formatPropertyData.FirstOrDefault();
                // An error is reported only when both class and code are non-zero. It ends the
                // download, so the callback fires once.
                if ((bacnetProperty.ErrorClass != 0) && (bacnetProperty.ErrorCode != 0))
                {
                    _callBackMethod.Invoke(new FileDownloadResult() { IsDownloadComplete = false, DeviceInstance = _currentApplicationFilesForDownload.DeviceInstance, BacnetProperty = bacnetProperty, FileType = _currentApplicationFilesForDownload.SelectedFileToDownload.Type, ReasonForFailure = "OnReinitialize command failed" });
                    return;
                }
            }
            else
            {
                // When nothing decodes, this throws on the processor's thread and no callback is
                // made.
                throw new Exception("Failed to decode data from controller");
            }

            // After the StartRestore acknowledgement the flag is false, so the first file is sent.
            // After EndRestore it is true, so success is reported with the last file's type.
            if (_currentApplicationFilesForDownload.IsAllFileDownloadComplete)
            {
                _callBackMethod.Invoke(new FileDownloadResult() { IsDownloadComplete = true, DeviceInstance = _currentApplicationFilesForDownload.DeviceInstance, FileType = _currentApplicationFilesForDownload.SelectedFileToDownload.Type });
            }
            else
            {
                SendRequestToDownloadNextFile();
            }
        }

        private void SendRequestToDownloadNextFile()
        {
            var downloadFileData = new DownloadFileData();
            DownloadFileInfo file = _currentApplicationFilesForDownload.SelectedFileToDownload;
            downloadFileData.DeviceInstance = _currentApplicationFilesForDownload.DeviceInstance;
            downloadFileData.FileInstance = file.InstanceId;
            downloadFileData.FilePath = file.Path;
            downloadFileData.FileType = file.Type;
            downloadFileData.FileWriteDelay = file.FileWriteDelay;
            _bacnetFileDownloader.DownloadFile(downloadFileData, OnFileDownloadComplete, GetMazSizeForDownload(_currentApplicationFilesForDownload.MaxSizeToDownload));
            // Trace for two files A and B: SetData selects A and leaves B queued. The StartRestore
            // acknowledgement sends A and selects B. A's completion sends B and, with the queue
            // empty, sets the flag. B's completion then sends EndRestore.
            _currentApplicationFilesForDownload.SelectNextFile();
        }

        private int GetMazSizeForDownload(int maxSizeForDownload)
        {
            // Uses 1024 when the device accepts more than 1024 bytes and 440 otherwise; e.g. 1476
            // gives 1024, while 1024 and 480 both give 440.
            int maxLength = 440;
            if (maxSizeForDownload > 1024)
            {
                maxLength = 1024;
            }

            return maxLength;
        }

        private void OnFileDownloadComplete(FileDownloadResult fileDownloadResult)
        {
            // A failed file is passed to the caller unchanged and ends the download; no EndRestore
            // is sent.
            if (!fileDownloadResult.IsDownloadComplete)
            {
                _callBackMethod.Invoke(fileDownloadResult);
                return;
            }

            if (_currentApplicationFilesForDownload.IsAllFileDownloadComplete)
            {
                // Sent and stored under one lock, as in DownloadBinaries.
                lock (_lockForStore)
                {
                    int requestId = _bacnetStackWrapper.SendReinitializeDevice(_currentApplicationFilesForDownload.DeviceInstance, _controllerPassword, (int)ReinitializeState.EndRestore);
                    _reinitializeCommandStore.Add(requestId, _currentApplicationFilesForDownload);
                }
            }
            else
            {
                SendRequestToDownloadNextFile();
            }
        }

        public void DownloadBinaries(string binaryPath, uint deviceInstance, Action<FileDownloadResult> callBackMethod, string controllerPassword)
        {
            _callBackMethod = callBackMethod;
            ControllerFileInfo[] applicationFilesForDownload = GetApplicationFilesForDownload(deviceInstance, binaryPath);

            if (applicationFilesForDownload == null || applicationFilesForDownload.Any() == false)
            {
                // An empty list is reported through the callback, and no reinitialize is sent.
                callBackMethod.Invoke(new FileDownloadResult
                                          {
                                              IsDownloadComplete = false,
                                              ReasonForFailure =  "Could not read config files",
                                              FileType =  "Config files"
                                          });
                return;
            }

            _controllerPassword = controllerPassword;

            BacnetDevice device = _synchronousBasicDeviceDetailsRetriever.GetDevice(deviceInstance);
            // Parses the device's MaxApduLengthAccepted value as an int; a non-numeric value
            // throws FormatException.
            int deviceApduSize = int.Parse(_synchronousBasicDeviceDetailsRetriever.GetDeviceProperty(device, BacnetPropertyType.MaxApduLengthAccepted, "APDU Size").Value);
            // Sending and adding under the lock makes OnReinitializeResponse, which takes the same
            // lock, wait until the request id is stored.
            lock (_lockForStore)
            {
                _currentApplicationFilesForDownload = new ApplicationDownloadStore();
                ControllerFileInfo[] orderFilesInController = SortFilesInOrder(applicationFilesForDownload);
                // Gives every file an 80 ms write delay.
                _currentApplicationFilesForDownload.SetData(binaryPath, deviceInstance, orderFilesInController, deviceApduSize, 80);
                int requestId = _bacnetStackWrapper.SendReinitializeDevice(deviceInstance, controllerPassword, (int)ReinitializeState.StartRestore);
                _reinitializeCommandStore.Add(requestId, _currentApplicationFilesForDownload);
            }
        }

        private ControllerFileInfo[] SortFilesInOrder(IEnumerable<ControllerFileInfo> filesinController)
        {
            List<ControllerFileInfo> filesList = filesinController.ToList();
            // Uses ControllerFileInfo's default comparison, so the download order is whatever its
            // IComparable implementation defines.
            filesList.Sort();
            return filesList.ToArray();
        }

        private ControllerFileInfo[] GetApplicationFilesForDownload(uint deviceInstance, string binaryPath)
        {
            // Resolves a fresh helper from the container on each call.
            IApplicationConfigurationHelper applicationConfigHelper = InversionOfControlWrapper.GetInstance().Create<IApplicationConfigurationHelper>();

            return applicationConfigHelper.GetConfigurationFiles(deviceInstance, binaryPath).ToArray();
        }
    }
}
