/*
 * Names a segment within a project and plant, with a Guid link to a typical segment.
 */
using System;


namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Segment
    {
        public Guid SegmentGuid { get; set; }

        public Guid ProjectID { get; set; }

        public Guid PlantID { get; set; }

        public string SegmentName { get; set; }

        public Guid TypicalSegmentGuid { get; set; }
    }
}
