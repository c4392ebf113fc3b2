/*
 * Keeps a float default value for the data point DataPointId.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class AnalogFlag
    {
        public Guid DataPointId { get; set; }

        public float DefaultValue { get; set; }
    }
}
