/*
 * Uses the same attribute map and element name as the device property helper: BacnetProperty
 * fields are read from BacNetDeviceObject elements, and ArrayIndex is left unmapped. It differs
 * only in being internal.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers
{
    internal class PointXmlReadHelperForBacnetProperty : XmlReadHelperBase , IXmlReadHelper
    {
        public PointXmlReadHelperForBacnetProperty()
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
