/*
 * Reads the project's controllers from the database as ControllerCoreModel, filters them for
 * searches, counts them by kind, and records the mapping or unmapping of a scanned device. Plant
 * and unitary controllers share one table and are told apart by
 * ControllerTypeUtility.IsPlantController on the type id. Every write goes through Change, which
 * reads the stored row, applies an edit and hands the row with its earlier state to Update.
 * ToCoreModel does not set IsOnline, so it starts false.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The project's controllers in the database; mapping changes are change-tracked for sync.
    /// </summary>
    public class ControllerService : RepositoryService<Controller>, IControllerService
    {
        /// <summary>
        /// The plant controllers are asked for with this id in <see cref="ControllerSearchParameters.PlantControllerIds"/>.
        /// </summary>
        private const int AllPlantControllers = -1;

        /// <summary>
        /// Each filter that is set narrows the result further, so the filters combine as AND. A
        /// null list skips its filter, while an empty list matches nothing.
        /// </summary>
        public IEnumerable<ControllerCoreModel> GetFiltered(ControllerSearchParameters searchParameters)
        {
            IEnumerable<Controller> controllers = searchParameters.ProjectId != 0
                ? GetByProject(searchParameters.ProjectId)
                : Query().ToList();
            if (searchParameters.ControllerIds != null)
            {
                controllers = controllers.Where(x => searchParameters.ControllerIds.Contains(x.Id));
            }

            if (searchParameters.SubnetIds != null)
            {
                // SubnetIds holds nullable ids, so putting null in the list keeps the controllers
                // that have no subnet.
                controllers = controllers.Where(x => searchParameters.SubnetIds.Contains(x.SubnetId));
            }

            if (searchParameters.PlantControllerIds != null)
            {
                var plantControllerIds = searchParameters.PlantControllerIds;
                // Example: {-1} keeps only plant controllers. {5, 7} keeps the unitary controllers
                // whose PlantControllerId is 5 or 7 and drops the plant controllers themselves.
                // {-1, 5} acts as {-1}, because the -1 check is tested first.
                controllers = controllers.Where(x => plantControllerIds.Contains(AllPlantControllers)
                    ? ControllerTypeUtility.IsPlantController(x.ControllerTypeId)
                    : plantControllerIds.Contains(x.PlantControllerId) && !ControllerTypeUtility.IsPlantController(x.ControllerTypeId));
            }

            if (searchParameters.ExcludeControllerType != 0)
            {
                controllers = controllers.Where(x => x.ControllerTypeId != searchParameters.ExcludeControllerType);
            }

            // Sorting by id makes repeated searches list the controllers in the same order.
            return controllers.OrderBy(x => x.Id).Select(ToCoreModel).ToList();
        }

        public ControllerCoreModel GetById(int controllerId)
        {
            var controller = Query().Get(controllerId);
            return controller == null ? null : ToCoreModel(controller);
        }

        /// <summary>
        /// Sets the scanned unique id and the device instance in one tracked update. Unlike
        /// UnmapController, it returns no result.
        /// </summary>
        public void MapOrUpdateControllerWithBarCodeScannedUniqueID(int controllerId, string uniqueId, int mappedDeviceInstance)
        {
            Change(controllerId, controller =>
            {
                controller.UniqueId = uniqueId;
                controller.MappedDeviceInstance = mappedDeviceInstance;
            });
        }

        /// <summary>
        /// Returns false when the controller is missing or the update fails. The unique id is kept
        /// unless resetUid is true.
        /// </summary>
        public bool UnmapController(int controllerId, bool resetUid)
        {
            return Change(controllerId, controller =>
            {
                controller.MappedDeviceInstance = 0;
                if (resetUid)
                {
                    controller.UniqueId = string.Empty;
                }
            });
        }

        public bool IsControllerDuplicate(string uniqueId, int mappedDeviceInstance, int projectId, out int controllerId)
        {
            // A null or empty uniqueId never matches, and neither does a device instance of 0;
            // otherwise the first controller matching either value counts. Example: a null
            // uniqueId with instance 12 matches only a controller mapped to instance 12.
            var duplicate = GetByProject(projectId).FirstOrDefault(x =>
                (!string.IsNullOrEmpty(uniqueId) && x.UniqueId == uniqueId) ||
                (mappedDeviceInstance != 0 && x.MappedDeviceInstance == mappedDeviceInstance));
            controllerId = duplicate == null ? 0 : duplicate.Id;
            return duplicate != null;
        }

        public int GetTotalControllersCount(int projectId)
        {
            // Counts plant and unitary controllers alike.
            return Query().Count(x => x.ProjectId == projectId);
        }

        public int GetUnitaryControllersCount(int projectId)
        {
            // Every controller that is not a plant controller counts as unitary.
            return GetByProject(projectId).Count(x => !ControllerTypeUtility.IsPlantController(x.ControllerTypeId));
        }

        public int GetPlantControllersCount(int projectId)
        {
            return GetByProject(projectId).Count(x => ControllerTypeUtility.IsPlantController(x.ControllerTypeId));
        }

        /// <summary>
        /// Applies the change to the stored controller and saves it with its old state, so that the change is tracked.
        /// </summary>
        private bool Change(int controllerId, System.Action<Controller> change)
        {
            var repository = Query();
            var controller = repository.Get(controllerId);
            if (controller == null)
            {
                // A missing id changes nothing and reports false.
                return false;
            }

            // This second read happens before the edit runs, so Update receives the earlier state
            // alongside the edited row.
            var oldController = repository.Get(controllerId);
            change(controller);
            return repository.Update(controller, oldController) == DatabaseOperationResult.Success;
        }

        private static ControllerCoreModel ToCoreModel(Controller controller)
        {
            return new ControllerCoreModel
            {
                Id = controller.Id,
                ProjectId = controller.ProjectId,
                Guid = controller.Guid,
                ControllerName = controller.ControllerName,
                ControllerDescription = controller.ControllerDescription,
                ControllerTypeId = controller.ControllerTypeId,
                InstanceNumber = controller.InstanceNumber,
                UniqueId = controller.UniqueId,
                IpAddress = controller.IpAddress,
                LastBinaryGenerated = controller.LastBinaryGenerated,
                LastBinaryGeneratedSize = controller.LastBinaryGeneratedSize,
                PlantControllerId = controller.PlantControllerId,
                ChannelId = controller.ChannelId,
                SubnetId = controller.SubnetId,
                PointCheckoutPercentage = controller.PointCheckoutPercentage,
                WiringCheckoutPercentage = controller.WiringCheckoutPercentage,
                FunctionalCheckoutPercentage = controller.FunctionalCheckoutPercentage,
                MappedDeviceInstance = controller.MappedDeviceInstance,
                InstallationStatus = controller.InstallationStatus
            };
        }
    }
}
