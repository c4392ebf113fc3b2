/*
 * Names and describes a subnet within a project, identified by SubnetGuid.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Subnet            
    {
        public Guid SubnetGuid { get; set; }

        public Guid ProjectId { get; set; }

        public string SubnetName { get; set; }

        public string SubnetDescription { get; set; }
    }
}
