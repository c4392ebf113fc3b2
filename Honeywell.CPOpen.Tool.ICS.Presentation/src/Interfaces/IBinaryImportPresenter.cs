using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Supplies the subnet and controller lists that the binary import screens need.
    /// </summary>
    public interface IBinaryImportPresenter
    {
        /// <summary>
        /// Get all subnets under specific project
        /// </summary>
        /// <param name="projectId">projectId</param>
        /// <returns>list of SubnetCoreModel</returns>
        IList<SubnetCoreModel> GetAllSubnetsInProject(int projectId);

        /// <summary>
        /// Get all controllers of a project
        /// </summary>
        IList<ControllerViewModel> GetAllPlantControllersOfProject(int projectId);

        /// <summary>
        /// Get all controllers of a specific subnet
        /// </summary>
        /// <param name="subnetId">subnetId</param>
        /// <param name="projectId">projectId</param>
        /// <returns>list of all related controller view models</returns>
        IList<ControllerViewModel> GetAllPlantControllersOfSubnet(int subnetId, int projectId);

        /// <summary>
        /// Gets controllers with channeldata
        /// </summary>
        IList<PlantControllerWithChannelDataViewModel> GetPlantControllersWithChannelData(int projectId, int subnetId, int plantControllerId);
    }
}
