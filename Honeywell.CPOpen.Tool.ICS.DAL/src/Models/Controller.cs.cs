/*
 * Stores a controller's identity, network placement and checkout progress. ChannelId and SubnetId
 * are nullable, so a controller can exist without a channel or a subnet. IpAddress, the two
 * LastBinaryGenerated fields and InstallationStatus carry CustomDefault attributes.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class Controller : BaseEntity
    {
        public string ControllerName { get; set; }

        public string ControllerDescription { get; set; }

        public int ControllerTypeId { get; set; }

        public int InstanceNumber { get; set; }

        public string UniqueId { get; set; }

        [CustomDefault(true, "0.0.0.0")]
        public string IpAddress { get; set; }

        [CustomDefault(true, "")]
        public string LastBinaryGenerated { get; set; }

        [CustomDefault(true, "")]
        public string LastBinaryGeneratedSize { get; set; }

        public int PlantControllerId { get; set; }

        [CustomForeignKey(typeof(Channel))]
        public int? ChannelId { get; set; }

        [CustomForeignKey(typeof(Subnet))]
        public int? SubnetId { get; set; }

        public int PointCheckoutPercentage { get; set; }

        public int WiringCheckoutPercentage { get; set; }

        public int MappedDeviceInstance { get; set; }

        //Installation status
        [CustomDefault(true, 0)]
        public int InstallationStatus { get; set; }

        public int FunctionalCheckoutPercentage { get; set; }
    }
}
