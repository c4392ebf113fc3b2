namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CpOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
    using Honeywell.CPOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Presentation.ViewModels;
    using TimeProvider = Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.TimeProvider;

    /// <summary>
    /// Binary Import Presenter class
    /// </summary>
    public class BinaryImportPresenter : Interfaces.IBinaryImportPresenter
    {
        /// <summary>
        /// Controller Service object
        /// </summary>
        private readonly IControllerService _controllerService;

        /// <summary>
        /// Subnet service object
        /// </summary>
        private readonly ISubnetService _subnetService;

        /// <summary>
        /// coordinator object
        /// </summary>
        private readonly IControllerSummaryCoordinator _controllerSummaryCoordinator;

        /// <summary>
        /// object for locking
        /// </summary>
        private static readonly object LockForObject = new object();

        /// <summary>
        /// Dictionary of discovered controllers
        /// </summary>
        private readonly Dictionary<int, ControllerViewModel> _discoveredControllerMap;

        /// <summary>
        /// List of controller view models collected while building channel data
        /// </summary>
        private List<ControllerViewModel> _listOfControllerViewModels;

        /// <summary>
        /// List of Core Subnet models
        /// </summary>
        private List<SubnetCoreModel> _allSubnetCoreModels;

        /// <summary>
        /// List of available controllers
        /// </summary>
        private List<ControllerViewModel> _allPlantControllerViewModels;

        /// <summary>
        /// List of channel whose data is to be updated
        /// </summary>
        private List<PlantControllerWithChannelDataViewModel> _listOfPlantControllerWithChannelDataViewModels;

        /// <summary>
        /// Event for updating UI which is fired from background thread
        /// </summary>
        public event EventHandler<EventArgs<int>> IamResponseReceived;

        /// <summary>
        /// Event to ask UI to update its state to ready to update controller status
        /// </summary>
        public event EventHandler RaiseEventToUpdateUi;

        /// <summary>
        /// Constructor to initialize fields
        /// </summary>
        /// <param name="controllerSummaryCoordinator">coordinator object</param>
        /// <param name="subnetService">subnet service object</param>
        /// <param name="controllerService">controller service object</param>
        public BinaryImportPresenter(IControllerSummaryCoordinator controllerSummaryCoordinator, ISubnetService subnetService, IControllerService controllerService)
        {
            _controllerSummaryCoordinator = controllerSummaryCoordinator;
            _subnetService = subnetService;
            _controllerService = controllerService;

            // Filled nowhere in this class. It lives only as long as this presenter.
            _discoveredControllerMap = new Dictionary<int, ControllerViewModel>();
        }

        /// <summary>
        /// Gets all plant controllers list which belongs to project
        /// </summary>
        /// <param name="projectId">Project id</param>
        /// <returns>List of controllers</returns>
        public IList<ControllerViewModel> GetAllPlantControllersOfProject(int projectId)
        {
            try
            {
                // Get all controller having plant top as -1
                var allPlantControllerIds = new List<int>();
                // -1 is sent as the plant controller id, which selects controllers that have no
                // parent plant controller, meaning the top-level plant controllers.
                allPlantControllerIds.Add(-1);

                return _controllerService.GetFiltered(new ControllerSearchParameters { ProjectId = projectId, PlantControllerIds = allPlantControllerIds })
                                       .ToList().Select(c => new ControllerViewModel(c)).ToList();
            }
            catch (BaseException)
            {
                // A BaseException already carries a user-readable message, so it is passed up
                // unchanged and not logged again.
                throw;
            }
            catch (Exception ex)
            {
                // Other exceptions are logged together with the project id and stack trace. They
                // are then wrapped, keeping the original message and inner exception and adding
                // text the user can read.
                Logger.Fatal(
                           "NetworkView",
                           () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", ex.Message, projectId, ex.StackTrace, TimeProvider.GetCurrentTime()));

                // The original exception's InnerException is passed on, not the exception itself,
                // so its own stack trace survives only in the log above.
                throw new BaseException(
                    ex.Message,
                    ex.InnerException,
                    "Failed to get all plant controller.Try again later.");
            }
        }

        /// <summary>
        /// Gets all subnet inside project
        /// </summary>
        /// <param name="projectId">Project id</param>
        /// <returns>List of subnets</returns>
        public IList<SubnetCoreModel> GetAllSubnetsInProject(int projectId)
        {
            try
            {
                // Asks for page 0 with int.MaxValue as the page size, so that all subnets come
                // back in one page.
                return _subnetService.GetSubnetsByProjectIdPaged(projectId, 0, int.MaxValue).ToList();
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal(
                           "NetworkView",
                           () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", ex.Message, projectId, ex.StackTrace, TimeProvider.GetCurrentTime()));

                // The user message names controllers of the subnet, even though this method loads
                // subnets.
                throw new BaseException(
                    ex.Message,
                    ex.InnerException,
                    "Failed to get all controllers of the subnet.Try again later.");
            }
        }

        /// <summary>
        /// Gets all plant controllers of project and subnet
        /// </summary>
        /// <param name="subnetId">Subnet id</param>
        /// <param name="projectId">Project id</param>
        /// <returns>List of controllers</returns>
        public IList<ControllerViewModel> GetAllPlantControllersOfSubnet(int subnetId, int projectId)
        {
            try
            {
                // This filter has no PlantControllerIds, so it returns every controller in the
                // subnet. The result also replaces _allPlantControllerViewModels.
                var controllers =  _controllerService.GetFiltered(new ControllerSearchParameters { SubnetIds = new List<int?> { subnetId }, ProjectId = projectId }).ToList();

                _allPlantControllerViewModels = controllers.Select(c => new ControllerViewModel(c)).ToList();

                return _allPlantControllerViewModels;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal(
                           "NetworkView",
                           () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", ex.Message, projectId, ex.StackTrace, TimeProvider.GetCurrentTime()));

                throw new BaseException(
                    ex.Message,
                    ex.InnerException,
                    "Failed to get all plant controller.Try again later.");
            }
        }

        /// <summary>
        /// Gets network-tree view model
        /// </summary>
        /// <param name="projectId">Project id</param>
        /// <param name="subnetId">Subnet id</param>
        /// <param name="plantControllerId">Plant controller id</param>
        /// <returns>Network tree view model</returns>
        public IList<PlantControllerWithChannelDataViewModel> GetPlantControllersWithChannelData(int projectId, int subnetId, int plantControllerId)
        {
            try
            {
                Logger.Debug("NetworkView", () => "NetworkPresenter : GetPlantControllersWithChannelData : Start " + TimeProvider.GetCurrentTime());

                // This is rebuilt on every call and then filled by
                // ConvertControllerCoreModelToViewModel with the unitary and plant controllers of
                // each plant controller that has channels.
                _listOfControllerViewModels = new List<ControllerViewModel>();                

                // The subnet list is loaded again on every call, so each call sees its own project's
                // subnets.
                _allSubnetCoreModels = GetAllSubnetsInProject(projectId).ToList();

                // This is also loaded on every call: a subnetId of -1 loads the project's
                // top-level plant controllers, and any other value loads that subnet's controllers.
                _allPlantControllerViewModels = (subnetId == -1) ? GetAllPlantControllersOfProject(projectId).ToList() : GetAllPlantControllersOfSubnet(subnetId, projectId).ToList();

                // A subnetId of -1 means every subnet of the project. For example, if the project
                // has subnets 3 and 7, the coordinator receives {3, 7}. For any other value it
                // receives that subnet alone.
                var subnetIds = (subnetId != -1) ? new List<int?> { subnetId } : _allSubnetCoreModels.Select(subnet => (int?)subnet.Id).ToList();

                // A plantControllerId of -1 means every cached plant controller. For any other
                // value, only that id is requested, whether or not it is in the cache.
                var plantControllerIds = (plantControllerId != -1) ? new List<int> { plantControllerId } : _allPlantControllerViewModels.Select(controller => controller.ControllerId).ToList();

                var networkCoreModel = _controllerSummaryCoordinator.GetNetworkViewData(projectId, subnetIds, plantControllerIds);

                var listOfPlantControllersWithChannelData = GetPlantControllerWithChannelDataViewModel(networkCoreModel);                

                Logger.Debug("NetworkView", () => "NetworkPresenter : GetPlantControllersWithChannelData : End " + TimeProvider.GetCurrentTime());

                return listOfPlantControllersWithChannelData;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal(
                           "NetworkView",
                           () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", ex.Message, projectId, ex.StackTrace, TimeProvider.GetCurrentTime()));

                throw new BaseException(
                    ex.Message,
                    ex.InnerException,
                    "Failed to get all controllers with channel data.Try again later");
            }
        }

        /// <summary>
        /// Converts CoreModel network tree object to view model
        /// </summary>
        /// <param name="networkCoreModel">CoreModel object</param>
        /// <returns>View model object</returns>
        private IList<PlantControllerWithChannelDataViewModel> GetPlantControllerWithChannelDataViewModel(NetworkCoreModel networkCoreModel)
        {
            var controllerCoreModels = networkCoreModel.ListOfPlantControllerCoreModels;
            // A new list replaces the old one on every call. The output keeps the order of
            // ListOfPlantControllerCoreModels, with exactly one entry per plant controller.
            _listOfPlantControllerWithChannelDataViewModels = new List<PlantControllerWithChannelDataViewModel>();

            for (var index = 0; index < controllerCoreModels.Count; index++)
            {
                var plantControllerWithChannelDataViewModel = ConvertControllerCoreModelToViewModel(networkCoreModel, controllerCoreModels.ElementAtOrDefault(index));
                _listOfPlantControllerWithChannelDataViewModels.Add(plantControllerWithChannelDataViewModel);
            }

            return _listOfPlantControllerWithChannelDataViewModels;
        }

        /// <summary>
        /// Convert core model to view model
        /// </summary>
        /// <param name="networkCoreModel">Network core model</param>
        /// <param name="plantController">Controller core model</param>
        /// <returns>Plant controller with its channel data</returns>
        private PlantControllerWithChannelDataViewModel ConvertControllerCoreModelToViewModel(NetworkCoreModel networkCoreModel, ControllerCoreModel plantController)
        {
            // Throws NullReferenceException when the network data holds a null entry at this
            // position; the caller turns that into a BaseException with the "channel data"
            // message.
            var plantControllerId = plantController.Id;

            // Channels are matched to their plant controller by ControllerId.
            var channelCoreModels =
                networkCoreModel.ListOfChannelCoreModels.Where(channel => channel.ControllerId == plantControllerId).ToList();

            // A plant controller with no channels still gets one row holding an empty
            // ChannelCoreModel, so the screen can list it. Such controllers are not added to
            // _listOfControllerViewModels.
            if (channelCoreModels.Count() == 0)
            {
                var plantControllerWithChannelData = new PlantControllerWithChannelDataViewModel
                {
                    PlantController = new ControllerViewModel(plantController),
                    ListOfChannelsWithUnitaryControllers = new List<ChannelDataWithListOfUnitaryControllersViewModel>
                                                               {
                                                                   new ChannelDataWithListOfUnitaryControllersViewModel
                                                                       {
                                                                           ChannelCoreModel =
                                                                               new ChannelCoreModel(),
                                                                           PlantControllerViewModel =
                                                                               new ControllerViewModel(
                                                                               plantController)
                                                                       }
                                                               }
                };

                return plantControllerWithChannelData;
            }

            // Unitary controllers are matched by PlantControllerId. If one has a ChannelId that
            // matches none of this controller's channels, it is converted but appears in no
            // channel row.
            var unitaryControllersViewModels =
                     networkCoreModel.ListOfUnitaryControllers.Where(uc => uc.PlantControllerId == plantControllerId).ToList();

            var unitaryControllerViewModels =
                unitaryControllersViewModels.Select(c => new ControllerViewModel(c)).ToList();

            var channelDataWithUnitaryControllersViewModels = FillChannelDataWithUnitaryControllers(channelCoreModels, unitaryControllerViewModels);
            // Only the first channel row carries the plant controller view model; later rows leave
            // it unset. First() cannot throw here, because the list has one row per channel and at
            // least one channel was found above.
            channelDataWithUnitaryControllersViewModels.First().PlantControllerViewModel = new ControllerViewModel(plantController);

            var plantControllerWithChannelDataViewModel = new PlantControllerWithChannelDataViewModel
                                                              {
                                                                  PlantController =
                                                                      new ControllerViewModel(plantController),
                                                                  ListOfChannelsWithUnitaryControllers =
                                                                      channelDataWithUnitaryControllersViewModels
                                                              };

            // The lock is static, so it is shared by every presenter instance, not just this one.
            // It guards only these two additions; _listOfControllerViewModels is replaced without
            // the lock at the start of each GetPlantControllersWithChannelData call.
            lock (LockForObject)
            {
                _listOfControllerViewModels.AddRange(unitaryControllerViewModels);
                _listOfControllerViewModels.Add(new ControllerViewModel(plantController));
            }

            return plantControllerWithChannelDataViewModel;
        }

        /// <summary>
        /// Fill view model object
        /// </summary>
        /// <param name="channelViewModels">view model of channel</param>
        /// <param name="unitaryControllerViewModels">View model of unitary controller</param>
        /// <returns>View model instance</returns>
        private static List<ChannelDataWithListOfUnitaryControllersViewModel> FillChannelDataWithUnitaryControllers(List<ChannelCoreModel> channelViewModels, List<ControllerViewModel> unitaryControllerViewModels)
        {
            var channelWithUcList = new List<ChannelDataWithListOfUnitaryControllersViewModel>();

            foreach (var channelViewModel in channelViewModels)
            {
                var channelId = channelViewModel.Id;

                var controllerWithChannelData = new ChannelDataWithListOfUnitaryControllersViewModel
                                                    {
                                                        ChannelCoreModel = channelViewModel,
                                                        UnitaryControllerList =
                                                            unitaryControllerViewModels.Where(
                                                                c => c.ChannelId == channelId).ToList()
                                                    };

                channelWithUcList.Add(controllerWithChannelData);
            }

            return channelWithUcList;
        }
    }
}
