/*
 * Keeps an int default value for the data point DataPointId.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class BinaryFlag
    {
        public Guid DataPointId { get; set; }

        public int DefaultValue { get; set; }
    }
}
