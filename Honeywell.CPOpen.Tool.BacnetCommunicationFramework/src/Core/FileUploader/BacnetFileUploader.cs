/*
 * Reads one BACnet File object from a device in stream-access chunks and returns the assembled
 * bytes through a callback. UploadFile reads the file's FileSize property, then
 * SendFileUploadRequest requests the next chunk and maps its request id to the UploadedFileData
 * tracking that file. Each FileReadResponse from the event broker is matched by request id,
 * decoded and appended. It is then followed either by the next chunk read or, at end of file, by a
 * completion callback. State is kept per request id, so reads for different files share no fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader
{
    internal class BacnetFileUploader : IBacnetFileUploader
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;
        /// <summary>
        /// Pending read request ids mapped to the state of the file being read; guarded by
        /// _lockForMap.
        /// </summary>
        private readonly Dictionary<int, UploadedFileData> _mapOfRequestIdAndFileData;
        private readonly IBacnetEventBroker _bacnetEventBroker;
        private readonly IReadPropertyResponseDecodeCoordinator _decoder;
        private readonly IApplicationUploadProgressEventBroker _progressEventBroker;
        private readonly object _lockForMap = new object();

        public BacnetFileUploader(IBacnetStackWrapper bacnetStackWrapper, ISynchronousBasicDeviceDetailsRetriever deviceDetailsRetriever, IBacnetEventBroker bacnetEventBroker, IReadPropertyResponseDecodeCoordinatorFactory decodeCoordinatorFactory, IApplicationUploadProgressEventBroker progressEventBroker)
        {
            _deviceDetailsRetriever = deviceDetailsRetriever;
            _bacnetEventBroker = bacnetEventBroker;
            _progressEventBroker = progressEventBroker;
            _bacnetStackWrapper = bacnetStackWrapper;
            _mapOfRequestIdAndFileData = new Dictionary<int, UploadedFileData>();

            _bacnetEventBroker.Subscribe<FileReadResponse>(OnFileReadResponse);
            _decoder = decodeCoordinatorFactory.Create(ResponseType.FileReadResponse);
        }

        /// <summary>
        /// Every outcome, including a failed size read, is delivered through callBack rather than
        /// returned.
        /// </summary>
        public void UploadFile(BacnetDevice device, string fileType, uint fileInstanceId, uint maxFileSizeToRead,
            Action<UploadFileResult> callBack)
        {
            var fileSizeResponse = _deviceDetailsRetriever.GetBacnetProperty(device, new BacnetProperty
            {
                ParentBacnetObjectType = BacnetObjectType.File,
                ParentObjectInstanceId = fileInstanceId,
                PropertyId = (uint) BacnetPropertyType.FileSize
            });
            if (fileSizeResponse.IsError)
            {
                callBack(new UploadFileResult {IsComplete = false, Reason = "Failed to read file size"});
                return;
            }
            // maxFileSizeToRead caps each chunk; the size value must parse as an unsigned 32-bit
            // integer or UInt32.Parse throws.
            var uploadData = new UploadedFileData(maxFileSizeToRead)
            {
                Device = device,
                FileType = fileType,
                FileInstance = fileInstanceId,
                CallBack = callBack,
                TotalFileSize = UInt32.Parse(fileSizeResponse.Value),
                StartIndexToRead = 0
            };
            SendFileUploadRequest(uploadData);
        }

        private void SendFileUploadRequest(UploadedFileData uploadData)
        {
            // Holding the lock across the send and the Add keeps OnFileReadResponse, which takes
            // the same lock, from missing an id whose response arrives quickly.
            lock (_lockForMap)
            {
                var requestId = _bacnetStackWrapper.ReadBacnetFile(uploadData.Device, uploadData.FileInstance,
                    BacnetFileAccessType.StreamAccess, uploadData.StartIndexToRead, uploadData.FileSizeToRead);
                // A negative id means the request was not sent; the callback fires and nothing is
                // registered.
                if (requestId < 0)
                {
                    uploadData.CallBack(new UploadFileResult { IsComplete = false, Reason = "Failed to upload file. File read request was not sent", FileType = uploadData.FileType });
                    return;
                }

                // Offsets and lengths come from uploadData: with TotalFileSize 1000 and a 400-byte
                // cap the reads are 400 bytes at 0, 400 at 400 and 200 at 800.
                _mapOfRequestIdAndFileData.Add(requestId, uploadData);
            }
        }

        private void OnFileReadResponse(FileReadResponse fileReadResponse)
        {
            var requestId = fileReadResponse.RequestId;

            // Responses with unknown ids belong to other requests and are ignored.
            lock (_lockForMap)
            {
                if (!_mapOfRequestIdAndFileData.ContainsKey(requestId))
                    return;
            }
            UploadedFileData uploadedFileData;
            // The entry is removed so each response is handled once; the next chunk gets a new id.
            lock (_lockForMap)
            {
                uploadedFileData = _mapOfRequestIdAndFileData[requestId];
                _mapOfRequestIdAndFileData.Remove(requestId);
            }
            var decodedResult = _decoder.Decode(fileReadResponse.Buffer, fileReadResponse.ResponseLength);
            if (decodedResult == null || !decodedResult.Any())
            {
                uploadedFileData.CallBack(new UploadFileResult
                {
                    IsComplete = false,
                    Reason = "Failed to decode file response data"
                });
                return;
            }
            var unformattedBacnetPropertyData = decodedResult.FirstOrDefault();
            // Any non-zero error class or code from the device fails the file.
            if (unformattedBacnetPropertyData.ErrorClass != 0 || unformattedBacnetPropertyData.ErrorCode != 0)
            {
                uploadedFileData.CallBack(new UploadFileResult
                {
                    ErrorCode = unformattedBacnetPropertyData.ErrorCode,
                    ErrorClass = unformattedBacnetPropertyData.ErrorClass,
                    IsComplete = false,
                    Reason = "Failed to upload file"
                });
                return;
            }
            var fileData = unformattedBacnetPropertyData.Data as FileReadData;
            // Only the first record is appended; ReadComplete also advances StartIndexToRead by
            // its length.
            uploadedFileData.ReadComplete(fileData.Records[0]);
            // At end of file the caller receives a copy of the bytes first, then a progress event
            // with FileSize equal to TotalFileSize marks the file as fully read.
            if (fileData.EndOfFile)
            {
                uploadedFileData.CallBack(new UploadFileResult
                {
                    IsComplete = true,
                    DataBytes = uploadedFileData.DataBytes.ToArray(),
                    FileType = uploadedFileData.FileType
                });
                _progressEventBroker.Publish(new FileProgressData
                {
                    DeviceInstance = uploadedFileData.Device.InstanceId,
                    TotalFileSize = (int)uploadedFileData.TotalFileSize,
                    FileSize = (int)uploadedFileData.TotalFileSize,
                    FileType = uploadedFileData.FileType
                });
                return;
            }
            // Mid-file progress reports the bytes read so far; after the first 400 of 1000 bytes
            // it publishes 400 of 1000 before requesting the next chunk.
            var prgressData = new FileProgressData
            {
                DeviceInstance = uploadedFileData.Device.InstanceId,
                TotalFileSize = (int) uploadedFileData.TotalFileSize,
                FileSize = (int) uploadedFileData.StartIndexToRead,
                FileType = uploadedFileData.FileType
            };
            _progressEventBroker.Publish(prgressData);
            SendFileUploadRequest(uploadedFileData);
        }
    }
}
