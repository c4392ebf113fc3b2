using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The point types whose present value is commanded through a priority array, so that a command can be
    /// relinquished.
    /// </summary>
    public static class PointSummarySupportRelinquishCoreModel
    {
        private static readonly HashSet<DbPointType> Commandable = new HashSet<DbPointType>
        {
            DbPointType.AO, DbPointType.AV, DbPointType.BO, DbPointType.BV, DbPointType.MO, DbPointType.MV
        };

        /// <summary>
        /// Whether points of the type can be relinquished.
        /// </summary>
        public static bool SupportRelinquish(DbPointType pointType)
        {
            return Commandable.Contains(pointType);
        }
    }
}
