namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A channel of a plant controller, to which unitary controllers are wired.
    /// </summary>
    public class ChannelCoreModel
    {
        public int Id { get; set; }

        public string ChannelName { get; set; }

        /// <summary>
        /// The plant controller the channel belongs to.
        /// </summary>
        public int ControllerId { get; set; }
    }
}
