/*
 * Reads which points of a plant's controller are pinned in an input or output position, and
 * records a pin change by updating the matching row or inserting a new one. Data points and
 * parameter points share the table; the two are told apart by which of the two nullable id columns
 * is read.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The functional checkout positions in the database: one row for each pinned or unpinned point of a plant
    /// in a position. They are kept on the device only (no change tracking).
    /// </summary>
    public class DataPointFCPositionService : RepositoryService<DataPointFCPosition>, IDataPointFCPositionService
    {
        public ISet<int> GetPinnedIds(int plantId, int controllerId, PositionType positionType, bool parameters)
        {
            // IsPinned is an int, and any nonzero value counts as pinned. The parameters flag
            // chooses the parameter point or the data point id column, and rows where that column
            // is null are skipped.
            return new HashSet<int>(GetPositions(plantId, controllerId, positionType).Where(x => x.IsPinned != 0)
                .Select(x => parameters ? x.ParameterPointId : x.DataPointId).Where(x => x.HasValue).Select(x => x.Value));
        }

        public bool UpdatePinStatus(int plantId, int controllerId, int projectId, int? dataPointId, int? parameterPointId, PositionType positionType, bool isPinned)
        {
            // Both nullable ids must equal the row's, with null matching null, so a row kept for a
            // data point is not matched when a parameter point is asked for.
            var position = GetPositions(plantId, controllerId, positionType).FirstOrDefault(x => x.DataPointId == dataPointId && x.ParameterPointId == parameterPointId);
            if (position != null)
            {
                position.IsPinned = isPinned ? 1 : 0;
                return Query().Update(position, null) == DatabaseOperationResult.Success;
            }

            // No row exists yet, so even an unpin creates one, with IsPinned set to 0.
            position = new DataPointFCPosition
            {
                ProjectId = projectId,
                PlantId = plantId,
                ControllerId = controllerId,
                DataPointId = dataPointId,
                ParameterPointId = parameterPointId,
                PositionType = (int)positionType,
                IsPinned = isPinned ? 1 : 0
            };
            return Query().Insert(position, false).OperationResult == 1;
        }

        private List<DataPointFCPosition> GetPositions(int plantId, int controllerId, PositionType positionType)
        {
            var type = (int)positionType;
            return Query().Where(x => x.PlantId == plantId && x.ControllerId == controllerId && x.PositionType == type).ToList();
        }
    }
}
