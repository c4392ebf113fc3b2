using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The data points of the project in the database.
    /// </summary>
    public interface IDataPointService
    {
        /// <summary>
        /// The visible points of a controller, by id.
        /// </summary>
        IEnumerable<DataPointCoreModel> GetByControllerId(int controllerId);

        /// <summary>
        /// The points with the given ids, by id.
        /// </summary>
        IEnumerable<DataPointCoreModel> GetByIds(IEnumerable<int> dataPointIds);
    }
}
