/*
 * Describes one controller in a project, with type and instance numbers, identity strings, Guid
 * links to a plant controller, channel and subnet, and int progress values.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Controller
    {
        public Guid ControllerGuid { get; set; }

        public Guid ProjectId { get; set; }

        public int ControllerTypeId { get; set; }

        public int InstanceNumber { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string UniqueId { get; set; }

        public string IpAddress { get; set; }

        public Guid PlantControllerId { get; set; }

        public Guid ChannelId { get; set; }

        public Guid SubnetId { get; set; }

        /// <summary>
        /// Percentages are plain ints with no range check here, so values outside 0 to 100 can be
        /// stored.
        /// </summary>
        public int PointCheckoutPercentage { get; set; }

        public int InstallationStatus { get; set; }

        public int WiringCheckoutPercentage { get; set; }

        public int FunctionalCheckoutPercentage { get; set; }
    }
}
