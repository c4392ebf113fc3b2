/*
 * Declares finding the path of the support-file XML.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IXmlFilePathFinder
    {
        string GetSupportFileXmlFilePath();
    }
}
