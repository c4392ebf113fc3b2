/*
 * Binds a point to a numbered pin on a board, by Guid, with an int state sequence, within a
 * project.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class PinPointBinding
    {
        public Guid PinPointBindingGuid { get; set; }

        public Guid BoardId { get; set; }

        public int PinNumber { get; set; }

        public Guid PointId { get; set; }

        public int StateSequence { get; set; }

        public Guid ProjectGuid { get; set; }
    }
}
