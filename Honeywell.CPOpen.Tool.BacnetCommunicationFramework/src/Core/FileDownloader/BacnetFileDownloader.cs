/*
 * Downloads a local file into a file object on a BACnet device as a chain of asynchronous steps.
 * It first writes "0" to the file object's FileSize property. When that write is acknowledged it
 * sends the first chunk through the stack, and each acknowledged chunk triggers a progress event
 * and then the next chunk, until the data reports completion. Two maps carry state between steps:
 * pending size resets keyed by device, and in-flight chunks keyed by the request id the stack
 * returns. Responses and timeouts arrive as broker events, and every outcome reaches the caller
 * through the callback given to DownloadFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    public class BacnetFileDownloader : IBacnetFileDownloader
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private readonly IBacnetPropertyDataFormater _bacnetPropertyDataFormater;
        /// <summary>
        /// Created once in the constructor and used to decode the acknowledgement of each chunk
        /// write.
        /// </summary>
        private readonly IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;
        private readonly IAsynchronousBacnetRequestSender _asynchronousBacnetRequestSender;
        private readonly IApplicationDownloadProgressEventBroker _applicationDownloadProgressEventBroker;
        /// <summary>
        /// In-flight chunk writes, keyed by the id SendFileWriteRequest returns. An entry is added
        /// only after a successful send and removed when its response or timeout is handled. The
        /// next chunk is sent only after that removal, so each download has at most one entry here
        /// at a time.
        /// </summary>
        private readonly IDictionary<Int32, RequestFileData> _fileWriteRequestMap = new Dictionary<Int32, RequestFileData>();
        /// <summary>
        /// Pending FileSize resets, keyed by the device object the request is sent to.
        /// Dictionary.Add throws ArgumentException for a key already present, so only one reset per
        /// device key may be pending.
        /// </summary>
        private readonly IDictionary<BacnetDevice, RequestFileData> _fileSizeClearMap = new Dictionary<BacnetDevice, RequestFileData>();
        /// <summary>
        /// Held while a chunk is sent and its id registered, and while ids are checked or taken. A
        /// response handled on another thread therefore waits until the entry it looks up has been
        /// added.
        /// </summary>
        private readonly Object _lockForRequestSender = new Object();

        public BacnetFileDownloader(IBacnetStackWrapper bacnetStackWrapper, IBacnetEventBroker eventBroker, IReadPropertyResponseDecodeCoordinatorFactory readPropertyResponseDecodeFactory, IBacnetPropertyDataFormater bacnetPropertyDataFormater, IAsynchronousBacnetRequestSender asynchronousBacnetRequestSender, IApplicationDownloadProgressEventBroker applicationDownloadProgressEventBroker)
        {
            _applicationDownloadProgressEventBroker = applicationDownloadProgressEventBroker;
            _bacnetStackWrapper = bacnetStackWrapper;
            _bacnetPropertyDataFormater = bacnetPropertyDataFormater;
            _asynchronousBacnetRequestSender = asynchronousBacnetRequestSender;

            // Responses and timeouts for any request can reach these handlers, so both first check
            // the id against _fileWriteRequestMap.
            eventBroker.Subscribe<FileWriteReponseData>(OnFileWriteResponse);
            eventBroker.Subscribe<RequestTimedOut>(OnRequestTimedOut);
            _simpleAckDecoder = readPropertyResponseDecodeFactory.Create(ResponseType.SimpleAckRespone);
        }

        private void OnRequestTimedOut(RequestTimedOut requestTimedOutData)
        {
            if (!CanProcessRequestId(requestTimedOutData.RequestId))
            {
                return;
            }

            // Taking the entry removes it, so a later response for the same id is ignored by
            // OnFileWriteResponse and no further chunk is sent for this download.
            RequestFileData requestFileData = GetRequestFileData(requestTimedOutData.RequestId);
            requestFileData.CallBackForFileDownloadComplete(new FileDownloadResult
            {
                IsDownloadComplete = false, BacnetProperty = new BacnetProperty() {ErrorClass = 0,ErrorCode = 0},DeviceInstance = requestFileData.DeviceInstance,FileType = requestFileData.FileType,
                ReasonForFailure = string.Format("\tFailed to download application. Timeout")
            });
        }

        public void DownloadFile(DownloadFileData fileData, Action<FileDownloadResult> action, int maxSizeToDownload)
        {
            // This object is passed through every later step and tracks the write position through
            // InitializeNextWrite and WriteSuccessFull.
            FileDataToWrite fileDataToWrite = new FileDataToWrite();
            fileDataToWrite.SetData(fileData.FilePath, maxSizeToDownload, fileData.FileWriteDelay);
            IntializeFileWrite(fileDataToWrite, fileData.DeviceInstance, fileData.FileInstance, fileData.FileType, action, maxSizeToDownload);
        }

        private void IntializeFileWrite(FileDataToWrite fileDataToWrite, UInt32 deviceInstance, UInt32 fileInstance, String filetype, Action<FileDownloadResult> action, Int32 maxSizeToDownload)
        {
            BacnetReadWriteRequest bacnetReadWriteRequest = new BacnetReadWriteRequest();
            // The first request writes "0" to FileSize. Chunks are sent only after
            // OnWriteFileSizeResponse handles its reply.
            bacnetReadWriteRequest.Callback = OnWriteFileSizeResponse;
            bacnetReadWriteRequest.DeviceToSendRequest = _asynchronousBacnetRequestSender.GetDevice(deviceInstance);
            bacnetReadWriteRequest.RequestedPropertiesToWrite = new List<BacnetProperty>()
            {
                new BacnetProperty() {ArrayIndex = -1, ParentBacnetObjectType = BacnetObjectType.Fileobject, ParentObjectInstanceId = fileInstance, Value = "0", PropertyId =(UInt32)BacnetPropertyType.FileSize}
            };

            RequestFileData requestFileData = new RequestFileData()
                                              {
                                                  DeviceInstance = deviceInstance,
                                                  FileDataToWrite = fileDataToWrite,
                                                  FileInstance = fileInstance,
                                                  FileType = filetype,
                                                  CallBackForFileDownloadComplete = action
                                              };
            // The entry is registered before sending, so it exists when OnWriteFileSizeResponse
            // looks it up.
            _fileSizeClearMap.Add(bacnetReadWriteRequest.DeviceToSendRequest, requestFileData);
            _asynchronousBacnetRequestSender.SendWritePropertyRequest(bacnetReadWriteRequest);
        }

        private void OnWriteFileSizeResponse(BacnetReadWriteRequestCallBackData bacnetReadWriteRequestCallBackData)
        {
            UInt32 deviceInstance = bacnetReadWriteRequestCallBackData.BacnetDevice.InstanceId;
            // The match is by InstanceId rather than by key equality, because the callback carries
            // its own device object. Replies for devices with no pending reset are ignored.
            if (!_fileSizeClearMap.Keys.Any(x => x.InstanceId == deviceInstance))
            {
                return;
            }

            BacnetDevice device = _fileSizeClearMap.Keys.FirstOrDefault(x => x.InstanceId == deviceInstance);
            RequestFileData requestFileData = _fileSizeClearMap[device];
            // Removing the entry first means a repeated callback for the same device is ignored.
            _fileSizeClearMap.Remove(device);
            // First() throws InvalidOperationException if the reply carries no properties.
            BacnetProperty responseBacnetProperty = bacnetReadWriteRequestCallBackData.BacnetProperties.First();
            if (responseBacnetProperty.IsError)
            {
                // On a device error the caller gets its code and class, and no chunk is sent.
                String reasonForFailure = String.Format("Failed to download application. Error code={0}, Error class={1}", responseBacnetProperty.ErrorCode, responseBacnetProperty.ErrorClass);
                requestFileData.CallBackForFileDownloadComplete(new FileDownloadResult
                {
                    DeviceInstance = requestFileData.DeviceInstance,
                    FileType = requestFileData.FileType,
                    IsDownloadComplete = false,
                    ReasonForFailure = reasonForFailure,
                });
                return;
            }

            SendFileWriteRequestData(requestFileData.FileDataToWrite, requestFileData.DeviceInstance, requestFileData.FileInstance, requestFileData.FileType, requestFileData.CallBackForFileDownloadComplete);
        }

        private void SendFileWriteRequestData(FileDataToWrite fileDataToWrite, UInt32 deviceId, UInt32 fileInstanceId, String fileType, Action<FileDownloadResult> action)
        {
            // InitializeNextWrite prepares the next chunk. LengthToWrite, SourceIndex and
            // ChunkToWriteBytes are read after it and describe that chunk.
            fileDataToWrite.InitializeNextWrite();
            UInt32 lengthToWrite = fileDataToWrite.LengthToWrite;
            // The delay blocks the thread that delivered the previous reply. It runs outside the
            // lock, so other sends and lookups are not held up.
            if (fileDataToWrite.FileWriteDelay.IsDelaySet())
            {
                Thread.Sleep(fileDataToWrite.FileWriteDelay.GetDelay());
            }

            // Sending and registering share one lock. Without it, a fast acknowledgement could be
            // checked before its id was added and then be ignored.
            lock (_lockForRequestSender)
            {
                Int32 sendReadPropertyMultiple = _bacnetStackWrapper.SendFileWriteRequest(deviceId, fileInstanceId, fileDataToWrite.SourceIndex, lengthToWrite, fileDataToWrite.ChunkToWriteBytes);
                // A negative id means the stack did not send. Nothing is tracked and the caller
                // is told the download failed.
                if (sendReadPropertyMultiple < 0)
                { 
                    action(new FileDownloadResult
                    {
                        IsDownloadComplete = false,
                        DeviceInstance = deviceId,
                        FileType = fileType,
                        ReasonForFailure = "Failed to download application. File write request was not sent"
                    });
                    return;
                }

                // The chunk is counted as written once the send succeeds, before the device
                // acknowledges it. So IsWriteComplete, checked in OnFileWriteResponse, already
                // includes the chunk just acknowledged.
                fileDataToWrite.WriteSuccessFull(lengthToWrite);
                // Add throws ArgumentException if the stack returns an id still present in the
                // map.
                _fileWriteRequestMap.Add(sendReadPropertyMultiple, new RequestFileData()
                                                                   {
                                                                       DeviceInstance = deviceId,
                                                                       FileType = fileType,
                                                                       FileDataToWrite = fileDataToWrite,
                                                                       FileInstance = fileInstanceId,
                                                                       CallBackForFileDownloadComplete = action
                                                                   });
            }
        }

        private void OnFileWriteResponse(FileWriteReponseData fileWriteReponseData)
        {
            if (!CanProcessRequestId(fileWriteReponseData.RequestId))
            {
                return;
            }

            RequestFileData currentRequestFileData = GetRequestFileData(fileWriteReponseData.RequestId);
            // The acknowledgement is decoded and formatted, and only the first property is used. A
            // response that yields none gives null, which is handled as a failure.
            IEnumerable<UnformattedBacnetPropertyData> unformattedBacnetPropertyDatas = _simpleAckDecoder.Decode(fileWriteReponseData.Buffer, fileWriteReponseData.ResponseLength);
            BacnetProperty bacnetProperty = _bacnetPropertyDataFormater.Format(unformattedBacnetPropertyDatas).FirstOrDefault();
            String fileType = currentRequestFileData.FileType;
            // Any nonzero error class or code stops the download with no retry.
            if (bacnetProperty == null || bacnetProperty.ErrorClass != 0 || bacnetProperty.ErrorCode != 0)
            {
                CallForFileWriteFailed(bacnetProperty, currentRequestFileData, fileType);
                return;
            }

            // Progress is published for every acknowledged chunk, including the last, before the
            // completion callback runs.
            SendProgressUpdate(currentRequestFileData);
            if (currentRequestFileData.FileDataToWrite.IsWriteComplete)
            {
                currentRequestFileData.CallBackForFileDownloadComplete(new FileDownloadResult
                {
                    IsDownloadComplete = true, BacnetProperty = new BacnetProperty(),
                    DeviceInstance = currentRequestFileData.DeviceInstance,
                    FileType = fileType
                });

                return;
            }

            // Otherwise the next chunk is sent from this handler, so the chain advances one chunk
            // per acknowledgement.
            SendFileWriteRequestData(currentRequestFileData.FileDataToWrite, currentRequestFileData.DeviceInstance, currentRequestFileData.FileInstance, currentRequestFileData.FileType, currentRequestFileData.CallBackForFileDownloadComplete);
        }

        private static void CallForFileWriteFailed(BacnetProperty bacnetProperty, RequestFileData requestFileData, String fileType)
        {
            FileDownloadResult fileDownloadResult = new FileDownloadResult { IsDownloadComplete = false, BacnetProperty = bacnetProperty, DeviceInstance = requestFileData.DeviceInstance, FileType = fileType };
            // With no decoded property, ReasonForFailure stays unset and the result carries a null
            // BacnetProperty.
            if (bacnetProperty != null)
            {
                fileDownloadResult.ReasonForFailure = String.Format("Failed to write data to file with errorcode={0}, errorclass={1}", bacnetProperty.ErrorCode, bacnetProperty.ErrorClass);
            }

            requestFileData.CallBackForFileDownloadComplete(fileDownloadResult);
        }

        private void SendProgressUpdate(RequestFileData requestFileData)
        {
            FileProgressData fileProgressData = new FileProgressData()
                                                {
                                                    DeviceInstance = requestFileData.DeviceInstance,
                                                    FileType = requestFileData.FileType,
                                                    FileSize = (Int32) requestFileData.FileDataToWrite.LengthWritten,
                                                    TotalFileSize = (Int32) requestFileData.FileDataToWrite.TotalLength
                                                };
            _applicationDownloadProgressEventBroker.Publish(fileProgressData);
        }

        private RequestFileData GetRequestFileData(Int32 requestId)
        {
            lock (_lockForRequestSender)
            {
                // The indexer throws KeyNotFoundException for an unknown id, which is why the
                // handlers call CanProcessRequestId first.
                RequestFileData requestFileData = _fileWriteRequestMap[requestId];
                _fileWriteRequestMap.Remove(requestId);
                return requestFileData;
            }
        }

        private Boolean CanProcessRequestId(int requestId)
        {
            // Read under the lock, so an id whose send is still being registered is seen once
            // the sending thread adds it.
            lock (_lockForRequestSender)
            {
                return _fileWriteRequestMap.Keys.Contains(requestId);
            }
        }
    }
}
