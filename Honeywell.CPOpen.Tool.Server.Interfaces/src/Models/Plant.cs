/*
 * Describes one plant under a controller and project, with a name, a description and an int
 * commissioning status.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Plant
    {
        public Guid PlantGuid { get; set; }

        public Guid ControllerId { get; set; }

        public Guid ProjectId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int CommissioningStatus { get; set; }
    }
}
