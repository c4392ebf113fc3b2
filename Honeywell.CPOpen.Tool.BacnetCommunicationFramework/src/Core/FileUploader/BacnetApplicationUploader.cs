/*
 * Reads a controller's configuration files over BACnet between a StartBackup and an EndBackup
 * Reinitialize request. UploadApplication sends StartBackup and records its request id. Every
 * ReadWriteResponse from the event broker is queued and passed to OnReinitializeProcess, which
 * acts only on ids it recorded. The StartBackup acknowledgement triggers reading the device's file
 * list, then one file read per entry through IBacnetFileUploader, each completion starting the
 * next. After the last file an EndBackup is sent, and its acknowledgement reports success through
 * the caller's callback. The current upload is held in the single _applicationUploadStore field
 * and the password in _controllerPassword, so both reflect the most recent call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader
{
    internal class BacnetApplicationUploader : IBacnetApplicationUploader
    {
        #region Private Members
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;
        private ApplicationUploadStore _applicationUploadStore;
        private readonly IBacnetFileUploader _bacnetFileUploader;
        private readonly IApplicationUploadProgressEventBroker _progressEventBroker;
        /// <summary>
        /// Maps outstanding Reinitialize request ids, both StartBackup and EndBackup, to the
        /// arguments needed when their acknowledgement arrives; it is read and written only under
        /// _lockForMap.
        /// </summary>
        private readonly Dictionary<int, UploadApplicationParams> _requestIdParameterMap;
        private readonly object _lockForMap = new object();
        private IBacnetEventBroker _eventBroker;
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        /// <summary>
        /// Set on each UploadApplication call and reused by SendEndRestore, so the EndBackup
        /// request carries the same password as StartBackup.
        /// </summary>
        private string _controllerPassword;
        /// <summary>
        /// Buffers ReadWriteResponse events; the constructor registers OnReinitializeProcess as the
        /// action that consumes them.
        /// </summary>
        private readonly IQueuedProcessor<ReadWriteResponse> _queuedProcessor;
        private IReadPropertyResponseDecodeCoordinator _simpleDecoder;
        private IBacnetPropertyDataFormater _formater;
        #endregion



        public BacnetApplicationUploader(ISynchronousBasicDeviceDetailsRetriever deviceDetailsRetriever, IBacnetFileUploader bacnetFileUploader, IApplicationUploadProgressEventBroker progressEventBroker, IBacnetStackWrapper bacnetStackWrapper, IBacnetEventBroker eventBroker, IReadPropertyResponseDecodeCoordinatorFactory simpleAckDecoderFactory, IQueuedProcessorfactory queuedProcessorfactory, IBacnetPropertyDataFormater formater)
        {
            _formater = formater;
            _bacnetStackWrapper = bacnetStackWrapper;
            _eventBroker = eventBroker;
            _bacnetFileUploader = bacnetFileUploader;
            _progressEventBroker = progressEventBroker;
            _deviceDetailsRetriever = deviceDetailsRetriever;
            _requestIdParameterMap = new Dictionary<int, UploadApplicationParams>();
            // The broker delivers every ReadWriteResponse here, not only Reinitialize
            // acknowledgements, so OnReinitializeProcess filters them by request id.
            _eventBroker.Subscribe<ReadWriteResponse>(OnReinitializeResponse);
            _simpleDecoder = simpleAckDecoderFactory.Create(ResponseType.SimpleAckRespone);
            _queuedProcessor = queuedProcessorfactory.Create<ReadWriteResponse>();
            _queuedProcessor.AddActionToPerform(OnReinitializeProcess);
        }


        /// <summary>
        /// Returns at once; the outcome arrives later through callbAction as a failure from
        /// whichever step fails, or as one success result after EndBackup is acknowledged.
        /// </summary>
        public void UploadApplication(BacnetDevice device, string controllerName, string password, string pathToStore, int maxFileSize, Action<UploadAppResult> callbAction)
        {
            var param = new UploadApplicationParams(device, controllerName, pathToStore, maxFileSize, callbAction);
            _controllerPassword = password;
            // The send and the Add share the lock, so OnReinitializeProcess, which takes the same
            // lock, cannot look up this id before it is in the map. Dictionary.Add throws if the
            // id is already present.
            lock (_lockForMap)
            {
                var requestId = _bacnetStackWrapper.SendReinitializeDevice(device.InstanceId, password, (int)ReinitializeState.StartBackup);
                _requestIdParameterMap.Add(requestId, param);
            }
        }

        /// <summary>
        /// Only enqueues the response; decoding and the upload steps run in OnReinitializeProcess.
        /// </summary>
        private void OnReinitializeResponse(ReadWriteResponse responseData)
        {
            _queuedProcessor.AddDataItemtoQueue(responseData);
        }

        private void OnReinitializeProcess(ReadWriteResponse readWriteResponse)
        {
            var requestId = readWriteResponse.RequestId;
            UploadApplicationParams uploadApplicationParam;
            // Removing the entry under the lock claims the request, so each acknowledgement is
            // handled at most once, and ids this class did not send are ignored.
            lock (_lockForMap)
            {
                if (!_requestIdParameterMap.ContainsKey(requestId))
                    return;
                uploadApplicationParam = _requestIdParameterMap[requestId];
                _requestIdParameterMap.Remove(requestId);
            }

            var decodedList = _simpleDecoder.Decode(readWriteResponse.Buffer, readWriteResponse.ResponseLength);
            var formattedData = _formater.Format(decodedList);
            // Only the first formatted item is checked; no items, or an error on the first one,
            // counts as a failed Reinitialize.
            if (formattedData == null || !formattedData.Any() || formattedData.First().IsError)
            {
                var uploadApp = new UploadAppResult
                {
                    DeviceId = uploadApplicationParam.Device.InstanceId, IsSuccessFull = false, Reason = "Reinitialize Failed"
                };
                if (formattedData != null && formattedData.Any())
                    uploadApp.Reason = string.Format("Reinitialize Failed - Errorcode-{0}, ErrorClass-{1}", formattedData.First().ErrorCode,
                        formattedData.First().ErrorClass);
                // Clearing the store keeps a later acknowledgement from being taken for the
                // EndBackup success case below.
                _applicationUploadStore = null;
                uploadApplicationParam.CallbAction(uploadApp);
                return;
            }
            // AllFilesUploaded becomes true only just before SendEndRestore, so reaching here
            // means this is the EndBackup acknowledgement.
            if (_applicationUploadStore != null && _applicationUploadStore.AllFilesUploaded)
            {
                _applicationUploadStore.CallbAction(new UploadAppResult
                {
                    IsSuccessFull = true,
                    FileType = _applicationUploadStore.SelectedFileForUpload.Type,
                    DeviceId = _applicationUploadStore.Device.InstanceId
                });
                _applicationUploadStore = null;
                return;
            }
            // Otherwise this is the StartBackup acknowledgement, so the file list is read and
            // uploading begins.
            OnReinitializeDevice(uploadApplicationParam.Device, uploadApplicationParam.ControllerName,
                uploadApplicationParam.PathToStore, uploadApplicationParam.MaxFileSize,
                uploadApplicationParam.CallbAction);
        }

        /// <summary>
        /// Reads the ConfigurationFiles property, builds one FileUploadData per listed entry,
        /// publishes the list of file types, then starts the first file read.
        /// </summary>
        private void OnReinitializeDevice(BacnetDevice device, string controllerName, string pathToStore, int maxFileSize,
            Action<UploadAppResult> callbAction)
        {
            var resp = _deviceDetailsRetriever.GetDeviceProperty(device, BacnetPropertyType.ConfigurationFiles, "ConfigFiles");
            if (resp.IsError)
            {
                callbAction(new UploadAppResult
                {
                    DeviceId = device.InstanceId,
                    IsSuccessFull = false,
                    Reason = "Failed to get configuartion files"
                });
                return;
            }
            // The value is split on semicolons; for example "5;3" gives "5" and "3", and each
            // entry must parse as an unsigned 32-bit integer or UInt32.Parse throws.
            var filesList = resp.Value.Split(";".ToCharArray());
            // IsFilesListValid returns true for an unusable list, so true here means failure.
            if (IsFilesListValid(filesList))
            {
                callbAction(new UploadAppResult
                {
                    DeviceId = device.InstanceId,
                    IsSuccessFull = false,
                    Reason = "Failed to get configuartion files"
                });
                return;
            }
            var filesToStore = new List<FileUploadData>();
            foreach (var file in filesList)
            {
                var fileInstance = BitOperationsHelper.GetInstanceId(UInt32.Parse(file));
                // The FileType value serves as the file's label and as the extension of its target
                // path; its IsError is not checked.
                var type = _deviceDetailsRetriever.GetBacnetProperty(device, GetFileTypeReadRequest(fileInstance)).Value;
                var f = new FileUploadData { FileInstance = fileInstance, Type = type };
                f.Device = device;
                // With pathToStore "backup", controllerName "C1" and type "cfg", the folder
                // backup/C1 is created if missing and PathToStore becomes backup/C1/C1.cfg.
                f.PathToStore = Path.Combine(pathToStore, controllerName);
                if (!Directory.Exists(f.PathToStore))
                {
                    Directory.CreateDirectory(f.PathToStore);
                }
                f.PathToStore = Path.Combine(f.PathToStore, controllerName + "." + type);
                filesToStore.Add(f);
            }
            _applicationUploadStore = new ApplicationUploadStore();
            // Files are read and listed in ascending file-instance order, whatever order the
            // device reported.
            filesToStore = filesToStore.OrderBy(x => x.FileInstance).ToList();
            var uploadFileslist = new UploadFileList
            {
                DeviceInstance = device.InstanceId,
                FileList = filesToStore.Select(x => x.Type).ToArray()
            };
            _progressEventBroker.Publish(uploadFileslist);
            // SetData must run before SendUploadrequest, which reads the selected file and
            // MaxFileSize from the store.
            _applicationUploadStore.SetData(filesToStore, maxFileSize, callbAction, device);
            SendUploadrequest();
        }

        /// <summary>
        /// Returns true when the list is empty or every entry is null or whitespace, such as " ; ";
        /// the caller rejects the list in that case.
        /// </summary>
        private static bool IsFilesListValid(string[] filesList)
        {
            if (filesList.Any())
            {
                return filesList.All(x => string.IsNullOrWhiteSpace(x));
            }
            return true;
        }

        /// <summary>
        /// OnFileUploadComplete is called once the store's selected file is read or its read fails.
        /// </summary>
        private void SendUploadrequest()
        {
            var param = _applicationUploadStore.SelectedFileForUpload;
            _bacnetFileUploader.UploadFile(param.Device, param.Type, param.FileInstance,
                (uint) _applicationUploadStore.MaxFileSize, OnFileUploadComplete);
        }

        /// <summary>
        /// Each success stores the bytes on the selected file and advances the store, then reads
        /// the next file or sends EndBackup once all are done.
        /// </summary>
        private void OnFileUploadComplete(UploadFileResult uploadFileResult)
        {
            // A failed file ends the upload: the caller is told, no further file is read and no
            // EndBackup is sent.
            if (!uploadFileResult.IsComplete)
            {
                _applicationUploadStore.CallbAction(new UploadAppResult
                {
                    IsSuccessFull = false,
                    Reason = uploadFileResult.Reason,
                    DeviceId = _applicationUploadStore.Device.InstanceId,

                    FileType = uploadFileResult.FileType
                });
                return;
            }
            _applicationUploadStore.SelectedFileForUpload.DataBytes = uploadFileResult.DataBytes;
            _applicationUploadStore.FileUploadSuccessfull();
            if (_applicationUploadStore.AllFilesUploaded)
            {
                SendEndRestore();
                return;
            }
            SendUploadrequest();
        }

        /// <summary>
        /// Registers the EndBackup request id like UploadApplication does; when it is acknowledged,
        /// only Device and CallbAction of these params are used, so name, path and size are left
        /// empty or zero.
        /// </summary>
        private void SendEndRestore()
        {
            lock (_lockForMap)
            {
                var requestId = _bacnetStackWrapper.SendReinitializeDevice(_applicationUploadStore.Device.InstanceId, _controllerPassword, (int) ReinitializeState.EndBackup);
                var param = new UploadApplicationParams(_applicationUploadStore.Device, string.Empty, string.Empty, 0, _applicationUploadStore.CallbAction);
                _requestIdParameterMap.Add(requestId, param);
            }
        }

        /// <summary>
        /// Builds the read request for the FileType property of the File object with the given
        /// instance.
        /// </summary>
        private static BacnetProperty GetFileTypeReadRequest(uint fileInstance)
        {
            return new BacnetProperty
            {
                ParentBacnetObjectType = BacnetObjectType.File,
                ParentObjectInstanceId = fileInstance,
                ObjectId = BitOperationsHelper.GetObjectId(BacnetObjectType.File, fileInstance),
                PropertyId = (uint) BacnetPropertyType.FileType
            };
        }

        /// <summary>
        /// Holds one request's arguments from send until its acknowledgement is claimed from the
        /// map; they cannot be changed after construction.
        /// </summary>
        public class UploadApplicationParams
        {
            private BacnetDevice _device;
            private string _controllerName;
            private string _pathToStore;
            private int _maxFileSize;
            private Action<UploadAppResult> _callbAction;

            public UploadApplicationParams(BacnetDevice device, string controllerName, string pathToStore, int maxFileSize, Action<UploadAppResult> callbAction)
            {
                _device = device;
                _controllerName = controllerName;
                _pathToStore = pathToStore;
                _maxFileSize = maxFileSize;
                _callbAction = callbAction;
            }

            public BacnetDevice Device
            {
                get { return _device; }
            }

            public string ControllerName
            {
                get { return _controllerName; }
            }

            public string PathToStore
            {
                get { return _pathToStore; }
            }

            public int MaxFileSize
            {
                get { return _maxFileSize; }
            }

            public Action<UploadAppResult> CallbAction
            {
                get { return _callbAction; }
            }
        }
    }
}
