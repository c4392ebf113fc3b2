/*
 * Places a numbered board of an int type on a controller and channel, all linked by Guid within a
 * project.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Board
    {
        public Guid BoardGuid { get; set; }

        public Guid ControllerId { get; set; }

        public int BoardNumber { get; set; }

        public int BoardType { get; set; }

        public Guid ChannelId { get; set; }

        public Guid ProjectGuid { get; set; }
    }
}
