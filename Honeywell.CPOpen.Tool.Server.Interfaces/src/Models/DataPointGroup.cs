/*
 * Ties a string of point group info to a project, control loop and plant by Guid.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class DataPointGroup
    {
        public Guid ProjectId { get; set; }

        public string PointGroupsInfo { get; set; }

        public Guid ControlLoopID { get; set; }

        public Guid PlantGuid { get; set; }
    }
}
