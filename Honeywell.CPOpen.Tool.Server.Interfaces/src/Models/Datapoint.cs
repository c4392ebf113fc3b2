/*
 * Describes one data point in a plant, controller and project, with type and status ids and text
 * fields for unit, device type, characteristics and state text.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Datapoint
    {
        public Guid DatapointGuid { get; set; }

        public Guid PlantId { get; set; }

        public Guid ControllerId { get; set; }

        public Guid ProjectId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// This is held as an int rather than as the CommissioningStatus enum, so any int can be
        /// stored.
        /// </summary>
        public int CommissioningStatus { get; set; }

        public int InstanceId { get; set; }

        public int PointTypeId { get; set; }

        public int PointStatusId { get; set; }

        public string EngineeringUnit { get; set; }

        public string DeviceType { get; set; }

        public string Characteristics { get; set; }

        public string StateText { get; set; }

        public Boolean IsVisible { get; set; }
    }
}
