/*
 * Ensures the controller holds a BACnet File object for each file type found in a binaries folder,
 * and returns each object's instance and type. GetConfigurationFiles reads the device's
 * ConfigurationFiles property. When that property lists nothing, a File object is created for
 * every qualifying folder file. Otherwise the listed objects' FileType values are read, and
 * objects are created only for folder types the controller lacks. Each creation is an asynchronous
 * request made blocking through an AutoResetEvent and the shared _objectCreationResult field, so
 * one instance must not run two creations at once; any failed creation throws and ends the whole
 * call.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

    internal class ApplicationConfigurationHelper : IApplicationConfigurationHelper
    {
        private readonly ISynchronousBasicDeviceDetailsRetriever _deviceDetailsRetriever;

        private readonly IBacnetObjectCreator _bacnetObjectCreator;

        /// <summary>
        /// Signalled by OnObjectCreated. CreateFileInController resets it before each request and
        /// waits on it afterwards.
        /// </summary>
        private readonly AutoResetEvent _resetEventForObjectCreation = new AutoResetEvent(false);

        private IControllerResponseTime _controllerResponseTime;

        /// <summary>
        /// 4194303 is 2^22 - 1. Every new File object is requested with this instance number, and
        /// the instance actually stored is taken from the object id in the creation reply.
        /// </summary>
        private const uint MaxInstance = 4194303;

        /// <summary>
        /// Written by the creation callback and read after the wait; null means no reply arrived in
        /// time.
        /// </summary>
        private ObjectCreateResult _objectCreationResult;

        private readonly IControllerConfigurationFilesDetailsProvider _configurationFilesDetailsProvider;

        public ApplicationConfigurationHelper(
            ISynchronousBasicDeviceDetailsRetriever deviceDetailsRetriever,
            IBacnetObjectCreator bacnetObjectCreator,
            IControllerConfigurationFilesDetailsProvider configurationFilesDetailsProvider,
            IControllerResponseTime controllerResponseTime)
        {
            _controllerResponseTime = controllerResponseTime;
            _configurationFilesDetailsProvider = configurationFilesDetailsProvider;
            _bacnetObjectCreator = bacnetObjectCreator;
            _deviceDetailsRetriever = deviceDetailsRetriever;
        }

        public IList<ControllerFileInfo> GetConfigurationFiles(uint deviceInstance, string binaryPath)
        {
            BacnetDevice device = _deviceDetailsRetriever.GetDevice(deviceInstance);
            // Splitting an empty value gives one empty entry, which the test below treats as an
            // empty list; "3;7" gives two entries.
            string[] filesList = _deviceDetailsRetriever.GetDeviceProperty(device, BacnetPropertyType.ConfigurationFiles, "ConfigurationFiles").Value.Split(";".ToCharArray());

            // True when the property holds only blank entries, e.g. "" or " ; ".
            bool isFilesNeedsToCreate = !filesList.Any() || filesList.All(string.IsNullOrWhiteSpace);
            if (isFilesNeedsToCreate == false)
            {
                // Entries here are parsed as numbers, so a blank entry among real ones, such as
                // "5;", makes uint.Parse throw FormatException.
                List<ControllerFileInfo> filesTypeList = ReadFileTypeFromController(filesList, device);
                return CreateNewFiles(filesTypeList, device, binaryPath);
            }

            return CreateControllerFileInfo(device, binaryPath);
        }

        private ControllerFileInfo[] CreateNewFiles(IEnumerable<ControllerFileInfo> filesTypeList, BacnetDevice device, string binaryPath)
        {
            // Keeps only the folder file types that no controller file reports. The extension
            // string is compared to the FileType value read back, exactly and case-sensitively.
            IEnumerable<ConfigurationFilesDetails> configFiles = GetConfigFileTypesForController(device, binaryPath).Where(x => filesTypeList.Any(z => z.Type == x.FileType) == false);

            // If every folder type already exists, the controller's list is returned as is and
            // nothing is created.
            bool isFilesNeedsToCreate = configFiles.Any();

            if (isFilesNeedsToCreate == false)
            {
                return filesTypeList.ToArray();
            }

            foreach (ConfigurationFilesDetails file in configFiles)
            {
                // Creations run one at a time in folder order. The first failure throws, and
                // objects created before it stay in the controller.
                ObjectCreateResult objectCreationResult = CreateFileInController(device, file);
                if (objectCreationResult.IsSuccessFull)
                {
                    file.InstanceId = BitOperationsHelper.GetInstanceId(objectCreationResult.ObjectIdOfCreatedObject);
                }
                else
                {
                    throw new Exception(string.Format("Failed to create file - errorcode = {0}, error class={1}", objectCreationResult.ErrorCode, objectCreationResult.ErrorClass));
                }
            }

            var headerFileInfo = filesTypeList.ToList();
            // The result lists the existing controller files first, then one entry per type that
            // was missing.
            headerFileInfo.AddRange(configFiles.Select(x => new ControllerFileInfo() { Instance = x.InstanceId, Type = x.FileType }));
            return headerFileInfo.ToArray();
        }

        private List<ControllerFileInfo> CreateControllerFileInfo(BacnetDevice device, string binaryPath)
        {
            // Throws when the folder yields no qualifying files, because there is nothing to
            // create.
            ConfigurationFilesDetails[] configFiles = CreateConfigFilesInController(device, binaryPath);
            List<ControllerFileInfo> headerFileInfo = new List<ControllerFileInfo>();
            foreach (ConfigurationFilesDetails configFile in configFiles)
            {
                headerFileInfo.Add(new ControllerFileInfo() { Instance = configFile.InstanceId, Type = configFile.FileType });
            }

            return headerFileInfo;
        }

        private List<ControllerFileInfo> ReadFileTypeFromController(string[] filesList, BacnetDevice device)
        {
            List<ControllerFileInfo> filesTypeList = new List<ControllerFileInfo>();
            foreach (string fileInstance in filesList)
            {
                ControllerFileInfo info = new ControllerFileInfo();
                // Each entry is parsed as an unsigned number and passed through GetInstanceId to
                // get the instance used for the FileType read.
                info.Instance = BitOperationsHelper.GetInstanceId(uint.Parse(fileInstance));
                BacnetProperty property = _deviceDetailsRetriever.GetBacnetProperty(device, GetFileTypeReadRequest(info.Instance));
                // The returned FileType string is the type that CreateNewFiles matches against
                // folder extensions.
                info.Type = property.Value;
                filesTypeList.Add(info);
            }

            return filesTypeList;
        }

        private ConfigurationFilesDetails[] CreateConfigFilesInController(BacnetDevice device, string binaryPath)
        {
            ConfigurationFilesDetails[] filesList = GetConfigFileTypesForController(device, binaryPath);

            // An empty folder, or one holding only xml, grpx or extensionless files, ends up here.
            if (filesList == null || filesList.Any() == false)
            {
                throw new Exception("IControllerConfigurationFilesDetailsProvider doesnot provide details for this model and version");
            }

            foreach (ConfigurationFilesDetails file in filesList)
            {
                ObjectCreateResult objectCreationResult = CreateFileInController(device, file);

                if (objectCreationResult.IsSuccessFull)
                {
                    file.InstanceId = BitOperationsHelper.GetInstanceId(objectCreationResult.ObjectIdOfCreatedObject);
                }
                else
                {
                    throw new Exception(string.Format("Failed to create file - errorcode = {0}, error class={1}", objectCreationResult.ErrorCode, objectCreationResult.ErrorClass));
                }
            }

            return filesList.ToArray();
        }

        private ConfigurationFilesDetails[] GetConfigFileTypesForController(BacnetDevice device, string binaryPath)
        {
            List<ConfigurationFilesDetails> configFiles = new List<ConfigurationFilesDetails>();

            // Lists only the folder's top level; a missing folder makes Directory.GetFiles throw.
            string[] fileList = Directory.GetFiles(binaryPath);
            foreach (string fileName in fileList)
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    
                    if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Extension))
                    {
                        // The extension without its dot becomes both FileType and ObjectName, e.g.
                        // "app.bin" gives "bin".
                        string fileExtension = fileInfo.Extension.Replace(".", "");
                        // Skips xml and grpx files. The check is case-sensitive, so "XML" is kept.
                        // Two files with the same extension yield two entries of the same type.
                        if (!(fileExtension.Equals("xml") || fileExtension.Equals("grpx")))
                        {
                            var configFile = new ConfigurationFilesDetails()
                            {
                                FileType = fileExtension,
                                InstanceId = MaxInstance,
                                ObjectName = fileExtension
                            };
                            configFiles.Add(configFile);
                        }

                    }
                }
            }

            return configFiles.ToArray();
        }

        private ObjectCreateResult CreateFileInController(BacnetDevice device, ConfigurationFilesDetails file)
        {
            List<BacnetProperty> properties = GetInitialPropertyValues(file);
            // Clearing the field and the event first stops a result or signal left from an earlier
            // creation from being read as this one's.
            _objectCreationResult = null;
            _resetEventForObjectCreation.Reset();
            _bacnetObjectCreator.CreatObject(
                device,
                BitOperationsHelper.GetObjectId(BacnetObjectType.File, file.InstanceId),
                properties,
                OnObjectCreated);
            // Blocks for at most the controller response time, and returns early once
            // OnObjectCreated sets the event.
            _resetEventForObjectCreation.WaitOne(_controllerResponseTime.GetReponseTimeInMilliSeconds());
            if (_objectCreationResult == null)
            {
                // A missing reply becomes a failure with error class and code both 12, which the
                // callers put into their exception message.
                return new ObjectCreateResult()
                           {
                               IsSuccessFull = false,
                               ErrorClass = 12,
                               ErrorCode = 12
                           };
            }
            return _objectCreationResult;
        }

        /// <summary>
        /// Sets the new object's name and file type both to the extension, and its FileAccessMethod
        /// to "1".
        /// </summary>
        private static List<BacnetProperty> GetInitialPropertyValues(ConfigurationFilesDetails file)
        {
            return new List<BacnetProperty>()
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
                                   PropertyId = (uint)BacnetPropertyType.FileAccessMethod,
                                   ParentBacnetObjectType = BacnetObjectType.File,
                                   Value = "1"
                               }
                       };
        }

        private void OnObjectCreated(ObjectCreateResult obj)
        {
            // The field is assigned before Set, so the waiting thread reads this result when it
            // wakes.
            _objectCreationResult = obj;
            _resetEventForObjectCreation.Set();
        }

        private static BacnetProperty GetFileTypeReadRequest(uint fileInstance)
        {
            // Builds a read of the FileType property of the File object at fileInstance; only
            // identifiers are set, no value.
            return new BacnetProperty()
                       {
                           ParentBacnetObjectType =
                               BacnetObjectType.File,
                           ParentObjectInstanceId =
                               fileInstance,
                           ObjectId =
                               BitOperationsHelper.GetObjectId(BacnetObjectType.File, fileInstance),
                           PropertyId =
                               (uint)
                               BacnetPropertyType.FileType
                       };
        }
    }
}
