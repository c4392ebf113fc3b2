/*
 * Describes a project by Guid, name and description, with a typed commissioning status that
 * defaults to NotStarted and a changeset count.
 */
using System;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Project
    {
        public Guid ProjectGuid { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public CommissioningStatus CommissioningStatus { get; set; }

        public int NumberOfChangesets { get; set; }
    }
}
