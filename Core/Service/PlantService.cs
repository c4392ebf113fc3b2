/*
 * Maps plant ids to plant names. It loads every plant row, keeps those whose id was requested and
 * returns id and name pairs ordered by id, leaving out unknown ids.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The plants of the project in the database.
    /// </summary>
    public class PlantService : RepositoryService<Plant>, IPlantService
    {
        public IEnumerable<KeyValuePair<int, string>> GetPlantNames(IEnumerable<int> plantIds)
        {
            var ids = new HashSet<int>(plantIds);
            return Query().ToList().Where(x => ids.Contains(x.Id)).OrderBy(x => x.Id)
                .Select(x => new KeyValuePair<int, string>(x.Id, x.PlantName)).ToList();
        }
    }
}
