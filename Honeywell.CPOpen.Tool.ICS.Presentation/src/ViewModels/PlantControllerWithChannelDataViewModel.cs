namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using System.Collections.Generic;

    /// <summary>
    /// Root of the channel tree for one plant controller.
    /// </summary>
    public class PlantControllerWithChannelDataViewModel
    {
        /// <summary>
        /// PlantController holds the data for the plant controller.
        /// </summary>
        public ControllerViewModel PlantController { get; set; }

        /// <summary>
        /// ListOfChannelsWithUnitaryControllers holds the list in the tree structure. Here, we define the hierarchary of the channels and the unitary controllers under it.
        /// </summary>
        public List<ChannelDataWithListOfUnitaryControllersViewModel> ListOfChannelsWithUnitaryControllers { get; set; }

        public PlantControllerWithChannelDataViewModel()
        {
            // Starts as an empty list so channel nodes can be added at once.
            ListOfChannelsWithUnitaryControllers = new List<ChannelDataWithListOfUnitaryControllersViewModel>();
        }
    }
}
