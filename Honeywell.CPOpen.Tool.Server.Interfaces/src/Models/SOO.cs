/*
 * Describes one SOO entry in a project's plant and segment, with a display sequence, a text, a
 * library option id and an IsDeleted flag.
 */
using System;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class SOO
    {
        public Guid SOOID { get; set; }

        public Guid ProjectID { get; set; }

        public Guid SegmentID { get; set; }

        public int DisplaySequence { get; set; }

        public Guid PlantID { get; set; }

        public string TextLang1 { get; set; }

        public string LibOptionId { get; set; }

        public Boolean IsDeleted { get; set; }

    }
}
