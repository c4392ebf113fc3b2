/*
 * A numbered, named channel on one controller, linked to its controller and project by Guid.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Channel
    {
        public Guid ChannelGuid { get; set; }

        public string ChannelName { get; set; }

        public Guid ControllerId { get; set; }

        public Guid ProjectGuid { get; set; }

        public int ChannelNumber { get; set; }
    }
}
