using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The project's subnets in the database.
    /// </summary>
    public interface ISubnetService
    {
        /// <summary>
        /// One page of the project's subnets, in id order.
        /// </summary>
        IEnumerable<SubnetCoreModel> GetSubnetsByProjectIdPaged(int projectId, int page, int pageSize);
    }
}
