using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The data point groups of a plant: each output with the inputs and parameters that act on it.
    /// </summary>
    public interface IDataPointGroupService
    {
        /// <summary>
        /// The ids of the output points of the plant on the controller.
        /// </summary>
        IEnumerable<int> GetOutputDataPointIds(int controllerId, int plantId);

        /// <summary>
        /// The ids of the input points of an output.
        /// </summary>
        IEnumerable<int> GetInputDataPointIds(int controllerId, int plantId, int outputDataPointId);

        /// <summary>
        /// The ids of the parameter points of an output.
        /// </summary>
        IEnumerable<int> GetInputParameterPointIds(int controllerId, int plantId, int outputDataPointId);
    }
}
