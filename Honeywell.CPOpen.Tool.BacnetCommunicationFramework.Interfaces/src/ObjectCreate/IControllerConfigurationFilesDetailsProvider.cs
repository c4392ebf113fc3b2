namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate
{
    /// <summary>
    /// This class provides controller configuration details.
    /// </summary>
    public interface IControllerConfigurationFilesDetailsProvider
    {

        /// <summary>
        /// To Get the configuration files details of the given model and firmware version
        /// </summary>
        /// <param name="modelName">The model name of the controller</param>
        /// <param name="version">The fimware version of the controller</param>
        /// <returns>The object data associated in the XML</returns>
        ConfigurationFilesDetails[] Get(string modelName, string version);

        /// <summary>
        /// Determines whether [is controller supported] [the specified model name].
        /// </summary>
        /// <param name="modelName">The model version.</param>
        /// <param name="version">The firmware version.</param>
        bool IsControllerSupported(string modelName, string version);

        /// <summary>
        /// To Get the firmware file details of the given model and firmware version
        /// </summary>
        /// <param name="modelName">The model name of the controller</param>
        /// <param name="version">The fimware version of the controller</param>
        /// <returns>The object data associated in the XML</returns>
        FirmwareFileDetails[] GetFirmwareFile(string modelName, string version);
    }
}
