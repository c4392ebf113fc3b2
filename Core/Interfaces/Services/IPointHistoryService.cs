using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The recorded checkout tests of points.
    /// </summary>
    public interface IPointHistoryService
    {
        /// <summary>
        /// The point's test records of the checkout type with their reasons, the newest first.
        /// </summary>
        List<PointTestRecord> GetPointTestHistory(int pointId, CheckoutType checkoutType);

        /// <summary>
        /// Adds a test record with its reasons to the point's history; returns its id (0 when not stored).
        /// </summary>
        int AddPointTestRecord(int pointId, int projectId, PointTestRecord record);
    }
}
