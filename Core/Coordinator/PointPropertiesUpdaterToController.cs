using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Writes a point property to its controller.
    /// </summary>
    public class PointPropertiesUpdaterToController
    {
        private readonly IPointCheckoutBacnetHandler _pointCheckoutBacnetHandler;

        public PointPropertiesUpdaterToController(IPointCheckoutBacnetHandler pointCheckoutBacnetHandler)
        {
            _pointCheckoutBacnetHandler = pointCheckoutBacnetHandler;
        }

        /// <summary>
        /// Sends the write: InProgress, and completed gets whether the controller took it; Failed when the
        /// controller is offline or was not discovered.
        /// </summary>
        public WriteStatus Update(PointEntityCommonData commonData, EntityPropertyModel property, bool isControllerOnline, Action<bool> completed)
        {
            var sent = isControllerOnline && _pointCheckoutBacnetHandler.WritePointProperties((uint) commonData.ControllerInstanceNumber,
                ToBacnetProperties(commonData, new[] { property }, true),
                data => completed(data.BacnetProperties != null && data.BacnetProperties.Any() && data.BacnetProperties.All(x => !x.IsError)));
            return sent ? WriteStatus.InProgress : WriteStatus.Failed;
        }

        /// <summary>
        /// The point's BACnet properties of the entity properties (one per property id and array index).
        /// </summary>
        public static List<BacnetProperty> ToBacnetProperties(PointEntityCommonData commonData, IEnumerable<EntityPropertyModel> properties, bool withValue)
        {
            return properties.GroupBy(x => new { x.BacnetPropertyId, x.ArrayIndex }).Select(x => new BacnetProperty
            {
                ParentBacnetObjectType = commonData.PointType,
                ParentObjectInstanceId = (uint) commonData.PointInstanceId,
                PropertyId = (uint) x.Key.BacnetPropertyId,
                ArrayIndex = x.Key.ArrayIndex,
                Value = withValue ? TypeCast.ToString(x.First().Value) : null
            }).ToList();
        }
    }
}
