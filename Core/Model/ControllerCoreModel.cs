namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A controller of the project as the screens show it: its database record and whether it answered on the network.
    /// </summary>
    public class ControllerCoreModel
    {
        public int Id { get; set; }

        public int ProjectId { get; set; }

        public string Guid { get; set; }

        public string ControllerName { get; set; }

        public string ControllerDescription { get; set; }

        public int ControllerTypeId { get; set; }

        public int InstanceNumber { get; set; }

        public string UniqueId { get; set; }

        public string IpAddress { get; set; }

        public string LastBinaryGenerated { get; set; }

        public string LastBinaryGeneratedSize { get; set; }

        public int PlantControllerId { get; set; }

        public int? ChannelId { get; set; }

        public int? SubnetId { get; set; }

        public int PointCheckoutPercentage { get; set; }

        public int WiringCheckoutPercentage { get; set; }

        public int FunctionalCheckoutPercentage { get; set; }

        public int MappedDeviceInstance { get; set; }

        public int InstallationStatus { get; set; }

        /// <summary>
        /// Set by the screens when the controller answers a discovery.
        /// </summary>
        public bool IsOnline { get; set; }
    }
}
