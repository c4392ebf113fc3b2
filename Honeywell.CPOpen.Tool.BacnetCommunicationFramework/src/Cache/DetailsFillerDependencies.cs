/*
 * Bundles a file name with two XML read helpers, one for BACnet properties and one for supported
 * services.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    public class DetailsFillerDependencies
    {
        public string FileName { get; set; }
        public IXmlReadHelper HelperForBacnetProperty { get; set; }
        public IXmlReadHelper HelperForSupportedServices { get; set; }
    }
}
