/*
 * Pairs the status of a write with the entity property it concerns.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model
{
    public class WriteResult
    {
        public WriteStatus WriteStatusData { get; set; }

        public EntityPropertyModel EntityPropertyModel { get; set; }
    }
}
