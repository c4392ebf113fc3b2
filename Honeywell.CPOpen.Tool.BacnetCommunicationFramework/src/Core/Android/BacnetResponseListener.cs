/*
 * Turns native BACnet stack callbacks into published response objects. The nested window class
 * registers ProcessCallback with a stack wrapper and sorts each integer message code into a typed
 * event carrying the request id and response length. The listener subscribes to those events
 * between Start and Stop. Most handlers pass the item to a queued processor whose registered
 * action reads the response bytes from the stack wrapper by request id, stores them in Buffer and
 * publishes the object through the event broker. I-Am and timeout messages are published at once
 * without reading bytes, and read/write responses go through a ConcurrentQueue drained by one
 * worker task at a time.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using CustomTaskExceptionHandler = Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.CustomTaskExceptionHandler;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

    public class BacnetResponseListener : IBacnetResponseListener
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;

        private readonly IBacnetEventBroker _bacnetEventBroker;

        /// <summary>
        /// Holds read/write responses in arrival order until ReadBacnetResponse reads their bytes;
        /// the queue object is also the lock that pairs each enqueue with the _processingResponse
        /// check.
        /// </summary>
        private readonly ConcurrentQueue<ReadWriteResponse> _stackResponses;

        /// <summary>
        /// Guards IsListening between Start's polling loop on the caller thread and
        /// CreateSilentWindow on a pool thread.
        /// </summary>
        private readonly object _isListeningLock = new object();

        /// <summary>
        /// Replaced by CreateSilentWindow on each Start before IsListening turns true, so Start
        /// attaches its handlers to the instance whose Initialize registers the stack callback.
        /// </summary>
        internal SilentWindowForHandlingStackMessages WindowForHandlingStackMessages;

        /// <summary>
        /// True while a ReadBacnetResponse task is running or scheduled;
        /// OnReadWriteResponseAvailable starts a new task only when it finds this false.
        /// </summary>
        private bool _processingResponse;

        private IQueuedProcessor<PrivateTransferResponse> _privateTranferPacketQueue;

        /// <summary>
        /// Static, so private-transfer packets are processed one at a time across all listener
        /// instances, not only within one.
        /// </summary>
        private static readonly object PrivateTransferPacketProcessingLock = new object();
        /// <summary>
        /// Static as well; a drain task started from inside ReadBacnetResponse blocks here until
        /// the task that started it has returned.
        /// </summary>
        private static readonly object ReadBacnetResponseLock = new object();

        private readonly IQueuedProcessor<FileWriteReponseData> _fileWriteRequest;

        private readonly IQueuedProcessor<ObjectCreateResponse> _objectCreateProcessor;

        private readonly IQueuedProcessor<FileReadResponse> _fileReadResponseQueue;

        private readonly IQueuedProcessor<ReadRangeResponse> _readRangeResponseQueue;

        private readonly IQueuedProcessor<EventResponse> _eventResponseQueue;

        /// <summary>
        /// Each queued processor is created from the factory and given the action that turns its
        /// queued item into a published response.
        /// </summary>
        public BacnetResponseListener(IBacnetStackWrapper bacnetStackWrapper, IBacnetEventBroker bacnetEventBroker, IQueuedProcessorfactory queuedFactory)
        {
            _bacnetStackWrapper = bacnetStackWrapper;
            _bacnetEventBroker = bacnetEventBroker;

            _objectCreateProcessor = queuedFactory.Create<ObjectCreateResponse>();
            _stackResponses = new ConcurrentQueue<ReadWriteResponse>();
            WindowForHandlingStackMessages = new SilentWindowForHandlingStackMessages();
            _privateTranferPacketQueue = queuedFactory.Create<PrivateTransferResponse>();
            _privateTranferPacketQueue.AddActionToPerform(OnPrivateTransferPackectRecieved);

            _fileWriteRequest = queuedFactory.Create<FileWriteReponseData>();
            _fileWriteRequest.AddActionToPerform(ProcessFileWriteResponseData);

            _objectCreateProcessor.AddActionToPerform(OnObjectCreateResponse);

            _fileReadResponseQueue = queuedFactory.Create<FileReadResponse>();
            _fileReadResponseQueue.AddActionToPerform(OnFileReadResponseReadData);

            _readRangeResponseQueue = queuedFactory.Create<ReadRangeResponse>();
            _readRangeResponseQueue.AddActionToPerform(OnReadRangeResonpse);

        }

        /// <summary>
        /// Returns only after the background task has created the new window, so the event
        /// subscriptions below target that instance; a second call while listening does nothing.
        /// </summary>
        public void Start()
        {
            if (IsListening)
            {
                return;
            }

            // CreateSilentWindow runs on a pool thread; any exception from it goes to the shared
            // task exception handler.
            Task.Factory.StartNew(CreateSilentWindow).ContinueWith(CustomTaskExceptionHandler.HandleTaskExceptionWithoutWait);

            var isListening = false;
            // Polls every millisecond, reading IsListening under the same lock CreateSilentWindow
            // writes it under.
            while (!isListening)
            {
                lock (_isListeningLock)
                {
                    isListening = IsListening;
                }

                Thread.Sleep(1);
            }

            WindowForHandlingStackMessages.ReadWriteResponseAvailable += OnReadWriteResponseAvailable;
            WindowForHandlingStackMessages.IamResponseAvailable += OnIamResponseAvailable;
            WindowForHandlingStackMessages.PrivateTransferDataRecieved += OnPrivateTransferDataRecieved;
            WindowForHandlingStackMessages.RequestTimedOut += OnRequestTimedOut;
            WindowForHandlingStackMessages.WriteFileResponseAvailable += OnWriteFileResponse;
            WindowForHandlingStackMessages.CreatObjectResponse += OnCreateObjectResponse;
            WindowForHandlingStackMessages.FileReadResponse += OnFileReadResonpse;
            WindowForHandlingStackMessages.ReadRangeResponseEvent += OnReadRangeResonpseEvent;
        }

        /// <summary>
        /// Detaches all eight handlers, empties the private-transfer processor and the read/write
        /// queue, then clears IsListening so a later Start builds a fresh window.
        /// </summary>
        public void Stop()
        {
            if (!IsListening)
            {
                return;
            }

            WindowForHandlingStackMessages.ReadWriteResponseAvailable -= OnReadWriteResponseAvailable;
            WindowForHandlingStackMessages.IamResponseAvailable -= OnIamResponseAvailable;
            WindowForHandlingStackMessages.PrivateTransferDataRecieved -= OnPrivateTransferDataRecieved;
            WindowForHandlingStackMessages.RequestTimedOut -= OnRequestTimedOut;
            WindowForHandlingStackMessages.WriteFileResponseAvailable -= OnWriteFileResponse;
            WindowForHandlingStackMessages.CreatObjectResponse -= OnCreateObjectResponse;
            WindowForHandlingStackMessages.FileReadResponse -= OnFileReadResonpse;
            WindowForHandlingStackMessages.ReadRangeResponseEvent -= OnReadRangeResonpseEvent;
            _privateTranferPacketQueue.RemoveAll();

            // Drains by dequeuing until empty; the dequeued items are discarded without being
            // published.
            while (_stackResponses.TryDequeue(out var unused))
            {
            }

            IsListening = false;
        }

        public bool IsListening { get; private set; }

        /// <summary>
        /// The order matters: the new instance is assigned before IsListening is set, which Start
        /// waits for, and only then does Initialize register the stack callback.
        /// </summary>
        private void CreateSilentWindow()
        {
            WindowForHandlingStackMessages = new SilentWindowForHandlingStackMessages();
            
            lock (_isListeningLock)
            {
                IsListening = true;
            }

            WindowForHandlingStackMessages.Initialize();
        }

        /// <summary>
        /// The I-Am event carries only the device instance, so it is published directly with no
        /// bytes read from the stack.
        /// </summary>
        private void OnIamResponseAvailable(object sender, EventArgs<DeviceDiscoveryResponse> eventArgs)
        {
            _bacnetEventBroker.Publish(eventArgs.Value);
        }

        // Response received by Bacnetresponselistener.
        private void OnReadWriteResponseAvailable(object sender, EventArgs<ReadWriteResponse> eventArgs)
        {
            // Only the first response of a burst starts a worker task. Later ones just enqueue and
            // rely on the running ReadBacnetResponse loop to drain them. The enqueue and the flag
            // are one step under _stackResponses, as is the worker's clearing of the flag.
            lock (_stackResponses)
            {
                _stackResponses.Enqueue(eventArgs.Value);
                if (_processingResponse)
                    return;
                _processingResponse = true;
            }
            Task.Factory.StartNew(ReadBacnetResponse).ContinueWith(CustomTaskExceptionHandler.HandleTaskExceptionWithoutWait);
        }

        /// <summary>
        /// Timeouts carry only the request id and are published as a RequestTimedOut message.
        /// </summary>
        private void OnRequestTimedOut(object sender, EventArgs<int> e)
        {
            _bacnetEventBroker.Publish(new RequestTimedOut { RequestId = e.Value });
        }

        private void OnPrivateTransferDataRecieved(object sender, EventArgs<PrivateTransferResponse> eventArgs)
        {
            _privateTranferPacketQueue.AddDataItemtoQueue(eventArgs.Value);
        }

        /// <summary>
        /// Confirmed replies are read by request id and unconfirmed ones by data queue index; both
        /// hold the same callback value. An exception from the read or the publish is caught, and
        /// nothing is published for that packet.
        /// </summary>
        private void OnPrivateTransferPackectRecieved(PrivateTransferResponse privateTransferData)
        {
            lock (PrivateTransferPacketProcessingLock)
            {
                try
                {
                    byte[] response;
                    if (privateTransferData.RecievedPacketType == PrivateTransferResponseDataType.ConfirmedPrivateTransferResponse)
                    {
                        response = _bacnetStackWrapper.ReadResponse(privateTransferData.RequestId, privateTransferData.ResponseLength);
                    }
                    else
                    {
                        response = _bacnetStackWrapper.ReadPrivateData(privateTransferData.DataQueueIndex, privateTransferData.ResponseLength);
                    }

                    privateTransferData.Buffer = response;
                    _bacnetEventBroker.Publish(privateTransferData);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Drains the queue in order, reading each response's bytes by request id and publishing
        /// it. Example: A, B and C arrive together; A starts this task, B and C only enqueue, and
        /// this loop publishes all three, then finds the queue empty and clears the flag.
        /// </summary>
        private void ReadBacnetResponse()
        {
            lock (ReadBacnetResponseLock)
            {
                _processingResponse = true;

                while (_stackResponses.TryDequeue(out var readWriteResponseStackMessage))
                {
                    var responseData = _bacnetStackWrapper.ReadResponse(readWriteResponseStackMessage.RequestId, readWriteResponseStackMessage.ResponseLength);
                    readWriteResponseStackMessage.Buffer = responseData;

                    new Action<ReadWriteResponse>(_bacnetEventBroker.Publish).Invoke(readWriteResponseStackMessage);
                }

                // A response enqueued after the last empty dequeue starts a new task.
                lock (_stackResponses)
                {
                    // The emptiness check and the flag update share the _stackResponses lock with
                    // the enqueue, so an item added after the loop either sees the flag still true
                    // here and is picked up by a new task, or arrives after it is cleared and
                    // starts one itself.
                    _processingResponse = !_stackResponses.IsEmpty;
                    if (!_processingResponse)
                        return;
                }
                // Started while ReadBacnetResponseLock is still held, so the new task waits until
                // this one exits and then drains what remains.
                Task.Factory.StartNew(ReadBacnetResponse).ContinueWith(CustomTaskExceptionHandler.HandleTaskExceptionWithoutWait);
            }
        }

        /// <summary>
        /// Queued so the byte read happens in the processor's action, not in the stack callback.
        /// </summary>
        private void OnWriteFileResponse(object sender, EventArgs<FileWriteReponseData> e)
        {
            var fileWriteReponseData = e.Value;
            _fileWriteRequest.AddDataItemtoQueue(fileWriteReponseData);
        }

        /// <summary>
        /// Reads the file-write reply bytes for the request id and publishes the filled object.
        /// </summary>
        private void ProcessFileWriteResponseData(FileWriteReponseData fileWriteReponseData)
        {
            var responseData = _bacnetStackWrapper.ReadResponse(fileWriteReponseData.RequestId, fileWriteReponseData.ResponseLength);
            fileWriteReponseData.Buffer = responseData;
            new Action<FileWriteReponseData>(_bacnetEventBroker.Publish).Invoke(fileWriteReponseData);
        }

        /// <summary>
        /// Queued like the file-write reply; OnObjectCreateResponse does the read and publish.
        /// </summary>
        private void OnCreateObjectResponse(object sender, EventArgs<ObjectCreateResponse> e)
        {
            var objectCreateResponse = e.Value;
            _objectCreateProcessor.AddDataItemtoQueue(objectCreateResponse);
        }

        /// <summary>
        /// Reads the object-create reply by request id and length, then publishes it with Buffer
        /// set.
        /// </summary>
        private void OnObjectCreateResponse(ObjectCreateResponse objectCreateResponse)
        {
            var responseData = _bacnetStackWrapper.ReadResponse(objectCreateResponse.RequestId, objectCreateResponse.ResponseLength);
            objectCreateResponse.Buffer = responseData;
            new Action<ObjectCreateResponse>(_bacnetEventBroker.Publish).Invoke(objectCreateResponse);
        }

        private void OnFileReadResonpse(object sender, EventArgs<FileReadResponse> e)
        {
            _fileReadResponseQueue.AddDataItemtoQueue(e.Value);
        }

        /// <summary>
        /// Same read-then-publish pattern for atomic file read replies.
        /// </summary>
        private void OnFileReadResponseReadData(FileReadResponse fileReadResponseData)
        {
            var responseData = _bacnetStackWrapper.ReadResponse(fileReadResponseData.RequestId, fileReadResponseData.ResponseLength);
            fileReadResponseData.Buffer = responseData;
            new Action<FileReadResponse>(_bacnetEventBroker.Publish).Invoke(fileReadResponseData);
        }

        private void OnReadRangeResonpseEvent(object sender, EventArgs<ReadRangeResponse> e)
        {
            _readRangeResponseQueue.AddDataItemtoQueue(e.Value);
        }

        /// <summary>
        /// Same pattern for read-range replies; the parameter name is reused from the file-read
        /// action.
        /// </summary>
        private void OnReadRangeResonpse(ReadRangeResponse fileReadResponseData)
        {
            var responseData = _bacnetStackWrapper.ReadResponse(fileReadResponseData.RequestId, fileReadResponseData.ResponseLength);
            fileReadResponseData.Buffer = responseData;
            new Action<ReadRangeResponse>(_bacnetEventBroker.Publish).Invoke(fileReadResponseData);
        }


        private void OnEventResponse(object sender, EventArgs<EventResponse> e)
        {
            _eventResponseQueue.AddDataItemtoQueue(e.Value);
        }

        // This class is to handle BACnet callback for receiving the user message.
        internal class SilentWindowForHandlingStackMessages
        {
            /// <summary>
            /// Static and rebuilt with the same codes by every constructor; IsUserMessage filters
            /// on it, so any code not listed is ignored by ProcessCallback.
            /// </summary>
            private static List<int> _listOfValidUserMessages;

            /// <summary>
            /// IsReadWriteResponse relies on WmUserRpResp, WmUserRpmResp and WmUserWriteResp being
            /// the consecutive values 32770 to 32772; the file-write code 32773 sits just outside
            /// that range.
            /// </summary>
            private const int WmUserIamNew = 32769;
            private const int WmUserRpResp = 32770;
            private const int WmUserRpmResp = 32771;
            private const int WmUserWriteResp = 32772;
            
            private const int WmUserCptResp = 32774;
            private const int WmUserUcptRec = 32775;

            private const int WmUserPackTimeout = 32776;
            private const int WmUserCoResp = 32777;

            private const int AtominFileWriteResponse = 32773;
            private const int AtominFileReadResponse = 32778;
            private const int ReadRangeResponse = 32779;


            public SilentWindowForHandlingStackMessages()
            {
                InitializePropertiesToHideForm();
                _listOfValidUserMessages = new List<int>
                                               {
                                                   WmUserIamNew, WmUserRpmResp, WmUserRpResp, WmUserWriteResp, WmUserCptResp, WmUserUcptRec, WmUserPackTimeout, WmUserCoResp, AtominFileReadResponse, ReadRangeResponse, AtominFileWriteResponse
                                               };
            }

            private void InitializePropertiesToHideForm()
            {
            }

            // add the event for reading write property
            public event EventHandler<EventArgs<ReadWriteResponse>> ReadWriteResponseAvailable;

            // write
            public event EventHandler<EventArgs<FileWriteReponseData>> WriteFileResponseAvailable;

            /// <summary>
            /// Copies the delegate to a local before the null check, so a handler removed by Stop
            /// between the check and the call cannot cause a null invocation.
            /// </summary>
            protected virtual void OnWriteFileResponseAvailable(EventArgs<FileWriteReponseData> e)
            {
                var handler = WriteFileResponseAvailable;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            // Add the event for create object

            public event EventHandler<EventArgs<ObjectCreateResponse>> CreatObjectResponse;

            protected virtual void OnCreatObjectResponse(EventArgs<ObjectCreateResponse> e)
            {
                var handler = CreatObjectResponse;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            // Add the event for File Read
            public event EventHandler<EventArgs<FileReadResponse>> FileReadResponse;

            protected virtual void OnFileReadResponse(EventArgs<FileReadResponse> e)
            {
                var handler = FileReadResponse;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            // Add the event for RangeResponse
            public event EventHandler<EventArgs<ReadRangeResponse>> ReadRangeResponseEvent;

            /// <summary>
            /// Chosen over the file-read overload by argument type; it raises
            /// ReadRangeResponseEvent, not FileReadResponse.
            /// </summary>
            protected virtual void OnFileReadResponse(EventArgs<ReadRangeResponse> e)
            {
                var handler = ReadRangeResponseEvent;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            public event EventHandler<EventArgs<int>> RequestTimedOut;

            public void InvokeRequestTimedOut(EventArgs<int> e)
            {
                var handler = RequestTimedOut;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            // Add the event for receiving the Whois from the IAM response
            public event EventHandler<EventArgs<DeviceDiscoveryResponse>> IamResponseAvailable;

            public event EventHandler<EventArgs<PrivateTransferResponse>> PrivateTransferDataRecieved;

            public void InvokePrivateTransferDataRecieved(EventArgs<PrivateTransferResponse> e)
            {
                var handler = PrivateTransferDataRecieved;
                if (handler != null) handler(this, e);
            }

            internal void InvokeIamResponseAvailable(EventArgs<DeviceDiscoveryResponse> e)
            {
                var handler = IamResponseAvailable;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            internal void InvokeResponseAvailable(EventArgs<ReadWriteResponse> e)
            {
                var handler = ReadWriteResponseAvailable;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            /// <summary>
            /// Resolves a stack wrapper from the inversion-of-control container, not the one
            /// injected into the listener, and registers ProcessCallback on it.
            /// </summary>
            public void Initialize()
            {
                var bacnetNativeMethods = InversionOfControlWrapper.GetInstance().Create<IBacnetStackWrapper>();

                bacnetNativeMethods.RegisterCallBackForEvents(ProcessCallback);
            }

            /// <summary>
            /// Checks run in a fixed order and each match returns, so a code fires at most one
            /// event. Example: 32771 is in the valid list, is not the timeout, I-Am or a
            /// private-transfer code, falls in the 32770 to 32772 range and becomes a
            /// ReadWriteResponse of type ReadMultiple. deviceInstance is used only for I-Am.
            /// </summary>
            protected void ProcessCallback(int msg, uint deviceInstance, int requestId, int responseLength)
            {
                if (IsUserMessage(msg))
                {
                    // Timeout is tested first and raises RequestTimedOut with the request id as
                    // its value.
                    if (msg == WmUserPackTimeout)
                    {
                        InvokeRequestTimedOut(new EventArgs<int>() { Value = requestId });
                        return;
                    }

                    if (IsIam(msg))
                    {
                        var eventArgs = new EventArgs<DeviceDiscoveryResponse>(new DeviceDiscoveryResponse() { InstanceId = deviceInstance });

                        InvokeIamResponseAvailable(eventArgs);
                        return;
                    }

                    // Both confirmed and unconfirmed private-transfer codes take this path;
                    // GetPacketType tells them apart.
                    if (IsPrivateTransferMessage(msg))
                    {
                        var eventArgs = new EventArgs<PrivateTransferResponse>(GetPrivateTransferResponse(msg, requestId, responseLength));
                        InvokePrivateTransferDataRecieved(eventArgs);
                        return;
                    }

                    if (IsReadWriteResponse(msg))
                    {
                        var readWriteResponse = CreateReadWriteResponse(msg, requestId, responseLength);

                        InvokeResponseAvailable(new EventArgs<ReadWriteResponse>(readWriteResponse));
                        return;
                    }

                    if (msg == AtominFileWriteResponse)
                    {
                        // The whole reply is read, so an Error PDU reaches the decoder with its
                        // error class and code.
                        var fileWriteReponseData = new FileWriteReponseData { RequestId = requestId, ResponseLength = responseLength };
                        OnWriteFileResponseAvailable(new EventArgs<FileWriteReponseData>(fileWriteReponseData));
                        return;
                    }

                    // Object-create replies carry only the request id and length; the listener
                    // reads the bytes later.
                    if (msg == WmUserCoResp)
                    {
                        var objectCreateResponse = new ObjectCreateResponse { RequestId = requestId, ResponseLength = responseLength };
                        OnCreatObjectResponse(new EventArgs<ObjectCreateResponse>(objectCreateResponse));
                        return;
                    }


                    if (msg == AtominFileReadResponse)
                    {
                        var fileReadResponse = new FileReadResponse { RequestId = requestId, ResponseLength = responseLength };
                        OnFileReadResponse(new EventArgs<FileReadResponse>(fileReadResponse));
                        return;
                    }



                    // The local name is reused from the file-read branch; the object built here is
                    // a ReadRangeResponse and raises ReadRangeResponseEvent.
                    if (msg == ReadRangeResponse)
                    {
                        var fileReadResponse = new ReadRangeResponse { RequestId = requestId, ResponseLength = responseLength };
                        OnFileReadResponse(new EventArgs<ReadRangeResponse>(fileReadResponse));
                        return;
                    }

                }
            }

            /// <summary>
            /// The callback's request id fills both DataQueueIndex and RequestId; the listener
            /// reads by one or the other depending on the packet type.
            /// </summary>
            private static PrivateTransferResponse GetPrivateTransferResponse(int message, int requestId, int responseLenght)
            {
                PrivateTransferResponseDataType recievedPacketType = GetPacketType(message);
                return new PrivateTransferResponse
                           {
                               DataQueueIndex = requestId,
                               RecievedPacketType = recievedPacketType,
                               ResponseLength = responseLenght,
                               RequestId = requestId
                           };
            }

            /// <summary>
            /// Any code other than WmUserCptResp counts as unconfirmed; it is only called after
            /// IsPrivateTransferMessage has matched one of the two private-transfer codes.
            /// </summary>
            private static PrivateTransferResponseDataType GetPacketType(int msg)
            {
                return msg == WmUserCptResp ? PrivateTransferResponseDataType.ConfirmedPrivateTransferResponse : PrivateTransferResponseDataType.UnconfirmedPrivateTransferRecieved;
            }

            private static bool IsIam(int msg)
            {
                return msg == WmUserIamNew;
            }

            private static bool IsPrivateTransferMessage(int msg)
            {
                return msg == WmUserCptResp || msg == WmUserUcptRec;
            }

            /// <summary>
            /// The default branch leaves ResponseType at its default value; ProcessCallback only
            /// calls this for the three codes in the read/write range, each of which has a case.
            /// </summary>
            private static ReadWriteResponse CreateReadWriteResponse(int message, int requestId, int responseLenght)
            {
                var readWriteResponse = new ReadWriteResponse { RequestId = requestId, ResponseLength = responseLenght };
                switch (message)
                {
                    case WmUserRpmResp:
                        readWriteResponse.ResponseType = ResponseType.ReadMultiple;
                        break;
                    case WmUserRpResp:

                        readWriteResponse.ResponseType = ResponseType.Read;
                        break;
                    case WmUserWriteResp:
                        readWriteResponse.ResponseType = ResponseType.SimpleAckRespone;
                        break;
                    default:
                        break;
                }

                return readWriteResponse;
            }

            /// <summary>
            /// Inclusive on both ends, matching exactly the read, read-multiple and write reply
            /// codes.
            /// </summary>
            private static bool IsReadWriteResponse(int message)
            {
                return message >= WmUserRpResp && message <= WmUserWriteResp;
            }

            /// <summary>
            /// A linear search over the eleven listed codes; this check runs before any of the
            /// specific tests in ProcessCallback.
            /// </summary>
            private static bool IsUserMessage(int message)
            {
                return _listOfValidUserMessages.Contains(message);
            }
        }
    }
}
