/*
 * Loads data points for a controller or for a set of ids and copies each row into a
 * DataPointCoreModel through ToCoreModel. Both queries return their results in ascending Id order.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The data points of the project in the database.
    /// </summary>
    public class DataPointService : RepositoryService<DataPoint>, IDataPointService
    {
        public IEnumerable<DataPointCoreModel> GetByControllerId(int controllerId)
        {
            // Only rows with a nonzero IsVisible are kept. The repository result is materialized
            // first, so the sorting and mapping run in memory.
            return Query().Where(x => x.ControllerId == controllerId && x.IsVisible != 0).ToList()
                .OrderBy(x => x.Id).Select(ToCoreModel).ToList();
        }

        public IEnumerable<DataPointCoreModel> GetByIds(IEnumerable<int> dataPointIds)
        {
            var ids = new HashSet<int>(dataPointIds);
            // Every row of the table is loaded and then matched against the id set. Ids with no
            // row are absent from the result, and an id given twice still yields one model. A null
            // id list makes the HashSet constructor throw.
            return Query().ToList().Where(x => ids.Contains(x.Id)).OrderBy(x => x.Id).Select(ToCoreModel).ToList();
        }

        private static DataPointCoreModel ToCoreModel(DataPoint dataPoint)
        {
            return new DataPointCoreModel
            {
                Id = dataPoint.Id,
                DataPointName = dataPoint.DataPointName,
                PointDescription = dataPoint.PointDescription,
                InstanceId = dataPoint.InstanceId,
                PointTypeId = dataPoint.PointTypeId,
                PlantId = dataPoint.PlantId,
                ControllerId = dataPoint.ControllerId,
                PointStatusId = dataPoint.PointStatusId,
                WiringStatusId = dataPoint.WiringStatusId,
                EngineeringUnit = dataPoint.EngineeringUnit,
                StateText = dataPoint.StateText
            };
        }
    }
}
