/*
 * Links one test history record to one reason by their Guids, under its own mapping Guid and a
 * project.
 */
using System;


namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class FunctionalCheckoutReasonMapper
    {  
        public Guid HistoryReasonMappingGuid { get; set; }

        public Guid ProjectId { get; set; }

        public Guid TestHistoryId { get; set; }

        public Guid ReasonId { get; set; }
    }
}
