using System.Collections.Generic;
using Honeywell.CPOpen.Interfaces.Common.Constants;

namespace Honeywell.CPOpen.Interfaces.Common.Validations
{
    /// <summary>
    /// Key types differ per method: string to int for controller types, int to string for OS
    /// versions, double to string for firmware, and string to string for the labelled firmware
    /// list.
    /// </summary>
    public interface IFeatureValidator
    {
        /// <summary>
        /// Returns List of supported controller types
        /// </summary>
        /// <returns>List of supported controller types</returns>
        IDictionary<string, int> GetSupportedControllerTypes();

        /// <summary>
        /// Returns List of supported OS versions of Passed in controller type
        /// </summary>
        /// <param name="controllerTypeName">Controller Type</param>
        /// <returns>List of supported OS Versions</returns>
        IDictionary<int, string> GetSupportedOsVersions(string controllerTypeName);

        /// <summary>
        /// Returns List of supported FirmwareVersions
        /// </summary>
        /// <returns>List of supported FirmwareVersions</returns>
        IDictionary<double, string> GetSupportedFirmwareVersions();

         /// <summary>
        /// Returns List of supported FirmwareVersions and Label
        /// </summary>
        /// <returns>List of supported FirmwareVersions and Label</returns>
        IDictionary<string, string> GetSupportedStudioLiveFirmwareVersions();
        /// <summary>
        /// Returns List of supported OS Version of the controller type
        /// </summary>
        /// <returns>List of supported OS Versions</returns>
        IDictionary<int, string> GetSupportedOsVersionsForControllerType();

        /// <summary>
        /// Returns true if Passed in feature is supported by passed in Controller Type Name and version
        /// </summary>
        /// <param name="controllerTypeName">Controller Type</param>
        /// <param name="versionString">Version</param>
        /// <param name="featureName">Feature Name</param>
        /// <returns>True if feature is supported</returns>
        bool IsFeatureSupported(ControllerTypes controllerTypeName, string versionString, PropertyEnum featureName);

        /// <summary>
        /// Takes the version as a string, as IsFeatureSupported does. PropertyEnum has a matching
        /// CompatibleControllerTypesForRestoreController member.
        /// </summary>
        IList<int> GetCompatibleControllerTypeIdsForRestoreController(ControllerTypes controllerTypeName, string versionString);

        /// <summary>
        /// Takes the controller type both as an int id and as ControllerTypes, and the version both
        /// as a string and as an int id.
        /// </summary>
        IList<int> GetCompatibleOsVersionIdsForControllerRestore(int controllerTypeId, ControllerTypes controllerTypeName, string versionString, int versionId);		
    }
}
