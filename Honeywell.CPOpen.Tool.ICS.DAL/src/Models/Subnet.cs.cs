/*
 * Stores a subnet's name and description on top of BaseEntity. The two-argument constructor sets
 * only Guid and SubnetName, leaving Id at 0 and SubnetDescription null.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    [CustomTable("Subnet")]
    public class Subnet : BaseEntity
    {
        public string SubnetName { get; set; }

        public string SubnetDescription { get; set; }

        public Subnet()
        {

        }


        public Subnet(string subnetGuid, string subnetName)
        {
            this.Guid = subnetGuid;
            this.SubnetName = subnetName;
        }

    }
}
