/*
 * Keeps one shared in-memory copy of a project's network (plant controllers, their channels and
 * the unitary controllers on those channels) and serves filtered, per-subscriber views of it. Each
 * subscriber registers for a Guid and then holds a filter, an optional pair of UI callbacks and
 * its own lock. GetData builds that subscriber's channel rows from the shared model and caches
 * them until a new filter, LoadData or ClearData drops the cache. LoadData rebuilds the shared
 * model on background tasks and swaps it in on the UI thread, while discovery calls and I-Am
 * events from the controller summary coordinator flip IsOnline flags on the shared controller
 * models. Mapping, unmapping and reload operations write through the controller service, then
 * patch the cached view models and raise the subscribers' UI callbacks.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    /// <summary>
    /// Shared network presenter.
    /// </summary>
    public class SharedNetworkPresenter : ISharedNetworkPresenter
    {
        #region Private variables

        /// <summary>
        /// The subnet service.
        /// </summary>
        private readonly ISubnetService _subnetService;

        /// <summary>
        /// The controller service.
        /// </summary>
        private readonly IControllerService _controllerService;

        /// <summary>
        /// The channel service.
        /// </summary>
        private readonly IChannelService _channelService;

        /// <summary>
        /// The subnets.
        /// </summary>
        internal List<SubnetCoreModel> _subnets;

        /// <summary>
        /// The plant controllers.
        /// </summary>
        internal List<ControllerViewModel> _plantControllers;

        /// <summary>
        /// The subscribers filters
        /// </summary>
        internal readonly Dictionary<Guid, NetworkFilter> _subscribersFilters;

        /// <summary>
        /// The subscribers data.
        /// subscriber Id is a key
        /// Value contains list of channels.
        /// Each channel includes list of unitary controllers that belong to this Channel.
        /// All unitary controllers included in list of unitary controllers 
        /// belongs to plant controllers for current subnet.
        /// </summary>
        internal readonly Dictionary<Guid, List<ChannelDataWithListOfUnitaryControllersViewModel>> _subscribersData;

        /// <summary>
        /// All network data
        /// </summary>
        internal NetworkCoreModel _networkData;

        /// <summary>
        /// IamResponseReceived event handlers
        /// </summary>
        internal readonly Dictionary<Guid, Tuple<EventHandler, EventHandler<EventArgs<int>>>> _subscribersEventHanders;

        /// <summary>
        /// Guards _subscribersEventHanders: every read, add, replace and remove of the handler
        /// pairs, and every invocation of them, happens under this lock, so subscriber callbacks
        /// run while it is held.
        /// </summary>
        private readonly object _handlersLock = new object();

        /// <summary>
        /// Source of discovery results and I-Am events; the constructor attaches
        /// OnIamResponseReceived to it, and NetworkRefresh detaches and reattaches that handler.
        /// </summary>
        private readonly IControllerSummaryCoordinator _controllerSummaryCoordinator;

        /// <summary>
        /// Created in the constructor and emptied by ClearData together with the coordinator's
        /// discovered-controller cache.
        /// </summary>
        private readonly ConcurrentDictionary<int, ControllerCoreModel> _discoveredControllerMap;

        /// <summary>
        /// The locks of subscribers.
        /// </summary>
        internal readonly Dictionary<Guid, object> _subscribersLocks;

        #endregion variables

        #region Public variables

        /// <summary>
        /// Gets the subnets.
        /// </summary>
        public List<SubnetCoreModel> Subnets
        {
            // Null until the first background block of LoadData assigns it, and set back to null
            // by ClearData; callers get the shared list itself, not a copy.
            get { return _subnets; }
        }

        #endregion Public variables

        #region Constructor

        /// <summary>
        /// Initializes the specified subnetService.
        /// </summary>
        /// <param name="subnetService">The subnet service.</param>
        /// <param name="controllerService">The controller service.</param>
        /// <param name="controllerSummaryCoordinator">The controller Summary Coordinator.</param>
        /// <param name="channelService">The channel service.</param>
        public SharedNetworkPresenter(ISubnetService subnetService, IControllerService controllerService, IControllerSummaryCoordinator controllerSummaryCoordinator, IChannelService channelService)
        {
            _channelService = channelService;
            _controllerService = controllerService;
            _subnetService = subnetService;
            // All four subscriber dictionaries must exist before ClearData runs at the end of the
            // constructor, because ClearData clears _subscribersData.
            _subscribersFilters = new Dictionary<Guid, NetworkFilter>();
            _subscribersData = new Dictionary<Guid, List<ChannelDataWithListOfUnitaryControllersViewModel>>();
            _subscribersEventHanders = new Dictionary<Guid, Tuple<EventHandler, EventHandler<EventArgs<int>>>>();
            _subscribersLocks = new Dictionary<Guid, object>();

            _controllerSummaryCoordinator = controllerSummaryCoordinator;
            // The handler is attached while _networkData is still null, so any I-Am event arriving
            // before LoadData has swapped in a model is ignored.
            _controllerSummaryCoordinator.IamResponseReceived += OnIamResponseReceived;
            _discoveredControllerMap=new ConcurrentDictionary<int,ControllerCoreModel>();
            // Leaves the shared model null, so GetData returns empty lists and discovery and I-Am
            // handling change nothing until LoadData completes.
            ClearData();
        }

        #endregion Constructor

        #region CommunicationEventHanders

        /// <summary>
        /// Handles an I-Am for one instance number: the first controller with that number, plant
        /// controllers searched before unitary ones, is marked online, its RPM flag is set in the
        /// coordinator, and every subscriber is told.
        /// </summary>
        internal void OnIamResponseReceived(object sender, EventArgs<int> e)
        {
            var instanceId = e.Value;
            Logger.Info("Discover", () => $"Iam received for {instanceId}");
            if (_networkData == null) return;

            var controller =
                _networkData.ListOfPlantControllerCoreModels.Concat(_networkData.ListOfUnitaryControllers).
                    FirstOrDefault(x => x.InstanceNumber == instanceId);
            // An instance number not in the model sets no flag and notifies no subscriber.
            if (controller == null) return;
            controller.IsOnline = true;
            _controllerSummaryCoordinator.SetRpmFlag(controller.ControllerTypeId, controller.InstanceNumber);
            //update ui for subscribers when iam was received
            lock (_handlersLock)
            {
                foreach (var evs in _subscribersEventHanders.Values)
                {
                    // For each subscriber the I-Am callback runs before the general UI-update
                    // callback; either may be null and is then skipped, and the update callback
                    // receives null event args.
                    evs?.Item2?.Invoke(this, new EventArgs<int>(instanceId));
                    evs?.Item1?.Invoke(this, null);
                }
            }
        }

        #endregion CommunicationEventHanders

        #region Subscribers control

        /// <summary>
        /// Registers subscriber.
        /// </summary>
        /// <returns>Guid of registered subscriber.</returns>
        public Guid Register()
        {
            // Each new subscriber starts with a default SingleNetworkFilter and its own lock
            // object; it has no cached rows or callbacks until GetData and SetEventHanders run.
            // These dictionaries are written without a lock.
            var id = Guid.NewGuid();
            _subscribersFilters.Add(id, new SingleNetworkFilter());
            // Filter and lock are added together, so GetData, which checks only the filter key,
            // always finds a lock for a registered id.
            _subscribersLocks.Add(id, new object());

            return id;
        }

        /// <summary>
        /// Unregisters subscriber.
        /// </summary>
        /// <param name="id">The id of subscriber.</param>
        public void Unregister(Guid id)
        {
            // Dictionary.Remove returns false for a missing key, so unregistering an unknown or
            // already removed id does not throw. Only the handler removal takes _handlersLock,
            // matching the notification loops that enumerate that dictionary.
            _subscribersData.Remove(id);
            lock (_handlersLock)
            {
                _subscribersEventHanders.Remove(id);
            }
            _subscribersFilters.Remove(id);
            _subscribersLocks.Remove(id);
        }

        /// <summary>
        /// Sets event handlers for subscriber.
        /// </summary>
        /// <param name="guid">The id.</param>
        /// <param name="uiUpdateHandler">current handler - ui update hanlder</param>
        /// <param name="iamReceivedHandler">The current handler - IamReceived hanlder.</param>
        public void SetEventHanders(Guid guid, EventHandler uiUpdateHandler, EventHandler<EventArgs<int>> iamReceivedHandler)
        {
            lock (_handlersLock)
            {
                // Replaces any earlier pair for the same id, so a subscriber holds at most one
                // update callback and one I-Am callback at a time.
                var evs = new Tuple<EventHandler, EventHandler<EventArgs<int>>>(uiUpdateHandler, iamReceivedHandler);

                if (_subscribersEventHanders.ContainsKey(guid))
                {
                    _subscribersEventHanders[guid] = evs;
                    return;
                }

                _subscribersEventHanders.Add(guid, evs);
            }
        }

        /// <summary>
        /// Resets the event handler.
        /// </summary>
        /// <param name="guid">The id.</param>
        public void ResetEventHandler(Guid guid)
        {
            lock (_handlersLock)
            {
                // Removes only the callbacks; the subscriber's filter, lock and cached rows stay,
                // so IsSubscriberExist still returns true.
                _subscribersEventHanders.Remove(guid);
            }
        }

        /// <summary>
        /// Applies filter for subscriber.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="id">The subscriber Id.</param>
        public void SetFilter(NetworkFilter filter, Guid id)
        {
            // The indexer adds or replaces the filter; nulling the cached rows makes the next
            // GetData rebuild instead of returning rows built for the old filter.
            _subscribersFilters[id] = filter;
            _subscribersData[id] = null;
            // The rebuild and the UI refresh run on a background task, so SetFilter returns before
            // the new rows exist.
            BackgroundTaskExecutor.Execute(() =>
            {
                GetData(id);

                //update UI after data calculation
                lock (_handlersLock)
                {
                    // Unlike NotifySubscribersUi this call has no null checks: the id must have a
                    // handler pair with a non-null update callback by the time the task reaches
                    // this line.
                    _subscribersEventHanders[id].Item1(this, null);
                }
            });



        }

        #endregion Subscribers control

        #region GetData methods

        /// <summary>
        /// Gets all plant Controllers.
        /// </summary>
        /// <param name="subnetId">subnetId if -1 then all Controllers will be returned.</param>
        /// <returns>List of all Controllers from data base.</returns>
        public List<ControllerViewModel> GetPlantControllers(int subnetId = -1)
        {
            // Before LoadData fills _plantControllers, or after ClearData, a fresh empty list
            // comes back.
            if (_plantControllers == null) return new List<ControllerViewModel>();

            // -1 returns the shared list itself, so changes by one caller are seen by every later
            // caller; any other id returns a new filtered list, e.g. subnet 4 gives only view
            // models with SubnetId 4, possibly none.
            return subnetId == -1
                       ? _plantControllers
                       : _plantControllers.Where(p => p.SubnetId == subnetId).ToList();
        }

        /// <summary>
        /// Maps the or update controller with bar code scanned unique identifier.
        /// </summary>
        /// <param name="selectedControllerId">The selected controller identifier.</param>
        /// <param name="uniqueId">The unique identifier.</param>
        /// <param name="mappedDeviceInstance"></param>
        public void MapOrUpdateControllerWithBarCodeScannedUniqueID(int selectedControllerId, string uniqueId, int mappedDeviceInstance)
        {
            // The whole operation runs on a background task; the method returns before the mapping
            // is stored.
            BackgroundTaskExecutor.Execute(() =>
            {
                _controllerService.MapOrUpdateControllerWithBarCodeScannedUniqueID(selectedControllerId, uniqueId, mappedDeviceInstance);
                // Rereads the stored controller so the in-memory models receive the values as the
                // service saved them, not the raw arguments.
                var targetModel = _controllerService.GetById(selectedControllerId);
                if (_networkData != null)
                {
                    // Finds the selected controller by database Id, searching unitary controllers
                    // before plant controllers.
                    var controller =
                        _networkData.ListOfUnitaryControllers.Concat(_networkData.ListOfPlantControllerCoreModels).
                            FirstOrDefault(x => x.Id == selectedControllerId);
                    if (controller != null)
                    {
                        // A null UniqueId from the service is stored as an empty string on the
                        // shared model.
                        controller.UniqueId = targetModel.UniqueId ?? String.Empty;
                        controller.MappedDeviceInstance = targetModel.MappedDeviceInstance;
                    }

                    //only for case mapping duplicates
                    var duplicateController =
                        _networkData.ListOfUnitaryControllers.Concat(_networkData.ListOfPlantControllerCoreModels).
                            FirstOrDefault(x => x.InstanceNumber == targetModel.InstanceNumber);
                    // The first controller whose instance number equals the target's (unitary list
                    // searched first) also receives the mapped device instance; this may be the
                    // selected controller itself.
                    if (duplicateController != null)
                    {
                        duplicateController.MappedDeviceInstance = targetModel.MappedDeviceInstance;
                    }
                }

                // Patches the cached subscriber view models from the database and notifies
                // subscribers; it queues a further background task.
                ReloadControllerData(selectedControllerId);
            });
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public List<ChannelDataWithListOfUnitaryControllersViewModel> GetData(Guid id)
        {
            // Returns a new empty list, without caching it, when no model is loaded or the id has
            // no filter.
            if (_networkData != null && _subscribersFilters.ContainsKey(id))
            {
                var filter = _subscribersFilters[id];
                // The per-subscriber lock makes concurrent calls for one id build the rows once: a
                // second caller waits, then finds and returns the cached list.
                lock (_subscribersLocks[id])
                {
                    // A cached list is returned as the same instance every time, which lets
                    // ReloadControllerData update its view models in place.
                    if (_subscribersData.ContainsKey(id) && _subscribersData[id] != null)
                    {
                        return _subscribersData[id];
                    }

                    var result = GetFilteredData(filter);

                    // GetFilteredData returns a lazy sequence; ToList materializes it inside the
                    // lock. OrderBy is stable, so rows whose plant controllers share a name keep
                    // the ControllerId order that GetFilteredData gives.
                    _subscribersData[id] = result.OrderBy(c => c.PlantControllerViewModel.ControllerName).ToList();
                }

                return _subscribersData[id];
            }

            return new List<ChannelDataWithListOfUnitaryControllersViewModel>();
        }

        /// <summary>
        /// Determines whether [is subscriber exist] [the specified id].
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>
        ///   <c>true</c> if [is subscriber exist] [the specified id]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSubscriberExist(Guid id)
        {
            // A subscriber exists from Register until Unregister; ResetEventHandler does not end
            // it.
            return _subscribersFilters.ContainsKey(id);
        }

        /// <summary>
        /// Gets the filtered data.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>List of data filtered by filter.</returns>
        internal IEnumerable<ChannelDataWithListOfUnitaryControllersViewModel> GetFilteredData(NetworkFilter filter)
        {
            // Dispatch is by runtime type: a MultiselectNetworkFilter goes to the collection-based
            // overload, every other filter to the SingleNetworkFilter one.
            if (filter is MultiselectNetworkFilter)
            {
                return GetFilteredData(filter as MultiselectNetworkFilter);
            }

            return GetFilteredData(filter as SingleNetworkFilter);
        }

        /// <summary>
        /// Multiselect filtering: PlantControllerId and SubnetId hold collections of ids, and an
        /// empty collection means no restriction on that field.
        /// </summary>
        private IEnumerable<ChannelDataWithListOfUnitaryControllersViewModel> GetFilteredData(MultiselectNetworkFilter filter)
        {
            IEnumerable<ControllerCoreModel> plantControllers = _networkData.ListOfPlantControllerCoreModels;
            IEnumerable<ControllerCoreModel> unitaryControllers = _networkData.ListOfUnitaryControllers;

            // Both id filters intersect: a plant controller must be in the id list and also, when
            // subnets are given, on one of those subnets.
            if (filter.PlantControllerId.Count() > 0)
            {
                plantControllers = plantControllers.Where(c => filter.PlantControllerId.Contains(c.Id)).ToList(); ;
            }
            if (filter.SubnetId.Count() > 0)
            {
                plantControllers = plantControllers.Where(c => filter.SubnetId.Contains(c.SubnetId.Value)).ToList(); ;
            }

            // With a search, unitaries are first limited to children of the id- and
            // subnet-filtered plants; then plants and unitaries are matched case-insensitively on
            // name, instance number text or unique id.
            if (!string.IsNullOrWhiteSpace(filter.SearchString))
            {
                unitaryControllers =
                    unitaryControllers.Where(c => plantControllers.Select(pc => pc.Id)
                        .Contains(c.PlantControllerId))
                        .ToList();
                plantControllers =
                    plantControllers.Where(
                        c =>
                        c.ControllerName.ToLower().Contains(filter.SearchString.ToLower()) ||
                            c.InstanceNumber.ToString().ToLower().Contains(filter.SearchString.ToLower()) ||
                            (c.UniqueId != null && c.UniqueId.ToLower().Contains(filter.SearchString.ToLower()))).ToList();
                // A unitary also survives when its plant controller matched the search, so a
                // matching plant keeps all its children; e.g. searching "ahu" keeps plant "AHU-2"
                // and every unitary under it even if none contains "ahu".
                unitaryControllers =
                    unitaryControllers.Where(
                        c =>
                        c.ControllerName.ToLower().Contains(filter.SearchString.ToLower()) ||
                            c.InstanceNumber.ToString().ToLower().Contains(filter.SearchString.ToLower()) ||
                            (c.UniqueId != null && c.UniqueId.ToLower().Contains(filter.SearchString.ToLower())) ||
                            plantControllers.Select(pc => pc.Id).Contains(c.PlantControllerId))
                        .ToList();

                // Re-adds plant controllers that failed the search but own a surviving unitary, so
                // each kept unitary has its parent row; e.g. plant "Boiler" fails "vav" but
                // returns because child "VAV-3" matched. Unitaries were already limited to
                // children of the filtered plants, so any plant re-added here was in that filtered
                // set.
                plantControllers = plantControllers.Concat(_networkData.ListOfPlantControllerCoreModels.Where(pc => !plantControllers.Select(c => c.Id).Contains(pc.Id) && unitaryControllers.Select(uc => uc.PlantControllerId).Contains(pc.Id))).ToList();
            }
            else
            {
                // Without a search, unitaries are exactly the children of the remaining plant
                // controllers, taken from the full list.
                unitaryControllers = _networkData.ListOfUnitaryControllers.
                    Where(c => plantControllers.Select(pc => pc.Id).Contains(c.PlantControllerId)).ToList();
            }

            // A channel is kept when a kept unitary is on it or its controller is a kept plant
            // controller; channels are ordered by ControllerId, and each row pairs the channel
            // with its kept unitaries and a view model of its plant controller, which First
            // requires to be among the kept plants.
            return
                _networkData.ListOfChannelCoreModels.Where(
                    c => unitaryControllers.Select(uc => uc.ChannelId).Contains(c.Id) || plantControllers.Select(pc => pc.Id).Contains(c.ControllerId)).OrderBy(c => c.ControllerId).ToList().
                    Select(c => new ChannelDataWithListOfUnitaryControllersViewModel
                    {
                        ChannelCoreModel = c,
                        UnitaryControllerList = unitaryControllers.Where(uc => uc.ChannelId == c.Id).Select(uc => new ControllerViewModel(uc)).ToList(),
                        PlantControllerViewModel = new ControllerViewModel(plantControllers.Where(pc => c.ControllerId == pc.Id).First())
                    });
        }
        /// <summary>
        /// Single-selection filtering: -1 in PlantControllerId or SubnetId means no restriction,
        /// and one of four cases is chosen from whether a search string is present and whether
        /// either id is set.
        /// </summary>
        private IEnumerable<ChannelDataWithListOfUnitaryControllersViewModel> GetFilteredData(SingleNetworkFilter filter)
        {
            IEnumerable<ControllerCoreModel> plantControllers = _networkData.ListOfPlantControllerCoreModels;
            IEnumerable<ControllerCoreModel> unitaryControllers = _networkData.ListOfUnitaryControllers;

            // Search with no id set: plants and unitaries are matched across the whole network.
            if (!String.IsNullOrWhiteSpace(filter.SearchString) && filter.PlantControllerId == -1 && filter.SubnetId == -1)
            {
                plantControllers =
                    plantControllers.Where(
                        c => c.ControllerName.ToLower().Contains(filter.SearchString.ToLower()) ||
                            c.InstanceNumber.ToString().ToLower().Contains(filter.SearchString.ToLower()) ||
                            (c.UniqueId != null && c.UniqueId.ToLower().Contains(filter.SearchString.ToLower()))).
                        ToList();
                // Starts again from the full unitary list, keeping those that match the search or
                // whose plant controller matched it.
                unitaryControllers =
                    _networkData.ListOfUnitaryControllers.Where(
                        c =>
                        c.ControllerName.ToLower().Contains(filter.SearchString.ToLower()) ||
                            c.InstanceNumber.ToString().ToLower().Contains(filter.SearchString.ToLower()) ||
                            (c.UniqueId != null && c.UniqueId.ToLower().Contains(filter.SearchString.ToLower())) ||
                            plantControllers.Select(pc => pc.Id).Contains(c.PlantControllerId))
                    .ToList();
                // Plants that failed the search but own a matching unitary are appended, so each
                // kept unitary has a parent row.
                plantControllers = plantControllers.Concat(
                    _networkData.ListOfPlantControllerCoreModels.Where(
                        pc =>
                        !plantControllers
                        .Select(c => c.Id).Contains(pc.Id) && unitaryControllers
                        .Select(uc => uc.PlantControllerId).Contains(pc.Id))).ToList();
            }
            else if (!String.IsNullOrWhiteSpace(filter.SearchString))
            {
                // Search with an id: the plants are first narrowed by id and by subnet (both apply
                // when both are set), unitaries are limited to their children, then the same
                // search and parent re-adding run on those narrowed sets.
                if (filter.PlantControllerId != -1)
                {
                    plantControllers = plantControllers.Where(c => c.Id == filter.PlantControllerId).ToList();
                }
                if (filter.SubnetId != -1)
                {
                    plantControllers = plantControllers.Where(c => c.SubnetId == filter.SubnetId).ToList();
                }

                unitaryControllers =
                    unitaryControllers.Where(c => plantControllers.Select(pc => pc.Id)
                        .Contains(c.PlantControllerId))
                        .ToList();

                // The text is compared after ToLower on both sides, and the instance number is
                // matched as decimal text, so "30" matches instance 1305.
                plantControllers =
                    plantControllers.Where(
                        c =>
                        c.ControllerName.ToLower().Contains(filter.SearchString.ToLower()) ||
                            c.InstanceNumber.ToString().ToLower().Contains(filter.SearchString.ToLower()) ||
                            (c.UniqueId != null && c.UniqueId.ToLower().Contains(filter.SearchString.ToLower()))).
                        ToList();
                unitaryControllers =
                    unitaryControllers.Where(
                        c =>
                        c.ControllerName.ToLower().Contains(filter.SearchString.ToLower()) ||
                            c.InstanceNumber.ToString().ToLower().Contains(filter.SearchString.ToLower()) ||
                            (c.UniqueId != null && c.UniqueId.ToLower().Contains(filter.SearchString.ToLower())) ||
                            plantControllers.Select(pc => pc.Id).Contains(c.PlantControllerId))
                        .ToList();
                plantControllers = plantControllers.Concat(
                    _networkData.ListOfPlantControllerCoreModels.Where(
                        pc =>
                        !plantControllers
                        .Select(c => c.Id).Contains(pc.Id) && unitaryControllers
                        .Select(uc => uc.PlantControllerId).Contains(pc.Id))).ToList();
            }
            else if (filter.PlantControllerId != -1 || filter.SubnetId != -1)
            {
                // No search but an id set: narrowing only; e.g. PlantControllerId 8 with SubnetId
                // 2 keeps plant 8 only if it is on subnet 2, otherwise no rows come back.
                if (filter.PlantControllerId != -1)
                {
                    plantControllers = plantControllers.Where(c => c.Id == filter.PlantControllerId).ToList();
                }
                if (filter.SubnetId != -1)
                {
                    plantControllers = plantControllers.Where(c => c.SubnetId == filter.SubnetId).ToList();
                }

                // Unitaries are the children of the remaining plants, taken from the full list.
                unitaryControllers =
                    _networkData.ListOfUnitaryControllers.Where(c => plantControllers.Select(pc => pc.Id)
                        .Contains(c.PlantControllerId))
                        .ToList();
            }

            // When no case applied (no search and both ids -1), all plant and unitary controllers
            // are kept, so every channel carrying a unitary or owned by a plant controller becomes
            // a row; rows are built exactly as in the multiselect overload.
            return
                _networkData.ListOfChannelCoreModels.Where(
                    c => unitaryControllers.Select(uc => uc.ChannelId).Contains(c.Id) || plantControllers.Select(pc => pc.Id).Contains(c.ControllerId)).OrderBy(c => c.ControllerId).ToList().
                    Select(c => new ChannelDataWithListOfUnitaryControllersViewModel
                    {
                        ChannelCoreModel = c,
                        UnitaryControllerList = unitaryControllers.Where(uc => uc.ChannelId == c.Id).Select(uc => new ControllerViewModel(uc)).ToList(),
                        PlantControllerViewModel = new ControllerViewModel(plantControllers.Where(pc => c.ControllerId == pc.Id).First())
                    });
        }

        #endregion GetData methods

        /// <summary>
        /// Reloads the controller data.
        /// </summary>
        /// <param name="controllerId">The controller identifier.</param>
        public void ReloadControllerData(int controllerId)
        {
            // Runs on a background task; only view models already in cached subscriber lists are
            // patched, and the shared core models are not touched here.
            BackgroundTaskExecutor.Execute(() =>
            {
                var coreControllerData = _controllerService.GetById(controllerId);
                // One controller may appear in several subscribers' cached lists; in each list the
                // first match is patched, plant view models searched before unitary ones.
                foreach (var chanelList in _subscribersData.Values)
                {
                    // A null entry is a subscriber whose cache SetFilter has just reset; its next
                    // GetData rebuilds from the shared model instead.
                    if (chanelList == null) continue;
                    var controller = chanelList.Select(c => c.PlantControllerViewModel)
                        .Concat(chanelList.SelectMany(ch => ch.UnitaryControllerList))
                        .FirstOrDefault(x => x.ControllerId == controllerId);
                    if (controller != null)
                    {
                        // Copies the three checkout percentages, installation status, unique id
                        // and mapped device instance from the stored controller into the cached
                        // view model.
                        controller.PointCheckoutPercentage = coreControllerData.PointCheckoutPercentage;
                        controller.WiringCheckoutPercentage = coreControllerData.WiringCheckoutPercentage;
                        controller.FunctionalChekoutPercentage = coreControllerData.FunctionalCheckoutPercentage;
                        controller.InstallationStatus = coreControllerData.InstallationStatus;
                        controller.UniqueId = coreControllerData.UniqueId;
                        controller.MappedDeviceInstance = coreControllerData.MappedDeviceInstance;
                    }
                }
                // One UI update is raised for all subscribers after the loop, whether or not any
                // view model matched.
                NotifySubscribersUi();
            });
        }

        /// <summary>
        /// Determines whether duplicate [is controller duplicate] [the specified mac address].
        /// </summary>
        /// <param name="controllerUniqueID">The controller unique identifier.</param>
        /// <param name="mappedDeviceInstance"></param>
        /// <param name="controllerId">The controller identifier.</param>
        /// <returns>
        ///   <c>true</c> if duplicate [is controller duplicate] [the specified mac address]; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="BaseException"></exception>
        public bool IsControllerDuplicate(string controllerUniqueID, int mappedDeviceInstance, out int controllerId)
        {
            try
            {
                // Reads the open project's id through the IoC container and asks the controller
                // service whether the unique id and mapped device instance are already in use
                // there; controllerId is filled by the service.
                var projectId = InversionOfControlWrapper.GetInstance().Create<IOpenProjectManager>().GetOpenProjectId();
               return _controllerService.IsControllerDuplicate(controllerUniqueID, mappedDeviceInstance, projectId, out controllerId);

            }
            catch (BaseException)
            {
                // A BaseException passes through unchanged; any other exception is turned into a
                // BaseException carrying its message and a user-facing retry text.
                throw;
            }
            catch (Exception ex)
            {
                throw new BaseException(ex.Message, ex.InnerException, "Operation failed.Try again later");
            }
        }

        #region Discover

        /// <summary>
        /// Discovers all controllers.
        /// </summary>
        public void Discover()
        {
            // Full discovery: every controller is marked offline first, then only those whose
            // instance numbers are in the coordinator's result are marked online.
            ResetRangeOnlineStatus(0, uint.MaxValue);
            if (_networkData == null) return;

            var discoveredInstances = _controllerSummaryCoordinator.Discover();
            // A null result leaves every controller offline and skips the UI notification.
            if (discoveredInstances == null) return;
            //update info about online status
            foreach (var controller in _networkData.ListOfPlantControllerCoreModels.Concat(_networkData.ListOfUnitaryControllers))
            {
                // E.g. a result of {1001, 2002} marks a controller with instance 1001 online and
                // leaves one with 1003 offline.
                if (discoveredInstances.Contains(controller.InstanceNumber))
                {
                    controller.IsOnline = true;
                }
            }

            // I-Am events handled later by OnIamResponseReceived can still mark further
            // controllers online.
            NotifySubscribersUi();
        }

        /// <summary>
        /// Discovers the specified controller.
        /// </summary>
        /// <param name="instanceNumber">The instance number.</param>
        public void DiscoverId(uint instanceNumber)
        {
            // Only this one instance is cleared; the coordinator's result is not read, so here
            // nothing sets IsOnline back to true, and that is left to OnIamResponseReceived.
            ResetRangeOnlineStatus(instanceNumber, instanceNumber);

            _controllerSummaryCoordinator.DiscoverRange(instanceNumber, instanceNumber);

            NotifySubscribersUi();
        }



        /// <summary>
        /// Discovers the range.
        /// </summary>
        /// <param name="minInstanceNumber">The minimum instance number.</param>
        /// <param name="maxInstanceNumber">The maximum instance number.</param>
        public void DiscoverRange(uint minInstanceNumber, uint maxInstanceNumber)
        {
            // Same as DiscoverId for an inclusive range; e.g. (100, 199) clears controllers with
            // instances 100 through 199 and leaves 200 untouched.
            ResetRangeOnlineStatus(minInstanceNumber, maxInstanceNumber);

            _controllerSummaryCoordinator.DiscoverRange(minInstanceNumber, maxInstanceNumber);

            NotifySubscribersUi();
        }

        #endregion Discover

        /// <summary>
        /// Resets the online status of all controllers.
        /// </summary>
        public void NetworkRefresh()
        {
            // The handler is detached while every flag is cleared, so an I-Am event raised during
            // the loop is not handled and cannot mark a controller online mid-reset. Unlike
            // Discover, no discovery starts and no UI update is raised.
            _controllerSummaryCoordinator.IamResponseReceived -= OnIamResponseReceived;

            ResetRangeOnlineStatus(0, uint.MaxValue);

            _controllerSummaryCoordinator.IamResponseReceived += OnIamResponseReceived;
        }

        public void Reconnect(uint ipaddress,uint subnetMask, ushort bacnetPortNumber)
        {
            // Passes the address, mask and BACnet port straight to the coordinator; no shared
            // state or subscriber data changes here.
            _controllerSummaryCoordinator.Reconnect(ipaddress, subnetMask, bacnetPortNumber);
        }

        /// <summary>
        /// Clears data in Shared state and subscribers. 
        /// </summary>
        public void ClearData()
        {
            // Drops the shared model and every subscriber's cached rows but keeps registrations,
            // filters, locks and callbacks, so subscribers keep working after the next LoadData.
            // No UI notification is raised.
            _networkData = null;
            _subscribersData.Clear();
            _plantControllers = null;
            _subnets = null;

            _discoveredControllerMap.Clear();
            _controllerSummaryCoordinator.ClearDiscoveredControllersCache();
        }

        /// <summary>
        /// Unmap controller and update controller's data.
        /// </summary>
        /// <param name="controllerID">The controllerID.</param>
        /// <param name="resetUID"></param>
        /// <returns>Result of unmap operation.</returns>
        public bool UnmapController(int controllerID, bool resetUID=true)
        {

            // The in-memory model is changed before the service call and keeps the change whatever
            // the service returns.
            if (_networkData != null)
            {
                var controller =
                    _networkData.ListOfUnitaryControllers.Concat(_networkData.ListOfPlantControllerCoreModels).
                        FirstOrDefault(x => x.Id == controllerID);
                if (controller!=null)
                {
                    // 0 is written as the mapped device instance; the unique id is cleared only
                    // when resetUID is true.
                    controller.MappedDeviceInstance = 0;
                    if (resetUID)
                    {
                        controller.UniqueId = string.Empty;
                    }
                }
            }

            var result = _controllerService.UnmapController(controllerID, resetUID);
            if (result)
            {
                // Cached view models are refreshed only when the service reports success.
                ReloadControllerData(controllerID);
            }

            return result;
        }

        /// <summary>
        /// Resets the online status of controllers in the range.
        /// </summary>
        /// <param name="minInstanceId">The minimum instance identifier.</param>
        /// <param name="maxInstanceId">The maximum instance identifier.</param>
        public void ResetRangeOnlineStatus(uint minInstanceId, uint maxInstanceId)
        {
            // Bounds are inclusive, so (0, uint.MaxValue) clears every controller; no UI update is
            // raised here, and the discovery methods raise their own.
            if (_networkData == null) return;

            foreach (var controller in _networkData.ListOfUnitaryControllers.Concat(_networkData.ListOfPlantControllerCoreModels)
                .Where(m => m.InstanceNumber >= minInstanceId && m.InstanceNumber <= maxInstanceId))
            {
                controller.IsOnline = false;
            }
        }

        /// <summary>
        /// Loads the network data of the open project.
        /// </summary>
        public void LoadData()
        {
            // Cached rows are cleared at once, so GetData calls before the swap rebuild from the
            // old model.
            _subscribersData.Clear();
            // The project id is read on the calling thread, before any background block runs.
            var projectId = InversionOfControlWrapper.GetInstance().Create<IOpenProjectManager>().GetOpenProjectId();
            NetworkCoreModel newData = null;
            List<ControllerCoreModel> listOfPlantControllerCoreModels = null;
            List<ControllerCoreModel> listOfUnitaryControllerCoreModels = null;
            List<ChannelCoreModel> listOfChannelCoreModels = null;

            // The five blocks pass data forward: the first sets _subnets and _plantControllers,
            // the next three read them, the fourth builds newData from lists set by the second and
            // third, and the last swaps it in; this needs BackgroundTaskExecutor to run them one
            // after another in the order queued.
            BackgroundTaskExecutor.Execute(() =>
            {
                Logger.Debug("NetworkView", () => "SharedNetworkPresenter : LoadData : Start " + TimeProvider.GetCurrentTime());
                _subnets = _subnetService.GetSubnetsByProjectIdPaged(projectId, 0, int.MaxValue).ToList();
                // Plant controller view models come from the service with PlantControllerIds set
                // to -1; the same list later serves GetPlantControllers.
                _plantControllers = _controllerService.GetFiltered(new ControllerSearchParameters
                {
                    ProjectId = projectId,
                    PlantControllerIds = new List<int> { -1 }
                }).Select(c => new ControllerViewModel(c)).ToList();
            });

            BackgroundTaskExecutor.Execute(() =>
            {
                // Core models for the loaded plant controllers, limited to the project's subnets
                // and excluding the CP_HMI controller type.
                listOfPlantControllerCoreModels = _controllerService.GetFiltered(new ControllerSearchParameters
                {
                    SubnetIds = _subnets.Select(s => (int?)s.Id).ToList(),
                    ExcludeControllerType = ControllerTypeMapperHelper.CP_HMI,
                    ProjectId = projectId,
                    ControllerIds = _plantControllers.Select(p => p.ControllerId).ToList()
                }).ToList();
            });

            BackgroundTaskExecutor.Execute(() =>
            {
                listOfChannelCoreModels = _channelService.GetChannelsByControllerIds(_plantControllers.Select(p => p.ControllerId).ToList()).ToList();
            });

            BackgroundTaskExecutor.Execute(() =>
            {
                // Unitary controllers are those whose plant controller id belongs to one of the
                // loaded plant controllers.
                listOfUnitaryControllerCoreModels = _controllerService.GetFiltered(new ControllerSearchParameters
                {
                    PlantControllerIds = _plantControllers.Select(p => p.ControllerId).ToList(),
                    ProjectId = projectId
                }).ToList();

                // newData is captured by the lambdas, so the last block sees the instance built
                // here.
                newData = new NetworkCoreModel
                {
                    ListOfPlantControllerCoreModels = listOfPlantControllerCoreModels,
                    ListOfChannelCoreModels = listOfChannelCoreModels,
                    ListOfUnitaryControllers = listOfUnitaryControllerCoreModels
                };
            });

            // Online flags are carried from the old model to new models with the same database Id;
            // e.g. controller Id 7 online before the reload stays online after it, while a
            // controller new to this load keeps the IsOnline value the service returned.
            BackgroundTaskExecutor.Execute(() =>
            {
                //keep online status of already known controllers
                if (_networkData != null)
                {
                    foreach (var plantController in _networkData.ListOfPlantControllerCoreModels)
                    {
                        var newPlantController = newData.ListOfPlantControllerCoreModels.Where(pc => pc.Id == plantController.Id).FirstOrDefault();
                        if (newPlantController != null)
                        {
                            newPlantController.IsOnline = plantController.IsOnline;
                        }
                    }

                    foreach (var unitaryController in _networkData.ListOfUnitaryControllers)
                    {
                        var newUnitaryController = newData.ListOfUnitaryControllers.Where(pc => pc.Id == unitaryController.Id).FirstOrDefault();
                        if (newUnitaryController != null)
                        {
                            newUnitaryController.IsOnline = unitaryController.IsOnline;
                        }
                    }
                }

                UITaskExecutor.Execute(() =>
                {
                    // Cached rows are cleared again on the UI thread together with the swap,
                    // dropping rows any subscriber built from the old model after the first clear.
                    _subscribersData.Clear();
                    _networkData = newData;
                    NotifySubscribersUi();
                });
                Logger.Debug("NetworkView", () => "SharedNetworkPresenter : LoadData : End " + TimeProvider.GetCurrentTime());
            });
        }

        /// <summary>
        /// Notifies subscribers to update their UI.
        /// </summary>
        private void NotifySubscribersUi()
        {
            lock (_handlersLock)
            {
                foreach (var evs in _subscribersEventHanders.Values)
                {
                    // Only the update callback of each pair is raised, with null event args; null
                    // pairs and null callbacks are skipped.
                    evs?.Item1?.Invoke(this, null);
                }
            }
        }
    }
}
