/*
 * Maps property names to XML element names and reports which property names it holds.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    public interface IXmlReadHelper
    {
        string GetElementName();

        bool ContainsProperty(string propName);

        string GetXmlElementName(string name);
    }
}
