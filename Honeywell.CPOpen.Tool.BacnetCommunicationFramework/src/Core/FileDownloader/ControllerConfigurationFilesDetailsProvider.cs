using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    /// <summary>
    /// The files a controller model and firmware version needs. No per-model list is part of the
    /// project: every model gets the one firmware file (named Firmware, type bin), and the
    /// configuration files come from the binaries being downloaded (ApplicationConfigurationHelper).
    /// </summary>
    public class ControllerConfigurationFilesDetailsProvider : IControllerConfigurationFilesDetailsProvider
    {
        /// <summary>
        /// Instance sent in a CreateObject request to let the controller choose one.
        /// </summary>
        private const uint AnyInstance = 4194303;

        /// <summary>
        /// No configuration files are listed for any model.
        /// </summary>
        public ConfigurationFilesDetails[] Get(string modelName, string version)
        {
            return new ConfigurationFilesDetails[0];
        }

        /// <summary>
        /// True for every model: each gets the firmware file.
        /// </summary>
        public bool IsControllerSupported(string modelName, string version)
        {
            return true;
        }

        /// <summary>
        /// The firmware file object, to be created at an instance the controller chooses.
        /// </summary>
        public FirmwareFileDetails[] GetFirmwareFile(string modelName, string version)
        {
            return new[]
            {
                new FirmwareFileDetails { FileType = Constants.PlantControllerFirmwareFileType, InstanceId = AnyInstance, ObjectName = Constants.Firmware }
            };
        }
    }
}
