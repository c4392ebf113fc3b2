using System.Collections.Generic;

namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The network tree of a selection: plant controllers, their channels and the unitary controllers on them.
    /// </summary>
    public class NetworkCoreModel
    {
        public List<ControllerCoreModel> ListOfPlantControllerCoreModels { get; set; }

        public List<ChannelCoreModel> ListOfChannelCoreModels { get; set; }

        public List<ControllerCoreModel> ListOfUnitaryControllers { get; set; }
    }
}
