/*
 * Reads parameter points by id into ParameterPointCoreModel objects ordered by Id. It also changes
 * one parameter point's default value through the repository, passing Update both the changed row
 * and a separately fetched row from before the change.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The parameter points of the project in the database.
    /// </summary>
    public class ParameterPointService : RepositoryService<ParameterPoint>, IParameterPointService
    {
        public IEnumerable<ParameterPointCoreModel> GetByIds(IEnumerable<int> parameterPointIds)
        {
            var ids = new HashSet<int>(parameterPointIds);
            // Loads the whole table and filters in memory. Ids without a row are left out, and
            // repeated ids give one model.
            return Query().ToList().Where(x => ids.Contains(x.Id)).OrderBy(x => x.Id).Select(x => new ParameterPointCoreModel
            {
                Id = x.Id,
                ControllerId = x.ControllerId,
                PlantId = x.PlantId,
                Name = x.Name,
                Description = x.Description,
                Unit = x.Unit,
                DefaultValue = x.DefaultValue,
                InstanceId = x.InstanceId
            }).ToList();
        }

        public bool UpdateDefaultValue(int parameterPointId, float defaultValue)
        {
            var repository = Query();
            var parameterPoint = repository.Get(parameterPointId);
            if (parameterPoint == null)
            {
                // An unknown id returns false and writes nothing.
                return false;
            }

            // Fetched again to serve as the old row that is passed to Update together with the
            // changed one.
            var oldParameterPoint = repository.Get(parameterPointId);
            parameterPoint.DefaultValue = defaultValue;
            // Returns true only when Update reports DatabaseOperationResult.Success.
            return repository.Update(parameterPoint, oldParameterPoint) == DatabaseOperationResult.Success;
        }
    }
}
