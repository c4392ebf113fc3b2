using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// Which reasons were given for a recorded test.
    /// </summary>
    public interface IHistoryReasonMapperService
    {
        /// <summary>
        /// The reasons of a test record.
        /// </summary>
        List<PointCheckoutReasons> GetReasons(int testHistoryId);

        /// <summary>
        /// Records the reasons given for a test record.
        /// </summary>
        void AddReasons(int testHistoryId, int projectId, IEnumerable<int> reasonIds);
    }
}
