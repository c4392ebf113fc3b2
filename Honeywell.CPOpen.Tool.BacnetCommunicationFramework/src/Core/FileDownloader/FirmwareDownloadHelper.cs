#region Using Directives

#region

#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

#endregion

#endregion

#endregion

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    /// <summary>
    ///     This class helps to get the firmware file details for the controller.
    /// </summary>
    internal class FirmwareDownloadHelper : IFirmwareDownloadHelper
    {
        #region Fields

        /// <summary>
        ///     The _device details retriever.
        /// </summary>
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;

        /// <summary>
        ///     The _bacnet file creator.
        /// </summary>
        private readonly IBacnetObjectCreator _bacnetObjectCreator;

        /// <summary>
        ///     The _object creation result.
        /// </summary>
        private ObjectCreateResult _objectCreationResult;

        /// <summary>
        ///     The _reset event for object creation.
        /// </summary>
        private readonly AutoResetEvent _resetEventForObjectCreation = new AutoResetEvent(false);

        /// <summary>
        ///     The configuration files details provider.
        /// </summary>
        private readonly IControllerConfigurationFilesDetailsProvider _configurationFilesDetailsProvider;

        /// <summary>
        ///     The _controller response time.
        /// </summary>
        private IControllerResponseTime _controllerResponseTime;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="FirmwareDownloadHelper" /> class.
        /// </summary>
        /// <param name="deviceDetailsRetriever">
        ///     The device Details Retriever.
        /// </param>
        /// <param name="bacnetObjectCreator">
        ///     The bacnet Object Creator.
        /// </param>
        /// <param name="configurationFilesDetailsProvider">
        ///     The configuration Files Details Provider.
        /// </param>
        /// <param name="controllerResponseTime">
        ///     The controller response time.
        /// </param>
        public FirmwareDownloadHelper(
            ISynchronousBasicDeviceDetailsRetriever deviceDetailsRetriever, 
            IBacnetObjectCreator bacnetObjectCreator,
            IControllerConfigurationFilesDetailsProvider configurationFilesDetailsProvider,
            IControllerResponseTime controllerResponseTime)
        {
            this._controllerResponseTime = controllerResponseTime;
            this._configurationFilesDetailsProvider = configurationFilesDetailsProvider;
            this._bacnetObjectCreator = bacnetObjectCreator;
            this._deviceDetailsRetriever = deviceDetailsRetriever;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The get firmware file.
        /// </summary>
        /// <param name="deviceInstance">
        ///     The device instance.
        /// </param>
        /// <returns>
        ///     The <see cref="IList{T}" />.
        /// </returns>
        public IList<ControllerFileInfo> GetFirmwareFile(uint deviceInstance)
        {
            var device = this._deviceDetailsRetriever.GetDevice(deviceInstance);
            var firmwareProperty = this._deviceDetailsRetriever.GetDeviceProperty(
                device, 
                BacnetPropertyType.ConfigurationFiles, 
                "Firmware");
            // The device's file list is a ';'-separated list of object ids, given here the name
            // "Firmware".
            var firmwareList = firmwareProperty.Value.Split(";".ToCharArray());
            // An empty or blank list means the controller has no file objects yet, so they are
            // created from the model and version details.
            if (!firmwareList.Any() || firmwareList.All(x => string.IsNullOrWhiteSpace(x)))
            {
                return this.CreateControllerFileInfo(device);
            }

            return this.ReadFileTypeFromController(firmwareList, device);
        }

        /// <summary>
        /// Get File Details for unitaries.
        /// </summary>
        /// <param name="deviceInstance">
        /// Device Instance.
        /// </param>
        /// <returns>File details.</returns>
        public IList<ControllerFileInfo> GetFirmwareFileForUnitary(uint deviceInstance)
        {
            var file = new ControllerFileInfo();
            // Fixed file instance and type for unitary controllers; nothing is read from the
            // device.
            file.Instance = 10;
            file.Type = "frm";
            return new List<ControllerFileInfo>() { file };
        }

        /// <summary>
        ///     The read file type from controller.
        /// </summary>
        /// <param name="filesList">
        ///     The files list.
        /// </param>
        /// <param name="device">
        ///     The device.
        /// </param>
        /// <returns>
        ///     The <see cref="List" />.
        /// </returns>
        private List<ControllerFileInfo> ReadFileTypeFromController(string[] filesList, BacnetDevice device)
        {
            var firmwareFiles = new List<ControllerFileInfo>();
            foreach (var file in filesList)
            {
                var controllerFileInfo = new ControllerFileInfo();
                // Each entry is parsed as an unsigned object id and cut down to its instance; a
                // non-numeric entry throws.
                controllerFileInfo.Instance = BitOperationsHelper.GetInstanceId(uint.Parse(file));
                var fileTypeReadRequest = GetFileTypeReadRequest(controllerFileInfo.Instance);
                var fileObjectNameReadRequest = GetFileObjectNameReadRequest(controllerFileInfo.Instance);
                // Two reads go to the controller for each listed file: its file type and its
                // object name.
                var fileTypeProperty = this._deviceDetailsRetriever.GetBacnetProperty(device, fileTypeReadRequest);
                var fileObjectNameProperty = this._deviceDetailsRetriever.GetBacnetProperty(
                    device, 
                    fileObjectNameReadRequest);
                controllerFileInfo.Type = fileTypeProperty.Value;
                // Only files whose type is "bin" and whose object name is "Firmware" are kept;
                // others in the list are skipped.
                if (controllerFileInfo.Type == "bin" && fileObjectNameProperty.Value == "Firmware")
                {
                    firmwareFiles.Add(controllerFileInfo);
                }
            }

            return firmwareFiles;
        }

        /// <summary>
        ///     Gets the file request which will ask the controller for file type of a file instance
        /// </summary>
        /// <param name="fileInstance">The instance of file to be queried for file type</param>
        /// <returns>The read property request</returns>
        private static BacnetProperty GetFileTypeReadRequest(uint fileInstance)
        {
            var req = new BacnetProperty()
                          {
                              ParentBacnetObjectType = BacnetObjectType.File, 
                              ParentObjectInstanceId = fileInstance, 
                              ObjectId =
                                  BitOperationsHelper.GetObjectId(BacnetObjectType.File, fileInstance), 
                              PropertyId = (uint)BacnetPropertyType.FileType
                          };
            return req;
        }

        /// <summary>
        ///     Gets object name property read request
        /// </summary>
        /// <param name="fileInstance">The file instance id</param>
        /// <returns>The the object name read request</returns>
        private static BacnetProperty GetFileObjectNameReadRequest(uint fileInstance)
        {
            var req = new BacnetProperty()
                          {
                              ParentBacnetObjectType = BacnetObjectType.File, 
                              ParentObjectInstanceId = fileInstance, 
                              ObjectId =
                                  BitOperationsHelper.GetObjectId(BacnetObjectType.File, fileInstance), 
                              PropertyId = (uint)BacnetPropertyType.ObjectName
                          };
            return req;
        }

        /// <summary>
        ///     The create controller file info.
        /// </summary>
        /// <param name="device">
        ///     The device.
        /// </param>
        /// <returns>
        ///     The <see cref="List" />.
        /// </returns>
        private List<ControllerFileInfo> CreateControllerFileInfo(BacnetDevice device)
        {
            var firmwareFileInfo = this.CreateFirmwareFilesInController(device);
            var filesForDownload = new List<ControllerFileInfo>();
            foreach (var file in firmwareFileInfo)
            {
                filesForDownload.Add(new ControllerFileInfo { Instance = file.InstanceId, Type = file.FileType });
            }

            return filesForDownload;
        }


        /// <summary>
        ///     The create firmware files in controller.
        /// </summary>
        /// <param name="device">
        ///     The device.
        /// </param>
        /// <returns>
        ///     The <see cref="FirmwareFileDetails" />.
        /// </returns>
        private FirmwareFileDetails[] CreateFirmwareFilesInController(BacnetDevice device)
        {
            var files = this.GetFirmwareFileTypesForController(device);
            if (files == null || !files.Any())
            {
                // Creating files needs model and version details; without them the download cannot
                // go on.
                throw new Exception("IControllerConfigurationFilesDetailsProvider doesnot provide details for this model and version");
            }

            // Files are created one after another, and the first failure throws, leaving any files
            // created earlier in place.
            foreach (var file in files)
            {
                var creationResult = this.CreateFileInController(device, file);
                if (creationResult.IsSuccessFull)
                {
                    // The controller chooses the created object's id, so the instance is replaced
                    // with the one it returned.
                    file.InstanceId =
                        BitOperationsHelper.GetInstanceId(creationResult.ObjectIdOfCreatedObject);
                }
                else
                {
                    throw new Exception(
                        string.Format(
                            "Failed to create file - errorcode = {0}, error class={1}", 
                            creationResult.ErrorCode, 
                            creationResult.ErrorClass));
                }
            }

            return files.ToArray();
        }

        /// <summary>
        ///     The create file in controller.
        /// </summary>
        /// <param name="device">
        ///     The device.
        /// </param>
        /// <param name="file">
        ///     The file.
        /// </param>
        /// <returns>
        ///     The <see cref="ObjectCreateResult" />.
        /// </returns>
        private ObjectCreateResult CreateFileInController(BacnetDevice device, FirmwareFileDetails file)
        {
            var initialValues = GetInitialPropertyValues(file);
            // The result is cleared and the event reset before each create, so a late reply from
            // an earlier create is not read as this one.
            this._objectCreationResult = null;
            this._resetEventForObjectCreation.Reset();
            this._bacnetObjectCreator.CreatObject(
                device, 
                BitOperationsHelper.GetObjectId(BacnetObjectType.File, file.InstanceId), 
                initialValues, 
                this.OnObjectCreated);

            // Waits at most the configured controller response time; if the time runs out, the
            // result below stays null.
            this._resetEventForObjectCreation.WaitOne(
                this._controllerResponseTime.GetReponseTimeInMilliSeconds());
            if (this._objectCreationResult == null)
            {
                //// Client abort error code
                return new ObjectCreateResult { IsSuccessFull = false, ErrorClass = 12, ErrorCode = 12 };
            }

            return this._objectCreationResult;
        }

        /// <summary>
        ///     The get initial property values.
        /// </summary>
        /// <param name="file">
        ///     The firmware file details
        /// </param>
        /// <returns>
        ///     The <see cref="List{BacnetProperty}" />.
        /// </returns>
        private static List<BacnetProperty> GetInitialPropertyValues(FirmwareFileDetails file)
        {
            var initialValues = new List<BacnetProperty>()
                                    {
                                        new BacnetProperty()
                                            {
                                                PropertyId = (uint)BacnetPropertyType.ObjectName, 
                                                ParentBacnetObjectType = BacnetObjectType.File, 
                                                Value = file.ObjectName
                                            }, 
                                        new BacnetProperty()
                                            {
                                                PropertyId = (uint)BacnetPropertyType.FileType, 
                                                ParentBacnetObjectType = BacnetObjectType.File, 
                                                Value = file.FileType
                                            }, 
                                        new BacnetProperty()
                                            {
                                                PropertyId = 41, 
                                                ParentBacnetObjectType = BacnetObjectType.File, 
                                                Value = "1"
                                            }, 
                                    };
            return initialValues;
        }

        /// <summary>
        ///     The on object created.
        /// </summary>
        /// <param name="obj">
        ///     The obj.
        /// </param>
        private void OnObjectCreated(ObjectCreateResult obj)
        {
            // The result is stored before Set, so the waiting thread sees it once it wakes.
            this._objectCreationResult = obj;
            this._resetEventForObjectCreation.Set();
        }

        /// <summary>
        ///     The get firmware file types for controller.
        /// </summary>
        /// <param name="device">
        ///     The device.
        /// </param>
        /// <returns>
        ///     The <see cref="FirmwareFileDetails" />.
        /// </returns>
        private FirmwareFileDetails[] GetFirmwareFileTypesForController(BacnetDevice device)
        {
            var deviceModelName = this._deviceDetailsRetriever.GetDeviceModelName(device);
            // The firmware version is read by device instance, while the model name is read from
            // the device object.
            var deviceFirmwareVersion = this._deviceDetailsRetriever.GetDeviceFirmwareVersion(device.InstanceId);

            return this._configurationFilesDetailsProvider.GetFirmwareFile(deviceModelName.Value, deviceFirmwareVersion.Value);
        }

        #endregion
    }
}
