/*
 * Groups inputs under one output data point for a plant and controller. The output is a DataPoint
 * reference, but the input data point ids, parameter point ids and control loop id are held as
 * strings, so their format is up to the code that writes them. Only Guid throws
 * NotImplementedException; Id is still the key.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    [CustomTable("DataPointGroup")]
    public class DataPointGroup : BaseEntity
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

        [CustomForeignKey(typeof(DataPoint))]
        public int OutputDataPointId { get; set; }

        public string InputDataPointIds { get; set; }

        public string InputParameterPointIds { get; set; }

        public string ControlLoopId { get; set; }

        [CustomForeignKey(typeof(Plant))]
        public int PlantId { get; set; }

        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }
    }
}
