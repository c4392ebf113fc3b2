using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The project's controllers in the database.
    /// </summary>
    public interface IControllerService
    {
        /// <summary>
        /// The controllers that match every filter of the search.
        /// </summary>
        IEnumerable<ControllerCoreModel> GetFiltered(ControllerSearchParameters searchParameters);

        /// <summary>
        /// The controller with the id, or null.
        /// </summary>
        ControllerCoreModel GetById(int controllerId);

        /// <summary>
        /// Stores the scanned unique id and the device instance the controller is mapped to.
        /// </summary>
        void MapOrUpdateControllerWithBarCodeScannedUniqueID(int controllerId, string uniqueId, int mappedDeviceInstance);

        /// <summary>
        /// Clears the controller's mapped device instance and, when asked, its unique id.
        /// </summary>
        bool UnmapController(int controllerId, bool resetUid);

        /// <summary>
        /// True when another controller of the project already has the unique id or the mapped device instance;
        /// gives that controller's id.
        /// </summary>
        bool IsControllerDuplicate(string uniqueId, int mappedDeviceInstance, int projectId, out int controllerId);

        /// <summary>
        /// The number of controllers in the project.
        /// </summary>
        int GetTotalControllersCount(int projectId);

        /// <summary>
        /// The number of unitary controllers in the project.
        /// </summary>
        int GetUnitaryControllersCount(int projectId);

        /// <summary>
        /// The number of plant controllers in the project.
        /// </summary>
        int GetPlantControllersCount(int projectId);
    }
}
