namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

    /// <summary>
    /// The synchronous application downloader.
    /// </summary>
    internal class SynchronousApplicationDownloader : ISynchronousApplicationDownloader
    {
        #region Fields

        private IBacnetEventBroker _eventBroker;

        private readonly IBacnetStackWrapper _bacnetStackWrapper;

        /// <summary>
        /// The readcomplete.
        /// </summary>
        private readonly ManualResetEvent _readComplete = new ManualResetEvent(false);

        /// <summary>
        /// The _reinitialise response.
        /// </summary>
        private readonly ReadWriteAck ReinitialiseResponse;

        private int _requestId;

        /// <summary>
        /// The _read write processor.
        /// </summary>
        private readonly IQueuedProcessor<ReadWriteResponse> _readWriteProcessor;

        private IQueuedProcessorfactory _queuedFactory;

        /// <summary>
        /// The _simple ack decoder.
        /// </summary>
        private readonly IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;

        /// <summary>
        /// The _bacnet property data formater.
        /// </summary>
        private readonly IBacnetPropertyDataFormater _bacnetPropertyDataFormater;

        /// <summary>
        /// The _details retriever.
        /// </summary>
        private readonly ISynchronousBasicDeviceDetailsRetriever _detailsRetriever;

        /// <summary>
        /// The _bacnet object creator.
        /// </summary>
        private readonly IBacnetObjectCreator _bacnetObjectCreator;

        /// <summary>
        /// The _object creation result.
        /// </summary>
        private ObjectCreateResult _objectCreationResult;

        /// <summary>
        /// The _asynchronous bacnet request sender.
        /// </summary>
        private readonly IAsynchronousBacnetRequestSender _asynchronousBacnetRequestSender;

        /// <summary>
        /// The _file data to be written.
        /// </summary>
        private readonly FileDataToBeWritten _fileDataToBeWritten;

        /// <summary>
        /// The fileresponse.
        /// </summary>
        private bool _fileWriteResponse;

        /// <summary>
        /// information about the response time of the controller
        /// </summary>
        private IControllerResponseTime _controllerResponseTime;

        private int _fileSizeResponse;
        #endregion    

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronousApplicationDownloader"/> class.
        /// </summary>
        public SynchronousApplicationDownloader()
        {
            _controllerResponseTime = InversionOfControlWrapper.GetInstance().Create<IControllerResponseTime>();
            _bacnetStackWrapper = InversionOfControlWrapper.GetInstance().Create<IBacnetStackWrapper>();
            _eventBroker = InversionOfControlWrapper.GetInstance().Create<IBacnetEventBroker>();
            _bacnetPropertyDataFormater = InversionOfControlWrapper.GetInstance().Create<IBacnetPropertyDataFormater>();

            // set up all dependency 
            _queuedFactory = InversionOfControlWrapper.GetInstance().Create<IQueuedProcessorfactory>();
            var decodeFactory = InversionOfControlWrapper.GetInstance().Create<IReadPropertyResponseDecodeCoordinatorFactory>();
            _simpleAckDecoder = decodeFactory.Create(ResponseType.SimpleAckRespone);
            _detailsRetriever =
                InversionOfControlWrapper.GetInstance().Create<ISynchronousBasicDeviceDetailsRetriever>();
            _bacnetObjectCreator = InversionOfControlWrapper.GetInstance().Create<IBacnetObjectCreator>();
            _asynchronousBacnetRequestSender =
                InversionOfControlWrapper.GetInstance().Create<IAsynchronousBacnetRequestSender>();

            // These subscriptions must be in place before any request is sent, or a fast reply
            // could arrive with no handler attached.
            _eventBroker.Subscribe<ReadWriteResponse>(this.OnReinitializeResponse);
            _eventBroker.Subscribe<FileWriteReponseData>(this.OnFileWriteResponse);

            _fileDataToBeWritten = new FileDataToBeWritten();
            
            // Reinitialize replies are decoded on the queued processor rather than on the event
            // broker's thread. The processor's action signals the waiting caller.
            _readWriteProcessor = _queuedFactory.Create<ReadWriteResponse>();
            _readWriteProcessor.AddActionToPerform(ReadWriteResponse);
            ReinitialiseResponse = new ReadWriteAck();
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The on re initialize.
        /// </summary>
        /// <param name="deviceInstance">
        /// The device instance.
        /// </param>
        /// <param name="controllerPassword">
        /// The controller password.
        /// </param>
        /// <param name="reinitializeState">
        /// The reinitialize state.
        /// </param>
        /// <returns>
        /// The <see cref="ReadWriteAck"/>.
        /// </returns>
        public ReadWriteAck OnReInitialize(uint deviceInstance, string controllerPassword, ReinitializeState reinitializeState)
        {
            // All operations share one wait handle, so only one request may be in flight at a
            // time. Resetting before sending keeps a signal left over from an earlier request from
            // releasing this wait early.
            _readComplete.Reset();
            ReinitialiseResponse.ErrorClass = (uint)GeneralError.NoError;
            ReinitialiseResponse.ErrorCode = (uint)GeneralError.NoError;
            ReinitialiseResponse.Response = 0;
            // The id is stored so the response handlers can drop replies that belong to other
            // requests.
            _requestId = _bacnetStackWrapper.SendReinitializeDevice(deviceInstance, controllerPassword, (ushort)reinitializeState);
            // The result of the wait is not checked. Without a reply, the returned object holds
            // the failure values set before sending.
            _readComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            // The same ReadWriteAck instance is returned on every call, so each later reinitialize
            // overwrites it.
            return ReinitialiseResponse;
        }

        /// <summary>
        /// The get object id.
        /// </summary>
        /// <param name="bacnetObjectType">
        /// The bacnet object type.
        /// </param>
        /// <param name="instanceId">
        /// The instance id.
        /// </param>
        /// <returns>
        /// The <see cref="uint"/>.
        /// </returns>
        public static uint GetObjectId(BacnetObjectType bacnetObjectType, uint instanceId)
        {
            // Packs a BACnet object identifier: the object type goes in the top 10 bits and the
            // instance in the low 22 bits. For example, type 2 with instance 5 gives 2 << 22 =
            // 8388608, OR 5 = 8388613. The instance must stay below 4194304 (2^22), or its high
            // bits spill into the type field.
            return (uint)bacnetObjectType << 22 | instanceId;
        }

        #region Original Code

        /// <summary>
        /// Creates a file object on the specified device.
        /// </summary>
        /// <param name="deviceInstance">
        /// The device instance.
        /// </param>
        /// <param name="ins">
        /// The file object instance.
        /// </param>
        /// <param name="objectID">
        /// The id of the created object, 0 on failure.
        /// </param>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <param name="fileType">
        /// The file type.
        /// </param>
        public void CreateFileObject(uint deviceInstance, int ins, ref int objectID, string fileName, string fileType)
        {
            // objectID stays 0 unless the device reports success. Null results, failure results
            // and exceptions all leave it at 0.
            objectID = 0;
            _objectCreationResult = null;
            _readComplete.Reset();
            try
            {
                var device = _detailsRetriever.GetDevice(deviceInstance);
                // OnObjectCreated stores the result and then signals the shared handle.
                _bacnetObjectCreator.CreatObject(
                            device,
                            GetObjectId(BacnetObjectType.File, (uint)ins),
                            GetInitialPropertyValues(fileName, fileType),
                            OnObjectCreated);
                // The result of the wait is not checked. The field inspected afterwards holds
                // what the callback stored for this request, or null if it was not called.
                _readComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
                if (_objectCreationResult == null)
                {
                    objectID = 0;
                    return;
                }

                if (_objectCreationResult.IsSuccessFull)
                {
                    // Convert.ToInt32 throws OverflowException for identifiers above int.MaxValue.
                    // The catch below turns that into 0.
                    objectID = Convert.ToInt32(_objectCreationResult.ObjectIdOfCreatedObject);
                }
            }
            catch (Exception)
            {
                objectID = 0;
            }

        }

        /// <summary>
        /// The on object created.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        private void OnObjectCreated(ObjectCreateResult obj)
        {
            _objectCreationResult = obj;
            _readComplete.Set();
        }

        /// <summary>
        /// The set file size.
        /// </summary>
        /// <param name="fileSizeProperty">
        /// The file size property.
        /// </param>
        /// <param name="fileSizeValue">
        /// The file size value.
        /// </param>
        /// <param name="deviceInstance">
        /// The device Instance.
        /// </param>
        /// <param name="fileInstance">
        /// The file Instance.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int SetFileSize(int fileSizeProperty, string fileSizeValue, uint deviceInstance, uint fileInstance)
        {
            _readComplete.Reset();
            _fileSizeResponse = -1;
            // The new value is always "0" whatever is passed in; fileSizeProperty and
            // fileSizeValue are not read.
            var request = new BacnetReadWriteRequest
                              {
                                  Callback = OnWriteFileSizeResponse,
                                  DeviceToSendRequest = _asynchronousBacnetRequestSender.GetDevice(deviceInstance),
                                  RequestedPropertiesToWrite =
                                      new List<BacnetProperty>
                                          {
                                              new BacnetProperty
                                                  {
                                                      // An ArrayIndex of -1 addresses the whole property
                                                      // rather than a single array element.
                                                      ArrayIndex = -1,
                                                      ParentBacnetObjectType = BacnetObjectType.File,
                                                      ParentObjectInstanceId = fileInstance,
                                                      Value = "0",
                                                      PropertyId = 42
                                                  }
                                          }
                              };
            _asynchronousBacnetRequestSender.SendWritePropertyRequest(request);
            // On timeout, -1 is returned.
            _readComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            return _fileSizeResponse;
        }

        /// <summary>
        /// The on write file size response.
        /// </summary>
        /// <param name="bacnetReadWriteRequestCallBackData">
        /// The write request call back data.
        /// </param>
        private void OnWriteFileSizeResponse(BacnetReadWriteRequestCallBackData bacnetReadWriteRequestCallBackData)
        {
            // Only the first property is checked. First() throws if the list is empty.
            if (bacnetReadWriteRequestCallBackData.BacnetProperties.First().IsError)
            {
                // -1 signals an error and 0 signals success, which is the opposite convention from
                // OpenBinaryFile and FileWrite.
                _fileSizeResponse = -1;
            }
            else
            {
                _fileSizeResponse = 0;
            }
            _readComplete.Set();
        }

        /// <summary>
        /// The open binary file.
        /// </summary>
        /// <param name="filePath">
        /// The file path.
        /// </param>
        /// <param name="readOnly">
        /// The read only.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int OpenBinaryFile(string filePath, int readOnly)
        {
            // Returns 1 on success and 0 on any exception while opening the file. The readOnly
            // flag is not used.
            int initialiseResult = 1;
            try
            {
                _fileDataToBeWritten.InitializeFileReadWrite(filePath);
            }
            catch (Exception)
            {
                initialiseResult = 0;
            }
            return initialiseResult;
        }

        /// <summary>
        /// The write file data.
        /// </summary>
        /// <param name="deviceInstance">device instance.</param>
        /// <param name="fileInstanceId">
        /// The file instance id.
        /// </param>
        /// <param name="bufferLength">
        /// The buff length.
        /// </param>
        /// <param name="sizeWritten">
        /// The size written.
        /// </param>
        /// <param name="fileWriteDelay">
        /// The file write delay.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int WriteFileData(uint deviceInstance, uint fileInstanceId, uint bufferLength, ref int sizeWritten,FileWriteDelay fileWriteDelay)
        {
            return FileWrite(deviceInstance, fileInstanceId, bufferLength, ref sizeWritten, fileWriteDelay);
        }

         /// <summary>
        /// The write file data from position.
        /// </summary>
        /// <param name="deviceInstance">
        /// The device instance.
        /// </param>
        /// <param name="fileInstanceId">
        /// The file instance id.
        /// </param>
        /// <param name="bufferLength">
        /// The buffer length.
        /// </param>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <param name="sizeWritten">
        /// The size written.
        /// </param>
        /// <param name="fileWriteDelay">
        /// The file write delay.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int WriteFileDataFromPosition(
            uint deviceInstance,
            uint fileInstanceId,
            uint bufferLength,
            int position,
            out int sizeWritten,
            FileWriteDelay fileWriteDelay)
        {
            // As an out parameter, sizeWritten must be assigned before FileWrite takes it by ref.
            sizeWritten = 0;
            // Moves the read position in the local file before the next chunk is prepared.
            _fileDataToBeWritten.SetBeginningOfFilePosition(position);
            return FileWrite(deviceInstance, fileInstanceId, bufferLength, ref sizeWritten, fileWriteDelay);
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Replies whose request id does not match the last request sent are ignored.
        /// </summary>
        private void OnReinitializeResponse(ReadWriteResponse readWriteResponse)
        {
            if (_requestId != readWriteResponse.RequestId)
            {
                return;
            }

            // Decoding is deferred to the queue. The wait handle is set in ReadWriteResponse, not
            // here.
            _readWriteProcessor.AddDataItemtoQueue(readWriteResponse);
        }

        /// <summary>
        /// The read write response.
        /// </summary>
        /// <param name="readWriteResponse">
        /// The read write response.
        /// </param>
        private void ReadWriteResponse(ReadWriteResponse readWriteResponse)
        {
            // Success is taken from the first decoded property only. Any nonzero error class or
            // error code sets Response to 0.
            var decode = _simpleAckDecoder.Decode(readWriteResponse.Buffer, readWriteResponse.ResponseLength);
            var properties = _bacnetPropertyDataFormater.Format(decode);
            try
            {
                if (properties != null && properties.Any())
                {
                    var property = properties.FirstOrDefault();
                    if (property.ErrorClass != (uint)GeneralError.NoError || property.ErrorCode != (uint)GeneralError.NoError)
                    {
                        ReinitialiseResponse.ErrorClass = property.ErrorClass;
                        ReinitialiseResponse.ErrorCode = property.ErrorCode;
                        ReinitialiseResponse.Response = 0;
                    }
                    else
                    {
                        ReinitialiseResponse.ErrorClass = (uint)GeneralError.NoError;
                        ReinitialiseResponse.ErrorCode = (uint)GeneralError.NoError;
                        ReinitialiseResponse.Response = 1;
                    }
                }
                else
                {
                    ReinitialiseResponse.ErrorClass = (uint)GeneralError.NoError;
                    ReinitialiseResponse.ErrorCode = (uint)GeneralError.NoError;
                    ReinitialiseResponse.Response = 0;
                }
            }
            catch (Exception)
            {
                ReinitialiseResponse.ErrorClass = (uint)GeneralError.NoError;
                ReinitialiseResponse.ErrorCode = (uint)GeneralError.NoError;
                ReinitialiseResponse.Response = 0;
            }
            // This is always signalled, even when decoding fails, so the caller is never left
            // waiting for the full timeout.
            _readComplete.Set();
        }


        private int FileWrite(uint deviceInstance, uint fileInstanceId, uint bufferLength, ref int sizeWritten, FileWriteDelay fileWriteDelay)
        {
            // The flag is cleared first, so a response that never arrives leaves it false and the
            // chunk counts as failed.
            _fileWriteResponse = false;
            int writeResult = 0;
            try
            {
                // Once every byte has been acknowledged, each further call returns 0 with
                // sizeWritten set to 0. Callers cannot tell this from a failure except by tracking
                // how much has been written.
                if (_fileDataToBeWritten.IsWriteComplete)
                {
                    sizeWritten = 0;
                    return 0;
                }
                
                _readComplete.Reset();
                // The buffer length is applied before InitializeNextWrite, so the chunk it
                // prepares is sized from it.
                _fileDataToBeWritten.SetBufferLength((int)bufferLength);
                _fileDataToBeWritten.InitializeNextWrite();
                var writeLength = _fileDataToBeWritten.LengthToWrite;

                if (fileWriteDelay.IsDelaySet())
                {
                    // The optional pause is taken before the send, throttling consecutive chunks
                    // to the controller.
                    Thread.Sleep(fileWriteDelay.GetDelay());
                }
                _requestId = _bacnetStackWrapper.SendFileWriteRequest(
                                     deviceInstance,
                                     fileInstanceId,
                                     _fileDataToBeWritten.DestinationIndex,
                                     writeLength,
                                     _fileDataToBeWritten.ChunkToWriteBytes);

                // A negative id means the request was never sent, so no response will arrive and
                // there is no point waiting.
                if (_requestId < 0)
                {
                    sizeWritten = 0;
                    return 0;
                }

                _readComplete.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());

                if (!_fileWriteResponse)
                {
                    sizeWritten = 0;
                    return 0;
                }

                // The write position advances only after an acknowledged write, so a failed chunk
                // is sent again from the same offset on the next call.
                _fileDataToBeWritten.WriteSuccessFull(writeLength);
                // Convert.ToInt32 is used because writeLength may have a different numeric type.
                // Overflow falls into the catch, which returns 0.
                sizeWritten = Convert.ToInt32(writeLength);

                writeResult = 1;
            }
            catch (Exception)
            {
                sizeWritten = 0;
                writeResult = 0;
            }
            return writeResult;
        }

        /// <summary>
        /// Replies for other request ids are ignored, because the broker delivers every file-write
        /// response to this handler.
        /// </summary>
        private void OnFileWriteResponse(FileWriteReponseData fileWriteReponseData)
        {
            if (_requestId != fileWriteReponseData.RequestId)
            {
                return;
            }

            var decoded = _simpleAckDecoder.Decode(fileWriteReponseData.Buffer, fileWriteReponseData.ResponseLength);
            // FirstOrDefault yields null for an empty decode, and that case is treated as a failed
            // write below.
            var simpleAckResponse = _bacnetPropertyDataFormater.Format(decoded).FirstOrDefault();
            // Either a nonzero error class or a nonzero error code marks the chunk as not
            // accepted.
            if (simpleAckResponse == null || simpleAckResponse.ErrorClass != (uint)GeneralError.NoError ||
                simpleAckResponse.ErrorCode != (uint)GeneralError.NoError)
            {
                _fileWriteResponse = false;
                _readComplete.Set();
            }
            else
            {
                _fileWriteResponse = true;
                _readComplete.Set();
            }
        }

        /// <summary>
        /// The get initial property values.
        /// </summary>
        /// <param name="objectName">
        /// The object name.
        /// </param>
        /// <param name="fileType">
        /// The file type.
        /// </param>
        /// <returns>
        /// The list of initial property values.
        /// </returns>
        private List<BacnetProperty> GetInitialPropertyValues(string objectName, string fileType)
        {
            // These values go into the create request, so the file object starts with its name and
            // file type already set.
            return new List<BacnetProperty>
                       {
                           new BacnetProperty
                               {
                                   PropertyId = (uint)BacnetPropertyType.ObjectName,
                                   ParentBacnetObjectType = BacnetObjectType.File,
                                   Value = objectName
                               },
                           new BacnetProperty
                               {
                                   PropertyId = (uint)BacnetPropertyType.FileType,
                                   ParentBacnetObjectType = BacnetObjectType.File,
                                   Value = fileType
                               },
                           new BacnetProperty
                               {
                                   PropertyId = 41,
                                   ParentBacnetObjectType = BacnetObjectType.File,
                                   Value = "1"
                               }
                       };
        }
        #endregion
    }
}
