using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The plants of the project in the database.
    /// </summary>
    public interface IPlantService
    {
        /// <summary>
        /// The names of the plants with the given ids, by id.
        /// </summary>
        IEnumerable<KeyValuePair<int, string>> GetPlantNames(IEnumerable<int> plantIds);
    }
}
