/*
 * Links one test history record to one reason, with no project id, unlike
 * FunctionalCheckoutReasonMapper.
 */
using System;


namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class HistoryReasonMapper
    {
        public Guid TestHistoryId { get; set; }

        public Guid ReasonId { get; set; }

        public Guid HistoryReasonMappingGuid { get; set; }
    }
}
