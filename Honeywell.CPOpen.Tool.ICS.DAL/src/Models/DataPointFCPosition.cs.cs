/*
 * Stores a position for a data point or a parameter point within a plant and controller, with a
 * position type and a pinned flag held as an int. DataPointId and ParameterPointId are both
 * nullable, so a row can refer to either one. Only Guid is overridden to throw; Id and ProjectId
 * stay usable.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    [CustomTable("DataPointFCPosition")]
    public class DataPointFCPosition : BaseEntity
    {
        [CustomIgnore]
        public override string Guid
        {
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }

            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }

        [CustomForeignKey(typeof(Plant))]
        public int PlantId { get; set; }

        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        [CustomForeignKey(typeof(DataPoint))]
        public int? DataPointId { get; set; }

        [CustomForeignKey(typeof(ParameterPoint))]
        public int? ParameterPointId { get; set; }

        public int PositionType { get; set; }

        public int IsPinned { get; set; }
    }
}
