/*
 * Maps BacnetProperty's Name, PropertyId, IsReadOnly and IsVolatile to qualified attributes on
 * each BacNetDeviceObject element. ArrayIndex has no entry, so GetDtosFromXml leaves it at its
 * default.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers
{
    public class DeviceXmlReadHelperForBacnetProperty : XmlReadHelperBase , IXmlReadHelper
    {
        public DeviceXmlReadHelperForBacnetProperty()
        {
            PropertyNameToXmlElementNameMap = new Dictionary<string, string>();
            PropertyNameToXmlElementNameMap.Add("Name", "d2p1:Property");
            PropertyNameToXmlElementNameMap.Add("PropertyId", "d2p1:Property_x0020_ID");
            PropertyNameToXmlElementNameMap.Add("IsReadOnly", "d2p1:ReadOnly");
            PropertyNameToXmlElementNameMap.Add("IsVolatile", "d2p1:Volatile");

            ObjectXmlElementName = "BacNetDeviceObject";
        }
    }
}
