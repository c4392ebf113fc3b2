/*
 * Stores one reason description under its own Guid, scoped to a project by ProjectId.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class CheckoutReasons
    {  
        public Guid ReasonGuid { get; set; }

        public string ReasonDescription { get; set; }

        public Guid ProjectId { get; set; }
    }
}
