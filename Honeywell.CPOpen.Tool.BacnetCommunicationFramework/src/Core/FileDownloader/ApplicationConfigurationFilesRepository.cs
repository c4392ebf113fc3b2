/*
 * Returns the same one-element string array for any model and version; neither argument is read.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    class ApplicationConfigurationFilesRepository
    {
        public string[] GetApplicationConfigFiles(string model, string version)
        {
            return new string[]{""};
        }
    }
}
