/*
 * Reads a file from a BACnet device one request at a time and appends each returned block to a
 * local file. OpenBinaryFile sets the path and empties any existing file. ReadFileFrom then sends
 * a stream-access read through the stack wrapper, records the request id and blocks on an event
 * until the response time elapses. OnFileReadResponse runs from the event broker, matches the id,
 * decodes the reply, appends the first record to disk, fills the shared ack and releases the
 * waiter. Because fileData, fileReadAck and the event are single shared instances, only one read
 * can be in flight at a time.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    class SynchronousApplicationUploader : ISynchronousApplicationUploader
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;
        /// <summary>
        /// Manual-reset event: reset at the start of each read and set by the callback once a
        /// matching response has been handled.
        /// </summary>
        private readonly ManualResetEvent _fileReadResponse = new ManualResetEvent(false);
        /// <summary>
        /// Holds the ids of pending requests. A response whose id is absent is dropped, including a
        /// late one whose request already timed out and was removed.
        /// </summary>
        private readonly Dictionary<int, UploadFileData> _mapOfRequestIdAndFileData;
        private readonly IBacnetEventBroker _bacnetEventBroker;
        private readonly IReadPropertyResponseDecodeCoordinator _decoder;
        /// <summary>
        /// The same ack object is returned by every read, so a caller holding it sees its fields
        /// overwritten by the next call.
        /// </summary>
        private readonly ReadWriteAck fileReadAck;

        private UploadFileData fileData;

        private IReadPropertyResponseDecodeCoordinatorFactory _decodeCoordinatorFactory;
        private IControllerResponseTime _controllerResponseTime;
        private string _filePath = string.Empty;

        public SynchronousApplicationUploader()
        {
            _controllerResponseTime = InversionOfControlWrapper.GetInstance().Create<IControllerResponseTime>();
            _deviceDetailsRetriever = InversionOfControlWrapper.GetInstance().Create<ISynchronousBasicDeviceDetailsRetriever>();
            _bacnetEventBroker = InversionOfControlWrapper.GetInstance().Create<IBacnetEventBroker>();
            _bacnetStackWrapper = InversionOfControlWrapper.GetInstance().Create<IBacnetStackWrapper>();
            _mapOfRequestIdAndFileData = new Dictionary<int, UploadFileData>();
            // Subscribing here means every FileReadResponse from the broker reaches this instance
            // for its whole lifetime.
            _bacnetEventBroker.Subscribe<FileReadResponse>(this.OnFileReadResponse);
            _decodeCoordinatorFactory = InversionOfControlWrapper.GetInstance().Create<IReadPropertyResponseDecodeCoordinatorFactory>();
            _decoder = _decodeCoordinatorFactory.Create(ResponseType.FileReadResponse);
            fileReadAck = new ReadWriteAck();
            fileData = new UploadFileData();
        }

        private void OnFileReadResponse(FileReadResponse fileReadResponse)
        {
            try
            {
                int requestId = fileReadResponse.RequestId;
                if (_mapOfRequestIdAndFileData.ContainsKey(requestId) == false)
                {
                    return;
                }

                // The id is removed before decoding, so a second response with the same id is
                // ignored.
                _mapOfRequestIdAndFileData.Remove(requestId);

                System.Collections.Generic.IEnumerable<UnformattedBacnetPropertyData> results = _decoder.Decode(fileReadResponse.Buffer, fileReadResponse.ResponseLength);
                // A null or empty decode result is reported as failure with ErrorClass 1 and
                // ErrorCode 1.
                if ((results == null) || !results.Any())
                {
                    fileReadAck.Response = 0;
                    fileReadAck.ErrorClass = 1;
                    fileReadAck.ErrorCode = 1;
                    _fileReadResponse.Set();
                    return;
                }

                UnformattedBacnetPropertyData result = results.FirstOrDefault();
                // A device error is passed through with its own class and code.
                if (result.ErrorClass != 0 || result.ErrorCode != 0) 
                {
                    fileReadAck.Response = 0;
                    fileReadAck.ErrorClass = result.ErrorClass;
                    fileReadAck.ErrorCode = (uint)result.ErrorCode;
                    _fileReadResponse.Set();
                    return;
                }


                FileReadData fileReadData = result.Data as FileReadData;

                // Only the first record is used. fileData is updated before the disk write, so if
                // the append fails that update remains while the ack reports failure.
                fileData.ReadComplete(fileReadData.Records[0]);

                try
                {
                    // FileMode.Append creates the file if it is missing and writes at its end, so
                    // blocks are concatenated in the order their responses arrive. The file is
                    // opened and closed for each block.
                    using (FileStream fs = new FileStream(_filePath, FileMode.Append))
                    {
                        fs.Write(fileReadData.Records[0], 0, fileReadData.Records[0].Length);
                    }
                }
                catch (Exception)
                {
                    fileReadAck.Response = 0;
                    fileReadAck.ErrorClass = 1;
                    fileReadAck.ErrorCode = 1;
                    _fileReadResponse.Set();
                    return;
                }
                fileReadAck.Response = 1;
                fileReadAck.ErrorClass = 0;
                fileReadAck.ErrorCode = 0;
            }
            catch (Exception)
            {
                fileReadAck.Response = 0;
                fileReadAck.ErrorClass = 1;
                fileReadAck.ErrorCode = 1;
            }
            // Reached after a success or after the outer catch. The early returns set the event
            // themselves, while an unmatched id returns without setting it, which leaves the
            // caller to time out.
            _fileReadResponse.Set();
        }

        /// <summary>
        /// Sets fileData's start position first, because the request offset is taken from
        /// fileData.StartIndexToRead.
        /// </summary>
        public ReadWriteAck ReadFileFromPosition(uint maxFileSizeToRead, uint totalFilesize, ref int sizeRead, uint deviceInstance, uint fileInstanceId, uint startIndex)
        {
            fileData.SetStartPositionToRead(startIndex);
            return ReadFileFrom(maxFileSizeToRead, totalFilesize, ref sizeRead, deviceInstance, fileInstanceId, startIndex);
        }

        /// <summary>
        /// Leaves fileData's start position as it is. The request uses whatever offset fileData
        /// currently holds, not the 0 passed here.
        /// </summary>
        public ReadWriteAck ReadFile(uint maxFileSizeToRead, uint totalFilesize, ref int sizeRead, uint deviceInstance, uint fileInstanceId)
        {
            return ReadFileFrom(maxFileSizeToRead, totalFilesize, ref sizeRead, deviceInstance, fileInstanceId, 0);
        }

        private ReadWriteAck ReadFileFrom(uint maxFileSizeToRead, uint totalFilesize, ref int sizeRead, uint deviceInstance, uint fileInstanceId, uint startIndex)
        {
            try
            {
                // The ack is preset to failure, so a timeout or an exception returns Response 0
                // with class and code 1.
                _fileReadResponse.Reset();
                fileReadAck.Response = 0;
                fileReadAck.ErrorCode = 1;
                fileReadAck.ErrorClass = 1;
                BacnetDevice device = _deviceDetailsRetriever.GetDevice(deviceInstance);
                fileData.SetMaxFileSizeThatCanBeRead(maxFileSizeToRead);
                fileData.Device = device;
                fileData.FileType = string.Empty;
                fileData.FileInstance = fileInstanceId;
                fileData.TotalFileSize = totalFilesize;
                // Requests fileData.FileSizeToRead bytes starting at fileData.StartIndexToRead,
                // with stream access.
                int reqID = _bacnetStackWrapper.ReadBacnetFile(fileData.Device, fileData.FileInstance, BacnetFileAccessType.StreamAccess, fileData.StartIndexToRead, fileData.FileSizeToRead);
                
                _mapOfRequestIdAndFileData.Add(reqID , fileData);

                // The return value of WaitOne is ignored. Success is judged only by whether the
                // callback set Response to 1 before the timeout.
                _fileReadResponse.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
                if (fileReadAck.Response == 1)
                {
                    sizeRead = Convert.ToInt32(fileData.SizeRead);
                }
                else
                {
                    // Removing the id on failure makes a response that arrives after the timeout
                    // get dropped by the callback.
                    if (_mapOfRequestIdAndFileData.ContainsKey(reqID))
                    {
                        _mapOfRequestIdAndFileData.Remove(reqID);
                    }
                    sizeRead = 0;
                }
            }
            catch (Exception)
            {
                fileReadAck.Response = 0;
                fileReadAck.ErrorClass = 1;
                fileReadAck.ErrorCode = 1;
            }
            return fileReadAck;
        }

        /// <summary>
        /// Stores the path, empties any existing file and resets the state; the file is not kept open. The readOnly
        /// argument is never used. Returns 1 on success and 0 on failure.
        /// </summary>
        public int OpenBinaryFile(string filePath, int readOnly)
        {
            int retVal = 0;
            try
            {
                _filePath = filePath;
                if (File.Exists(_filePath))
                {
                    // Writing an empty array truncates the existing file. A missing file is not
                    // created here, and the first successful block's Append creates it.
                    File.WriteAllBytes(_filePath, new byte[0]);
                }
                fileData.Initialize();
                retVal = 1;
            }
            catch (Exception)
            {
                retVal = 0;
            }
            return retVal;
        }
    }
}
