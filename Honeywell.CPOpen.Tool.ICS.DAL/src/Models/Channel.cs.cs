/*
 * Stores a channel's name and number and the Controller it belongs to, on top of BaseEntity's Id,
 * Guid and ProjectId.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class Channel : BaseEntity
    {
        public string ChannelName { get; set; }

        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        public int ChannelNumber { get; set; }
    }
}
