/*
 * Names and describes a calendar that belongs to one controller, linked by ControllerId.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class Calendar
    {
        public Guid CalendarId { get; set; }

        public Guid ControllerId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
