/*
 * Maps SupportedServiceInfo fields for ServicesSupported elements. The supported flag is read from
 * d2p1:IsSupported, and the other three attributes match the device helper's.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers
{
    internal class PointXmlReadHelperForSupportedServices : XmlReadHelperBase, IXmlReadHelper
    {
        public PointXmlReadHelperForSupportedServices()
        {
            PropertyNameToXmlElementNameMap = new Dictionary<string, string>();
            PropertyNameToXmlElementNameMap.Add("Name", "d2p1:Service_x0020_");
            PropertyNameToXmlElementNameMap.Add("PropertyId", "d2p1:Property_x0020_ID");
            PropertyNameToXmlElementNameMap.Add("IsSupported", "d2p1:IsSupported");
            PropertyNameToXmlElementNameMap.Add("BitNumber", "d2p1:BitNumber");
            ObjectXmlElementName = "ServicesSupported";
        }
    }
}
