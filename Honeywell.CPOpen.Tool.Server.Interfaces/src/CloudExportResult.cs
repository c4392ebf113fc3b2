/*
 * Carries a project id with its version given both as a Guid and as an int id.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync
{
    public class CloudExportResult
    {        
        public Guid ProjectVersionUniqueId { get; set; }


        public int ProjectVersionId { get; set; }

        public Guid ProjectId { get; set; }
    }
}
