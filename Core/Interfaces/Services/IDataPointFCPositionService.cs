using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The functional checkout positions of a plant's points and parameters: whether each is pinned.
    /// </summary>
    public interface IDataPointFCPositionService
    {
        /// <summary>
        /// The ids of the pinned data points (or, with parameters, the pinned parameter points) in the position.
        /// </summary>
        ISet<int> GetPinnedIds(int plantId, int controllerId, PositionType positionType, bool parameters);

        /// <summary>
        /// Pins or unpins a data point or a parameter point in the position; false when it could not be saved.
        /// </summary>
        bool UpdatePinStatus(int plantId, int controllerId, int projectId, int? dataPointId, int? parameterPointId, PositionType positionType, bool isPinned);
    }
}
