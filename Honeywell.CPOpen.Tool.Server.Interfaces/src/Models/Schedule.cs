/*
 * Names and describes a schedule owned by one controller within a project, linked by Guid.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Schedule
    {
        public Guid ScheduleId { get; set; }

        public Guid ControllerId { get; set; }

        public Guid ProjectId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
