using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A point's identity (its data point row, its BACnet object and its controller) and its properties
    /// by name, as read from the database or the device and as written back.
    /// </summary>
    public class PointEntityModel
    {
        public PointEntityCommonData PointEntityCommonData { get; set; }

        public List<EntityPropertyModel> ListOfPropertyDetailsModel { get; set; }

        /// <summary>
        /// A copy with its own property list (each property copied); the common data is shared.
        /// </summary>
        public PointEntityModel Copy()
        {
            return new PointEntityModel
            {
                PointEntityCommonData = PointEntityCommonData,
                ListOfPropertyDetailsModel = ListOfPropertyDetailsModel == null ? null : ListOfPropertyDetailsModel.Select(x => x.Copy()).ToList()
            };
        }
    }

    /// <summary>
    /// What identifies a point: its data point id, its BACnet object (type and instance) and its controller.
    /// </summary>
    public class PointEntityCommonData
    {
        public int PointId { get; set; }

        public int PointInstanceId { get; set; }

        public BacnetObjectType PointType { get; set; }

        public int ControllerId { get; set; }

        public int ControllerInstanceNumber { get; set; }
    }
}
