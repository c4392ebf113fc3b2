/*
 * Records one functional checkout result linked by Guid to an SOO, plant and segment, with a
 * status id, a comment, and the tester and test time as strings.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class FunctionalCheckoutHistory
    {
        public Guid TestHistoryGuid { get; set; }

        public Guid ProjectId { get; set; }

        public int CheckoutStatusId { get; set; }

        public Guid SOOId { get; set; }

        public string Comment { get; set; }

        public string TestedOn { get; set; }

        public string TestedBy { get; set; }

        public Guid PlantID { get; set; }

        public Guid SegmentID { get; set; }
    }
}
