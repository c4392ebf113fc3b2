/*
 * Maps SupportedServiceInfo's four fields to attributes on each ServicesSupported element. The
 * supported flag is read from d2p1:Supported, whereas the point helper reads d2p1:IsSupported.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers
{
    public class DeviceXmlReadHelperForSupportedServices : XmlReadHelperBase, IXmlReadHelper
    {
        public DeviceXmlReadHelperForSupportedServices()
        {
            PropertyNameToXmlElementNameMap = new Dictionary<string, string>();
            PropertyNameToXmlElementNameMap.Add("Name", "d2p1:Service_x0020_");
            PropertyNameToXmlElementNameMap.Add("PropertyId", "d2p1:Property_x0020_ID");
            PropertyNameToXmlElementNameMap.Add("IsSupported", "d2p1:Supported");
            PropertyNameToXmlElementNameMap.Add("BitNumber", "d2p1:BitNumber");

            ObjectXmlElementName = "ServicesSupported";
        }
    }
}
