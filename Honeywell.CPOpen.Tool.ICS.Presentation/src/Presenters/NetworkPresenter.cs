/*
 * Presents a project's network of plant controllers, with their channels and unitary controllers,
 * to a view, and tracks which of those controllers are online. The
 * GetPlantControllersWithChannelData overloads load subnets and plant controllers and ask the
 * summary coordinator for network data. They build the channel-grouped view models and fill
 * _listOfControllerViewModels, the flat list that the other methods search and update. Discover
 * and the coordinator's IamResponseReceived event set IsOnline on entries of that list, and
 * responding controllers are cached by instance number in _discoveredControllerMap. Most state
 * changes end by raising RaiseEventToUpdateUi. Methods with try blocks rethrow BaseException as is
 * and wrap any other exception in a BaseException carrying a user-facing message.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    /// <summary>
    /// Methods that read _listOfControllerViewModels mostly skip their work while it is null, which
    /// it stays until one of the GetPlantControllersWithChannelData overloads has run.
    /// </summary>
    public class NetworkPresenter : INetworkPresenter
    {
        #region Fields

        private readonly ISubnetService _subnetService;
        private readonly IControllerService _controllerService;
        private readonly IControllerSummaryCoordinator _controllerSummaryCoordinator;
        /// <summary>
        /// Static, so one lock object is shared by every presenter instance; in this class only
        /// Reload locks on it.
        /// </summary>
        private static readonly object LockForObject = new object();
        /// <summary>
        /// Keyed by controller instance number; it holds list entries that have already answered,
        /// so repeat responses skip the list search and the SetRpmFlag call. ClearDiscoveredList
        /// and Reload empty it.
        /// </summary>
        internal readonly ConcurrentDictionary<int, ControllerViewModel> _discoveredControllerMap;
        /// <summary>
        /// Flat list of unitary and plant controller view models, appended to by
        /// ConvertControllerCoreModelToViewModel; each GetPlantControllersWithChannelData call
        /// replaces it with a new empty list before loading.
        /// </summary>
        internal List<ControllerViewModel> _listOfControllerViewModels;
        /// <summary>
        /// Subnets from the most recent GetAllSubnetsInProject call.
        /// </summary>
        internal List<SubnetCoreModel> _allSubnetViewModels;
        /// <summary>
        /// Overwritten by GetAllPlantControllersOfSubnet, and by GetPlantControllersWithChannelData
        /// with either the project-wide or the subnet result.
        /// </summary>
        internal List<ControllerViewModel> _allPlantControllerViewModels;
        /// <summary>
        /// The list most recently returned by GetPlantControllerWithChannelDataViewModel.
        /// </summary>
        internal List<PlantControllerWithChannelDataViewModel> _listOfPlantControllerWithChannelDataViewModels;

        #endregion

        /// <summary>
        /// Re-raised by OnIamResponseReceived with the instance number, after IsOnline is set and
        /// RaiseEventToUpdateUi has fired; only instance numbers found in
        /// _listOfControllerViewModels get this far.
        /// </summary>
        public event EventHandler<EventArgs<int>> IamResponseReceived;

        /// <summary>
        /// Always raised with null event args; Reload, UpdateSelectedController and
        /// MapOrUpdateControllerWithBarCodeScannedUniqueID raise it from inside the action given to
        /// BackgroundTaskExecutor.Execute.
        /// </summary>
        public event EventHandler RaiseEventToUpdateUi;

        #region Constructor

        public NetworkPresenter(IControllerSummaryCoordinator controllerSummaryCoordinator, ISubnetService subnetService, IControllerService controllerService)
        {
            _controllerService = controllerService;
            _subnetService = subnetService;
            _controllerSummaryCoordinator = controllerSummaryCoordinator;
            // The handler stays attached for the presenter's lifetime; only NetworkRefresh
            // detaches it, and only briefly.
            _controllerSummaryCoordinator.IamResponseReceived += OnIamResponseReceived;
            // Only the map is created here; the list fields stay null until a load method assigns
            // them.
            _discoveredControllerMap = new ConcurrentDictionary<int, ControllerViewModel>();
        }

        /// <summary>
        /// Clears both the local map and the coordinator's cache, so the next response from any
        /// instance goes through the list lookup and SetRpmFlag again.
        /// </summary>
        public void ClearDiscoveredList()
        {
            try
            {
                _discoveredControllerMap.Clear();
                _controllerSummaryCoordinator.ClearDiscoveredControllersCache();
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The original message and its inner exception are passed along, with the text
                // shown to the user.
                throw new BaseException(e.Message, e.InnerException, "Operation failed.Try again later");
            }
        }

        /// <summary>
        /// Refreshes checkout percentages, installation status, unique ID and mapped device
        /// instance of every listed controller from the stored controllers, then raises
        /// RaiseEventToUpdateUi.
        /// </summary>
        public void Reload()
        {
            BackgroundTaskExecutor.Execute(() =>
            {
                lock (LockForObject)
                {
                    // IsOnline flags are kept, but with the map empty each controller's next
                    // response is looked up again and triggers SetRpmFlag again.
                    _discoveredControllerMap.Clear();
                    if (_listOfControllerViewModels != null)
                    {
                        // One filtered query covers every listed controller, and matching by Id is
                        // then done in memory.
                        var controllerIds = _listOfControllerViewModels.Select(x => x.ControllerId).ToList();
                        var controllers = _controllerService.GetFiltered(new ControllerSearchParameters { ControllerIds = controllerIds }).ToList();
                        foreach (var controllerViewModel in _listOfControllerViewModels)
                        {
                            // Example: the list holds ids 3 and 7 and the query returns only 7;
                            // controller 3 keeps its previous values.
                            var controller = controllers.FirstOrDefault(x => x.Id == controllerViewModel.ControllerId);
                            if (controller != null)
                            {
                                controllerViewModel.PointCheckoutPercentage = controller.PointCheckoutPercentage;
                                controllerViewModel.WiringCheckoutPercentage = controller.WiringCheckoutPercentage;
                                controllerViewModel.InstallationStatus = controller.InstallationStatus;
                                // A null unique ID is stored as an empty string, so the view model
                                // never holds null here.
                                controllerViewModel.UniqueId = controller.UniqueId ?? string.Empty;
                                controllerViewModel.MappedDeviceInstance = controller.MappedDeviceInstance;
                            }
                        }
                    }
                }

                // Raised outside the lock, and also when the list is null and nothing was
                // refreshed.
                if (RaiseEventToUpdateUi != null)
                {
                    RaiseEventToUpdateUi(this, null);
                }
            });
            Logger.Debug("NetworkView", () => string.Concat("InstallNetworkPresenter : UpdateSelectedController : End ", TimeProvider.GetCurrentTime()));
        }

        /// <summary>
        /// Detaches the response handler while all flags are reset to offline and reattaches it
        /// afterwards, so responses raised during the reset are not handled.
        /// </summary>
        public OperationResult NetworkRefresh()
        {
            _controllerSummaryCoordinator.IamResponseReceived -= OnIamResponseReceived;
            if (_listOfControllerViewModels != null && _listOfControllerViewModels.Count > 0)
            {
                ResetOnlineStatus();
            }
            _controllerSummaryCoordinator.IamResponseReceived += OnIamResponseReceived;
            // The result always reports completion; nothing in this method sets a failure.
            return new OperationResult { IsCompleted = true };
        }

        /// <summary>
        /// Passes the address, mask and port straight to the coordinator and returns its result
        /// unchanged.
        /// </summary>
        public OperationResult Reconnect(uint ipaddress, uint subnetMask, ushort bacnetPortNumber)
        {
            return _controllerSummaryCoordinator.Reconnect(ipaddress, subnetMask, bacnetPortNumber);
        }

        /// <summary>
        /// Callers check that the list is non-null first; every entry goes offline before a single
        /// UI event is raised.
        /// </summary>
        private void ResetOnlineStatus()
        {
            foreach (ControllerViewModel controller in _listOfControllerViewModels)
            {
                controller.IsOnline = false;
            }
            if (RaiseEventToUpdateUi != null)
            {
                RaiseEventToUpdateUi(this, null);
            }
        }

        /// <summary>
        /// Both bounds are inclusive: for (10, 20), instance numbers 10 and 20 are both reset. No
        /// UI event is raised here.
        /// </summary>
        public void ResetRangeOnlineStatus(uint minInstanceId, uint maxInstanceId)
        {
            foreach (ControllerViewModel controller in _listOfControllerViewModels.Where(m => m.InstanceNumber >= minInstanceId && m.InstanceNumber <= maxInstanceId))
            {
                controller.IsOnline = false;
            }
        }

        /// <summary>
        /// Copies checkout percentages and installation status of one controller into its view
        /// model; unlike Reload it leaves UniqueId and MappedDeviceInstance alone. GetById runs
        /// even when the list is null.
        /// </summary>
        public void UpdateSelectedController(int selectedControllerId)
        {
            BackgroundTaskExecutor.Execute(() =>
            {
                var selectedController = _controllerService.GetById(selectedControllerId);
                if (_listOfControllerViewModels != null)
                {
                    var controller = _listOfControllerViewModels.FirstOrDefault(x => x.ControllerId == selectedControllerId);
                    if (controller != null)
                    {
                        controller.PointCheckoutPercentage = selectedController.PointCheckoutPercentage;
                        controller.WiringCheckoutPercentage = selectedController.WiringCheckoutPercentage;
                        controller.InstallationStatus = selectedController.InstallationStatus;                        
                    }
                }
                if (RaiseEventToUpdateUi != null)
                {
                    RaiseEventToUpdateUi(this, null);
                }
            });
            Logger.Debug("NetworkView", () => string.Concat("InstallNetworkPresenter : UpdateSelectedController : End ", TimeProvider.GetCurrentTime()));
        }

        /// <summary>
        /// Persists the scanned unique ID and mapped instance, then rereads the controller so the
        /// view model receives the stored values rather than the arguments.
        /// </summary>
        public void MapOrUpdateControllerWithBarCodeScannedUniqueID(int selectedControllerId, string uniqueId, int mappedDeviceInstance)
        {
            BackgroundTaskExecutor.Execute(() =>
            {
                _controllerService.MapOrUpdateControllerWithBarCodeScannedUniqueID(selectedControllerId, uniqueId, mappedDeviceInstance);
                var selectedController = _controllerService.GetById(selectedControllerId);
                if (_listOfControllerViewModels != null)
                {
                    var controllerToBeUdpated = _listOfControllerViewModels.FirstOrDefault(x => x.ControllerId == selectedControllerId);
                    if (controllerToBeUdpated != null)
                    {
                        controllerToBeUdpated.UniqueId = selectedController.UniqueId ?? string.Empty;
                        controllerToBeUdpated.MappedDeviceInstance = selectedController.MappedDeviceInstance;
                    }

                    // A second lookup by instance number copies the mapped device instance to the
                    // entry whose InstanceNumber equals the selected controller's; this may be the
                    // entry updated above or another one.
                    var controller = _listOfControllerViewModels.FirstOrDefault(x => x.InstanceNumber == selectedController.InstanceNumber);
                    if (controller != null)
                    {                       
                        controller.MappedDeviceInstance = selectedController.MappedDeviceInstance;
                    }
                }
                if (RaiseEventToUpdateUi != null)
                {
                    RaiseEventToUpdateUi(this, null);
                }
            });
        }

        /// <summary>
        /// The view model is changed before the service call, so its values are cleared even when
        /// the service returns false or throws. With resetUID false the unique ID is kept but
        /// MappedDeviceInstance still becomes 0. No UI event is raised.
        /// </summary>
        public bool UnmapController(int controllerID, bool resetUID = true)
        {
            try
            {
                if (_listOfControllerViewModels != null)
                {
                    var controller = _listOfControllerViewModels.FirstOrDefault(x => x.ControllerId == controllerID);
                    if(resetUID && controller != null)
                    {
                        controller.UniqueId = string.Empty;
                    }                    
                    if (controller != null)
                    {
                        controller.MappedDeviceInstance = 0;
                    }
                }

                return _controllerService.UnmapController(controllerID, resetUID);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BaseException(e.Message, e.InnerException, "Operation failed.Try again later");
            }
        }

        /// <summary>
        /// Marks every listed controller offline, asks the coordinator for the instance numbers
        /// found, and marks matching entries online. When the result is null or the list is empty
        /// it returns without raising a UI event.
        /// </summary>
        public void Discover()
        {
            try
            {                                
                // The range 0 to UInt32.MaxValue covers every possible instance number, so every
                // entry is reset.
                ResetRangeOnlineStatus(0,UInt32.MaxValue);
                var discoveriedId = _controllerSummaryCoordinator.Discover();                

                if (discoveriedId == null || _listOfControllerViewModels == null || _listOfControllerViewModels.Count == 0)
                {
                    return;
                }
                foreach (ControllerViewModel controller in _listOfControllerViewModels)
                {
                    // Example: discovered {5, 9} and list entries with instance numbers 5 and 6; 5
                    // goes online and 6 stays offline.
                    if (discoveriedId.Contains(controller.InstanceNumber))
                    {
                        controller.IsOnline = true;
                    }
                }

                if(RaiseEventToUpdateUi!=null)
                {
                    RaiseEventToUpdateUi(this, null);
                }
                
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The stack trace is logged here because the wrapping exception below carries only
                // the message and inner exception.
                Logger.Fatal("NetworkView", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", e.Message, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to discover.Try again later.");
            }
        }

        /// <summary>
        /// Discovers a single instance as the range [n, n]. This method changes no online flags
        /// itself; any change comes through OnIamResponseReceived.
        /// </summary>
        public void DiscoverId(uint instanceNumber)
        {
            try
            {                
                _controllerSummaryCoordinator.DiscoverRange(instanceNumber, instanceNumber);
                
                if (RaiseEventToUpdateUi != null)
                {
                    RaiseEventToUpdateUi(this, null);
                }
                
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal("NetworkView", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", e.Message, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to discover.Try again later.");
            }

        }

        /// <summary>
        /// Unlike Discover, it does not reset online flags first, so controllers outside or inside
        /// the range keep their current state until a response arrives.
        /// </summary>
        public void DiscoverRange(uint minInstanceId, uint maxInstanceId)
        {
            try
            {
                _controllerSummaryCoordinator.DiscoverRange(minInstanceId, maxInstanceId);

                if (RaiseEventToUpdateUi != null)
                {
                    RaiseEventToUpdateUi(this, null);
                }
               
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal("NetworkView", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", e.Message, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to discover.Try again later.");
            }
        }

        public IList<ControllerViewModel> GetAllPlantControllersOfProject(int projectId)
        {
            try
            {
                // Filters by project with -1 as the only plant controller id, and wraps each
                // returned controller in a new view model. The result is not cached here;
                // GetPlantControllersWithChannelData stores it.
                return _controllerService.GetFiltered(new ControllerSearchParameters { ProjectId = projectId, PlantControllerIds = new List<int> { -1 } }).Select(c => new ControllerViewModel(c)).ToList();
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal("Checkout", () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", e.Message, projectId, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to get all plant controller.Try again later.");
            }
        }

        public IList<SubnetCoreModel> GetAllSubnetsInProject(int projectId)
        {
            try
            {
                // Loads every subnet as one page starting at offset 0 with int.MaxValue as the
                // page size, and caches the list.
                _allSubnetViewModels = _subnetService.GetSubnetsByProjectIdPaged(projectId, 0, int.MaxValue).ToList();
                return _allSubnetViewModels;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal("Checkout", () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", e.Message, projectId, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to get all subnet information.Try again later.");
            }
        }

        public IList<ControllerViewModel> GetAllPlantControllersOfSubnet(int subnetId, int projectId)
        {
            try
            {
                // Filters by the single subnet id within the project; the wrapped result replaces
                // _allPlantControllerViewModels.
                var plantControllerOfSubnet = _controllerService.GetFiltered(new ControllerSearchParameters
                {
                    SubnetIds = new List<int?> { subnetId },
                    ProjectId = projectId
                });
                _allPlantControllerViewModels = plantControllerOfSubnet.Select(c => new ControllerViewModel(c)).ToList();
                return _allPlantControllerViewModels;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal("NetworkView", () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", e.Message, projectId, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to get all controllers of the subnet.Try again later.");
            }
        }

        /// <summary>
        /// Overload that passes the caller's plant controller ids straight to the coordinator; a
        /// subnetId of -1 selects every subnet in the project.
        /// </summary>
        public IList<PlantControllerWithChannelDataViewModel> GetPlantControllersWithChannelData(int projectId, int subnetId, List<int> plantControllerIds)
        {
          
            try
            {
                Logger.Debug("NetworkView", () => string.Concat("NetworkPresenter : GetPlantControllersWithChannelData : Start ", TimeProvider.GetCurrentTime()));
                // Starts a new empty list so entries from an earlier load do not remain;
                // ConvertControllerCoreModelToViewModel appends to it while building the result.
                _listOfControllerViewModels = new List<ControllerViewModel>();
                _allSubnetViewModels = GetAllSubnetsInProject(projectId).ToList();
                _allPlantControllerViewModels = subnetId == -1 ? GetAllPlantControllersOfProject(projectId).ToList() : GetAllPlantControllersOfSubnet(subnetId, projectId).ToList();
               
                // Example: subnetId -1 with project subnets 4 and 8 gives [4, 8]; subnetId 4 gives
                // [4].
                var subnetIds = subnetId == -1 ? _allSubnetViewModels.Select(subnet => (int?)subnet.Id).ToList() : new List<int?> { subnetId };                
                
                var networkCoreModel = _controllerSummaryCoordinator.GetNetworkViewData(projectId, subnetIds, plantControllerIds);
                var controllers = GetPlantControllerWithChannelDataViewModel(networkCoreModel);

                Logger.Debug("NetworkView", () => string.Concat("NetworkPresenter : GetPlantControllersWithChannelData : End ", TimeProvider.GetCurrentTime()));
                return controllers;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal("Checkout", () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", e.Message, projectId, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to get all controllers with channel data.Try again later");
            }
        }

        /// <summary>
        /// Overload taking one plant controller id, where -1 means every plant controller loaded
        /// just before.
        /// </summary>
        public IList<PlantControllerWithChannelDataViewModel> GetPlantControllersWithChannelData(int projectId, int subnetId, int plantControllerId)
        {
            try
            {
                Logger.Debug("NetworkView", () => string.Concat("NetworkPresenter : GetPlantControllersWithChannelData : Start ", TimeProvider.GetCurrentTime()));
                _listOfControllerViewModels = new List<ControllerViewModel>();
                _allSubnetViewModels = GetAllSubnetsInProject(projectId).ToList();
                _allPlantControllerViewModels = subnetId == -1 ? GetAllPlantControllersOfProject(projectId).ToList() : GetAllPlantControllersOfSubnet(subnetId, projectId).ToList();

                var subnetIds = subnetId == -1 ? _allSubnetViewModels.Select(subnet => (int?)subnet.Id).ToList() : new List<int?> { subnetId };
                // Example: -1 with loaded plant controllers 11 and 12 gives [11, 12]; 12 gives
                // [12].
                var plantControllerIds = plantControllerId == -1 ? _allPlantControllerViewModels.Select(controller => controller.ControllerId).ToList() : new List<int> { plantControllerId };

                var networkCoreModel = _controllerSummaryCoordinator.GetNetworkViewData(projectId, subnetIds, plantControllerIds);
                var controllers = GetPlantControllerWithChannelDataViewModel(networkCoreModel);

                Logger.Debug("NetworkView", () => string.Concat("NetworkPresenter : GetPlantControllersWithChannelData : End ", TimeProvider.GetCurrentTime()));
                return controllers;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal("Checkout", () => string.Format("Message: {0}, Project Id: {1}\n Stacktrace: {2} at time {3}", e.Message, projectId, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to get all controllers with channel data.Try again later");
            }
        }
        
        /// <summary>
        /// Builds one view model per plant controller core model, in order, and keeps the result in
        /// _listOfPlantControllerWithChannelDataViewModels as well as returning it.
        /// </summary>
        private IList<PlantControllerWithChannelDataViewModel> GetPlantControllerWithChannelDataViewModel(NetworkCoreModel networkCoreModel)
        {
            var listOfPlantControllerCoreModel = networkCoreModel.ListOfPlantControllerCoreModels;

            _listOfPlantControllerWithChannelDataViewModels = new List<PlantControllerWithChannelDataViewModel>();

            for (int i = 0; i < listOfPlantControllerCoreModel.Count; i++)
            {
                // The index is always within the list, so ElementAtOrDefault returns the element
                // itself.
                var plantControllerWithChannelDataViewModel = ConvertControllerCoreModelToViewModel(networkCoreModel, listOfPlantControllerCoreModel.ElementAtOrDefault(i));
                _listOfPlantControllerWithChannelDataViewModels.Add(plantControllerWithChannelDataViewModel);
            }
            return _listOfPlantControllerWithChannelDataViewModels;
        }

        /// <summary>
        /// Joins one plant controller with its channels and each channel's unitary controllers,
        /// using the lists already held in the network model.
        /// </summary>
        private PlantControllerWithChannelDataViewModel ConvertControllerCoreModelToViewModel(NetworkCoreModel networkCoreModel, ControllerCoreModel plantController)
        {
            ControllerViewModel plantControllerViewModel = new ControllerViewModel(plantController);

            int plantControllerId = plantController.Id;
            var channelViewModels = networkCoreModel.ListOfChannelCoreModels.Where(channel => channel.ControllerId == plantControllerId).ToList();

            // With no channels, a placeholder row with one empty ChannelCoreModel is returned so
            // the plant controller still appears. This early return adds nothing to
            // _listOfControllerViewModels, so Discover, Reload and response handling will not find
            // this plant controller.
            if (channelViewModels.Count == 0)
            {
                var plantControllerConnected = new PlantControllerWithChannelDataViewModel
                {
                    PlantController = plantControllerViewModel,
                    ListOfChannelsWithUnitaryControllers = new List<ChannelDataWithListOfUnitaryControllersViewModel>
                    {
                        new ChannelDataWithListOfUnitaryControllersViewModel
                        {
                            ChannelCoreModel = new ChannelCoreModel(),
                            PlantControllerViewModel = plantControllerViewModel
                        }
                    }
                };
                return plantControllerConnected;
            }

            // Only unitary controllers whose PlantControllerId matches this plant controller are
            // wrapped.
            var unitaryControllerViewModels = networkCoreModel.ListOfUnitaryControllers.Where(uc => uc.PlantControllerId == plantControllerId).ToList().Select(c => new ControllerViewModel(c)).ToList();
            var channelDataWithUnitaryControllers = FillChannelDataWithUnitaryControllers(channelViewModels, unitaryControllerViewModels);

            var plantControllerWithChannelData = new PlantControllerWithChannelDataViewModel();
            plantControllerWithChannelData.PlantController = plantControllerViewModel;
            // The projection sets the back-reference to the plant controller on each channel item;
            // ToList runs it at once.
            plantControllerWithChannelData.ListOfChannelsWithUnitaryControllers = channelDataWithUnitaryControllers.Select((c) =>
                {
                    c.PlantControllerViewModel = plantControllerViewModel;
                    return c;
                }).ToList();

            if (_listOfControllerViewModels != null)
            {
                // Unitary controllers are appended first, then the plant controller, making each
                // visible to the online-status and refresh methods.
                _listOfControllerViewModels.AddRange(unitaryControllerViewModels);
                _listOfControllerViewModels.Add(plantControllerViewModel);
            }
            return plantControllerWithChannelData;
        }

        /// <summary>
        /// Produces one entry per channel, in channel order, each holding the unitary controllers
        /// whose ChannelId equals that channel's Id; a unitary controller matching no channel
        /// appears in none.
        /// </summary>
        private static List<ChannelDataWithListOfUnitaryControllersViewModel> FillChannelDataWithUnitaryControllers(List<ChannelCoreModel> channelViewModels, List<ControllerViewModel> unitaryControllerViewModels)
        {
            var channelAndControllers = new List<ChannelDataWithListOfUnitaryControllersViewModel>();
            foreach (var channel in channelViewModels)
            {
                var channelId = channel.Id;
                var channelAndController = new ChannelDataWithListOfUnitaryControllersViewModel
                {
                    ChannelCoreModel = channel,
                    UnitaryControllerList = unitaryControllerViewModels.Where(c => c.ChannelId == channelId).ToList()
                };
                channelAndControllers.Add(channelAndController);
            }
            return channelAndControllers;
        }

        /// <summary>
        /// On the first response for an instance number, finds the list entry, caches it and calls
        /// SetRpmFlag with its type and instance number; later responses skip that step. Instance
        /// numbers not in the list, or a null list, end the handler with no events.
        /// </summary>
        internal void OnIamResponseReceived(object sender, EventArgs<int> e)
        {
            int instanceId = e.Value;
            Logger.Info("Discover", () => String.Concat("Iam recieved for " + instanceId.ToString()));
            if (!_discoveredControllerMap.ContainsKey(instanceId))
            {
                if (_listOfControllerViewModels == null)
                {
                    return;
                }
                ControllerViewModel tmp = _listOfControllerViewModels.FirstOrDefault(x => x.InstanceNumber == instanceId);
                if (tmp == null)
                {
                    return;
                }
                // If another thread has already added this key, TryAdd leaves the existing entry,
                // and the indexer below reads that one.
                _discoveredControllerMap.TryAdd(instanceId, tmp);

                _controllerSummaryCoordinator.SetRpmFlag(tmp.ControllerTypeId, tmp.InstanceNumber);
            }
            // Set on every response, including repeats, since the cached entry is the same object
            // held in the list.
            _discoveredControllerMap[instanceId].IsOnline = true;
            if (RaiseEventToUpdateUi != null)
            {
                RaiseEventToUpdateUi(this, null);
            }
            if (IamResponseReceived != null)
            {
                IamResponseReceived(this, new EventArgs<int>(instanceId));
            }
        }

        public bool IsControllerIsDuplicate(string controllerUniqueID, int mappedDeviceInstance, out int controllerId)
        {
            try
            {
                // The open project id is resolved through the container on each call, so the check
                // always uses the project open at that moment.
                int projectId = InversionOfControlWrapper.GetInstance().Create<IOpenProjectManager>().GetOpenProjectId();
                // controllerId is assigned by the service; this method only passes it out.
                return _controllerService.IsControllerDuplicate(controllerUniqueID, mappedDeviceInstance, projectId, out controllerId);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BaseException(e.Message, e.InnerException, "Operation failed.Try again later");
            }
        }

        public string GetControllerName(int controllerId)
        {
            try
            {
              // Any non-BaseException raised here, including one from a missing controller, is
              // wrapped below.
              return  _controllerService.GetById(controllerId).ControllerName;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BaseException(e.Message, e.InnerException, "Operation failed.Try again later");
            }
        }
        #endregion
    }
}
