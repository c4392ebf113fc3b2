/*
 * Contract for choosing the default text encoding. It also checks whether controllers support
 * UTF-8 binary generation, judged by controller type, OS version and application version.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface IEncodingTypeHandler
    {
        void UpdateDefaultEncodingType(string strEncodingType);
        int GetEncodingTypeForAString(string encodingTypeString);
        bool ValidateProjectControllersForUTF8BinaryGen();
        bool ValidateControllerForUTF8BinaryGen(string osVersionId, int controllerTypeId, double applicationVersion);
        bool IsUTF8Supported(int controllerTypeId, string versionString, double applicationVersion);

        // CPL00010008: UTF8 support
        void ValidateAndUpdateDefaultEncodingType(string currentProjectCreatedToolVersion);
        // End CPL00010008
    }
}
