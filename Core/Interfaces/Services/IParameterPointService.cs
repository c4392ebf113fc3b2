using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The parameter points of the project in the database.
    /// </summary>
    public interface IParameterPointService
    {
        /// <summary>
        /// The parameter points with the given ids, by id.
        /// </summary>
        IEnumerable<ParameterPointCoreModel> GetByIds(IEnumerable<int> parameterPointIds);

        /// <summary>
        /// Saves a parameter point's default value (a tracked change); false when it could not be saved.
        /// </summary>
        bool UpdateDefaultValue(int parameterPointId, float defaultValue);
    }
}
