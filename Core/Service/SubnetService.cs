/*
 * Returns one page of a project's subnets, as id and name, in ascending id order.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The project's subnets in the database.
    /// </summary>
    public class SubnetService : RepositoryService<Subnet>, ISubnetService
    {
        public IEnumerable<SubnetCoreModel> GetSubnetsByProjectIdPaged(int projectId, int page, int pageSize)
        {
            // Pages start at 0, so page 2 with pageSize 10 skips 20 rows and returns rows 21 to
            // 30. All of the project's rows are loaded and paged in memory.
            return GetByProject(projectId)
                .OrderBy(x => x.Id)
                .Skip(page * pageSize)
                .Take(pageSize)
                .Select(x => new SubnetCoreModel { Id = x.Id, SubnetName = x.SubnetName })
                .ToList();
        }
    }
}
