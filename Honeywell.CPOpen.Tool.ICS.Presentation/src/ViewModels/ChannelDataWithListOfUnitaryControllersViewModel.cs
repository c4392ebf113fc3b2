namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using Honeywell.CpOpen.Tool.ICS.Core.Model;
    using System.Collections.Generic;

    /// <summary>
    /// One channel node in the channel tree view, holding its unitary controllers.
    /// </summary>
    public class ChannelDataWithListOfUnitaryControllersViewModel
    {
        /// <summary>
        /// ChannelCoreModel holds cte_channel table data for a selected plant controller, subsequenty this properties are used to 
        /// create the tree view, holding the data for the tree view.
        /// </summary>
        public ChannelCoreModel ChannelCoreModel { get; set; }

        /// <summary>
        /// UnitaryControllerList hold ControllerViewModel, containing unitary controllers associated to a controller.
        /// </summary>
        public List<ControllerViewModel> UnitaryControllerList { get; set; }

        /// <summary>
        /// PlantControllerViewModel hold the Plant Controller's data.
        /// </summary>
        public ControllerViewModel PlantControllerViewModel { get; set; }

        /// <summary>
        /// ChannelIsChecked is property is used to configure if the channel needs to be displayed as checked or un-checked
        /// while populating the tree in channel view.
        /// </summary>
        public bool ChannelIsChecked { get; set; }

        /// <summary>
        /// ChannelTopIsChecked is property is used to configure if the channel(top level) needs to be displayed as checked or un-checked
        /// while populating the tree in channel view.
        /// </summary>
        public bool ChannelTopIsChecked { get; set; }

        public ChannelDataWithListOfUnitaryControllersViewModel()
        {
            // The list starts empty, so callers can add without a null check; the other references
            // start null.
            UnitaryControllerList = new List<ControllerViewModel>();
        }
    }
}
