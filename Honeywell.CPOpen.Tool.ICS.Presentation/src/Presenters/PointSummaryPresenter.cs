/*
 * Turns point data fetched from a controller coordinator into point summary view models and keeps
 * them current as the coordinator reports changes. A full or paged load fills a shared list of
 * view models under a lock. The coordinator event handlers, subscribed in the constructor, later
 * find entries in that list, update them in place and raise presenter events for the view. Every
 * property update goes through a name-keyed table of setters, so the order in which a point's
 * properties arrive decides derived fields such as state text and mode. Mode, relinquish and
 * timeout notifications are relayed outward, and filter lists for plants, point types and checkout
 * states are built with a leading -1 "All" entry.
 */
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    using Enums = Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

    /// <summary>
    /// Presenter that owns the list of displayed point summaries; property updates and checkout
    /// status refreshes only reach points already in that list, so a load must come first.
    /// </summary>
    public class PointSummaryPresenter : IPointSummaryPresenter
    {
        #region "Private member"
        /// <summary>
        /// Private reference to PointSummaryCoordinator
        /// </summary>
        private readonly IPointSummaryCoordinator _pointSummaryCoordinator;

        /// <summary>
        /// Dictionary to map
        /// </summary>
        private IDictionary<string, Action<PointSummaryViewModel, EntityPropertyModel>> _pointSumarryViewModelMapper;

        /// <summary>
        /// Private lock variable
        /// </summary>
        private readonly object _lockForObject = new object();

        /// <summary>
        /// Private collection of PointSummaryViewModel
        /// </summary>
        internal List<PointSummaryViewModel> _listOfPointSummaryViewModels;
        #endregion

        #region "Public constructor"
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pointSummaryCoordinator"></param>
        public PointSummaryPresenter(IPointSummaryCoordinator pointSummaryCoordinator)
        {
            _pointSummaryCoordinator = pointSummaryCoordinator;
            // Each subscription holds this presenter as its target, so the coordinator keeps the
            // presenter reachable while the handlers stay attached.
            _pointSummaryCoordinator.PointPropertiesReceieved += PointSummaryCoordinatorPointPropertiesReceieved;
            _pointSummaryCoordinator.PointPropertiesErrorReceieved += PointSummaryCoordinatorPointPropertiesErrorReceieved;
            _pointSummaryCoordinator.ModeDataReceived += PointSummaryCoordinatorModeDataReceived;
            _pointSummaryCoordinator.RefershModeRequestTimedOut += PointSummaryCoordinatorRefreshModeRequestTimedOut;
            _pointSummaryCoordinator.RelinquishControlCompleted += PointSummaryCoordinatorRelinquishControlCompleted;
            _pointSummaryCoordinator.RelinquishControlRequestTimedOut += PointSummaryCoordinatorRelinquishControlRequestTimedOut;
            // The setter table must exist before any conversion, because ConvertToViewModel looks
            // up every incoming property name in it.
            FillViewModelMapper();
            _listOfPointSummaryViewModels = new List<PointSummaryViewModel>();
        }

        #endregion

        #region "Public method"
        /// <summary>
        /// Get list of pointsummaryviewmodel from controller.
        /// </summary>
        /// <param name="pointSummaryContext"></param>
        /// <returns></returns>
        public IEnumerable<PointSummaryViewModel> GetPointsFromController(PointSummaryContext pointSummaryContext)
        {
            try
            {
                // The whole list is replaced on every full load, so handlers that arrive
                // afterwards only match points from this latest load. The list is cleared under the
                // lock that the property handlers search it under.
                lock (_lockForObject)
                {
                    _listOfPointSummaryViewModels.Clear();
                }
                // The coordinator fetch runs outside the lock, so property handlers on other
                // threads can run during a slow fetch; they find the list empty and skip their
                // update.
                var pointSummaryEntityModels = _pointSummaryCoordinator.GetListofPointSummaryEntityModel(pointSummaryContext);
                // Each entity model becomes a new view model, filled through the same setter table
                // the event handlers use.
                var pointSummaryViewModels = ConvertPointSummaryEntityModelsToViewModels(pointSummaryEntityModels);

                lock (_lockForObject)
                {
                    // The same objects are added to the shared list and returned to the caller, so
                    // later in-place updates by the handlers are visible through the returned
                    // collection too.
                    _listOfPointSummaryViewModels.AddRange(pointSummaryViewModels);
                }

                return pointSummaryViewModels;
            }
            catch (BaseException)
            {
                // Exceptions that are already BaseException pass through unchanged, so their
                // user-facing message is kept.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                // Any other failure is logged as fatal and rewrapped with a user-facing message;
                // the wrapper is given the caught exception's message and inner exception, not the
                // exception object itself.
                throw new BaseException(ex.Message, ex.InnerException, "Failed to load point summary.Try again later.");
            }
        }

        /// <summary>
        /// Get point from controller paged
        /// </summary>
        /// <param name="pointSummaryContext"></param>
        /// <param name="pageNum"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public IEnumerable<PointSummaryViewModel> GetPointsFromControllerPaged(PointSummaryContext pointSummaryContext, uint pageNum, uint pageSize)
        {
            try
            {
                // Only page 0 resets the list and later pages append; for example pageSize 50 with
                // pages 0, 1 and 2 leaves 150 entries, while starting at page 1 keeps whatever an
                // earlier load left.
                if (pageNum == 0)
                {
                    lock (_lockForObject)
                    {
                        _listOfPointSummaryViewModels.Clear();
                    }
                }
                // The page arguments are passed straight to the coordinator; this method does no
                // paging arithmetic of its own.
                var pointSummaryEntityModels = _pointSummaryCoordinator.GetListofPointSummaryEntityModelPaged(pointSummaryContext, pageNum, pageSize);
                var pointSummaryViewModels = ConvertPointSummaryEntityModelsToViewModels(pointSummaryEntityModels);

                lock (_lockForObject)
                {
                    _listOfPointSummaryViewModels.AddRange(pointSummaryViewModels);
                }

                // Only this page's view models are returned, not the accumulated list.
                return pointSummaryViewModels;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(ex.Message, ex.InnerException, "Failed to load point summary.Try again later.");
            }
        }
        #endregion

        #region "Private event handler"
        /// <summary>
        /// Private event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void PointSummaryCoordinatorPointPropertiesReceieved(object sender, EventArgs<PointEntityModel> e)
        {
            var pointSummaryEntityModel = e.Value;
            PointSummaryViewModel pointSummaryViewModel;

            //// as this event runs in sep thread taking safe copy
            lock (_lockForObject)
            {
                // The match uses the data point id alone, so updates for points outside the loaded
                // set are dropped silently.
                pointSummaryViewModel = _listOfPointSummaryViewModels.FirstOrDefault(x => x.DataPointId == pointSummaryEntityModel.PointEntityCommonData.PointId);
            }

            if (pointSummaryViewModel == null)
            {
                return;
            }

            // The update runs outside the lock on the shared object itself, so the list entry
            // changes in place and is never replaced.
            ConvertToViewModel(pointSummaryViewModel, pointSummaryEntityModel);

            if (RefreshPointSummaryList != null)
            {
                // Raised with null event args for a property update; the error handler raises the
                // same event with the error dictionary as args, which is how subscribers can tell
                // the two cases apart.
                RefreshPointSummaryList(this, null);
            }
        }

        private void PointSummaryCoordinatorPointPropertiesErrorReceieved(object sender, EventArgs<Dictionary<int, ErrorDetails>> e)
        {
            if (RefreshPointSummaryList != null)
            {
                // The error dictionary is forwarded unchanged as the event args, and the list of
                // view models is not touched.
                RefreshPointSummaryList(this, e);
            }
        }

        internal void PointSummaryCoordinatorModeDataReceived(object sender, EventArgs<List<PointEntityModel>> e)
        {
            var pointSummaryEntityModels = e.Value;
            var dataPoints = new List<int>();

            foreach (var entityModel in pointSummaryEntityModels)
            {
                //// Mode property is arriving from ReadProperty Multiple call
                PointSummaryViewModel pointSummaryViewModel;
                // Searched under the lock that the loads change the list under.
                lock (_lockForObject)
                {
                    // Mode data is matched by instance number plus the point type converted to its
                    // database type id, not by data point id as in the property handler, so points
                    // sharing an instance number but differing in type stay distinct.
                    pointSummaryViewModel = _listOfPointSummaryViewModels.FirstOrDefault(x => x.InstanceNumber == entityModel.PointEntityCommonData.PointInstanceId && x.DataPointType == PointDataConverter.GetDbPointTypeId((int) entityModel.PointEntityCommonData.PointType));
                }
                //// this is data point just polled, mode arrived without polling , This may be due to check in/refresh is invoked. 
                //// no point in updating, as both take incremental update of mode after sending read.
                if (pointSummaryViewModel == null)
                {
                    //// to collect relinquishcontrol point as mode arrives.
                    //// can't update this viewmodel as it may not CheckedOut, so we need to read it again, but to be safe convert pointEntity model
                    //// user may rightlicked selectedpint for relinquish controll , after sometime poll result arrives
                    pointSummaryViewModel = new PointSummaryViewModel();
                    // The new view model is never added to the list; it only carries id, type and
                    // the converted mode so the point can still be collected for relinquish.
                    pointSummaryViewModel.DataPointId = entityModel.PointEntityCommonData.PointId;
                    pointSummaryViewModel.DataPointType = (int)PointDataConverter.GetDbPointTypeId((int)entityModel.PointEntityCommonData.PointType);
                }

                //// UpdateViewModel
                ConvertToViewModel(pointSummaryViewModel, entityModel);

                //// this collect all point with mode auto and SupportRelinquish
                if (pointSummaryViewModel.DataPointMode == Enums.Mode.Auto)
                {
                    // A point is collected when its mode is Auto and either the relinquish check
                    // accepts its type or the type is Analog, Multistate or Accumulator; an Auto
                    // Analog point is collected whatever SupportRelinquish returns, and a point in
                    // any other mode never is.
                    if (PointSummarySupportRelinquishCoreModel.SupportRelinquish((Enums.DbPointType)pointSummaryViewModel.DataPointType) || (Enums.DbPointType)pointSummaryViewModel.DataPointType == Enums.DbPointType.Analog || (Enums.DbPointType)pointSummaryViewModel.DataPointType == Enums.DbPointType.Multistate || (Enums.DbPointType)pointSummaryViewModel.DataPointType == Enums.DbPointType.Accumulator)
                    {
                        dataPoints.Add(pointSummaryViewModel.DataPointId);
                    }
                }
            }

            if (ModeDataRetrieved != null)
            {
                // Raised for every batch, with an empty list when no point qualifies.
                ModeDataRetrieved(this, new EventArgs<List<int>>(dataPoints));
            }
        }

        /// <summary>
        /// PointSummaryCoordinatorRefreshModeRequestTimedOut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PointSummaryCoordinatorRefreshModeRequestTimedOut(object sender, EventArgs e)
        {
            //// Tell UI to stop progress and Enable menu
            if (RefreshModeRequestTimedOut != null)
            {
                // The coordinator's sender and args are passed on, not this presenter.
                RefreshModeRequestTimedOut(sender, e);
            }
        }

        /// <summary>
        /// PointSummaryCoordinatorRelinquishControlCompleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PointSummaryCoordinatorRelinquishControlCompleted(object sender, EventArgs<bool> e)
        {
            if (RelinquishControlCompleted != null)
            {
                // The completion flag from the coordinator is forwarded unchanged, again with the
                // coordinator as sender.
                RelinquishControlCompleted(sender, e);
            }
        }

        /// <summary>
        /// PointSummaryCoordinatorRelinquishControlRequestTimedOut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PointSummaryCoordinatorRelinquishControlRequestTimedOut(object sender, EventArgs e)
        {
            //// Tell UI to stop progress and Enable menu
            if (RelinquishControlRequestTimedOut != null)
            {
                // Forwarded with the coordinator's sender and args, like the mode timeout.
                RelinquishControlRequestTimedOut(sender, e);
            }
        }
        #endregion

        #region "Private methods"
        /// <summary>
        /// Convert PointSummaryEntityModels To ViewModels
        /// </summary>
        /// <param name="pointSummaryEntityModels"></param>
        /// <returns></returns>
        private List<PointSummaryViewModel> ConvertPointSummaryEntityModelsToViewModels(IEnumerable<PointEntityModel> pointSummaryEntityModels)
        {
            var pointSummaryViewModels = new List<PointSummaryViewModel>();
            foreach (var pointEntityModel in pointSummaryEntityModels)
            {
                var pointSummaryViewModel = new PointSummaryViewModel();
                // Each view model starts empty, so fields whose properties are absent keep their
                // defaults.
                ConvertToViewModel(pointSummaryViewModel, pointEntityModel);
                pointSummaryViewModels.Add(pointSummaryViewModel);
            }

            return pointSummaryViewModels;
        }

        /// <summary>
        /// Convert EntityModel to ViewModel
        /// </summary>
        /// <param name="pointSummaryViewModel"></param>
        /// <param name="pointEntityModel"></param>
        /// <returns></returns>
        private PointSummaryViewModel ConvertToViewModel(PointSummaryViewModel pointSummaryViewModel, PointEntityModel pointEntityModel)
        {
            // Properties are applied in arrival order and names missing from the table are
            // ignored; PresentValue reads DataPointType and AllStates, and OutOfService reads
            // DataPointType, so those setters only work fully when PointType and StateText came
            // earlier in this list or in an earlier update.
            foreach (var entityPropertyModel in pointEntityModel.ListOfPropertyDetailsModel)
            {
                if (_pointSumarryViewModelMapper.ContainsKey(entityPropertyModel.Name))
                {
                    _pointSumarryViewModelMapper[entityPropertyModel.Name](pointSummaryViewModel, entityPropertyModel);
                }
            }

            // The same instance passed in is returned, already modified.
            return pointSummaryViewModel;
        }

        /// <summary>
        /// FillViewModelMapper
        /// </summary>
        private void FillViewModelMapper()
        {
            // Keys use the default case-sensitive string comparison and a repeated property name
            // is simply applied again. Convert.ToInt32 gives 0 for null and throws on non-numeric
            // text, and the enum casts store any integer, including values with no named member.
            _pointSumarryViewModelMapper = new Dictionary<string, Action<PointSummaryViewModel, EntityPropertyModel>>
            {
                { "PointId", (vm, epm) => vm.DataPointId = TypeCast.ToInt(epm.Value) },
                { "PointName", (vm, epm) => vm.DataPointName = ToString(epm.Value) },
                { "PointType", (vm, epm) => vm.DataPointType = Convert.ToInt32(epm.Value) },
                { "Description", (vm, epm) => vm.PointDescription = ToString(epm.Value) },
                { "PresentValue", (vm, epm) => UpdatePresentValue(vm, epm) },
                { "PriorityArray", (vm, epm) => UpdatePriorityArrayAndMode(vm, epm) },
                { "EventState", (vm, epm) => vm.EventState = PointPresenterHelper.GetEventStateString(epm.Value) },
                { "OutOfService", (vm, epm) => UpdateOutOfServiceAndMode(vm, epm) },
                { "ControllerId", (vm, epm) => vm.ControllerId = TypeCast.ToInt(epm.Value) },
                { "ControllerInstanceNumber", (vm, epm) => vm.ControllerInstanceNumber = TypeCast.ToInt(epm.Value) },
                { "PointInstanceId", (vm, epm) => vm.InstanceNumber = TypeCast.ToInt(epm.Value) },
                { "EngineeringUnit", (vm, epm) => vm.EngineeringUnit = ToString(epm.Value) },
                {"StateText",(vm,epm)=>vm.AllStates=ToString(epm.Value)},
                { "CheckoutStatus", (vm, epm) => vm.PointCheckoutStatus = (Enums.PointCheckoutStatus)Convert.ToInt32(epm.Value) },
                { "WiringCheckoutStatus", (vm, epm) => vm.WiringCheckoutStatus = (Enums.PointCheckoutStatus)Convert.ToInt32(epm.Value) }
            };
        }

        private void UpdatePresentValue(PointSummaryViewModel vm, EntityPropertyModel epm)
        {
            // PresentValue is always stored as text; state text is only recomputed when the type
            // supports it and the state list is already known.
            vm.PresentValue = ToString(epm.Value);
            if (PointPresenterHelper.PointSupportsStateText(vm.DataPointType)
                && !string.IsNullOrEmpty(vm.AllStates))
            {
                // The three multistate types use the Mv variant of the state text lookup; every
                // other state text type uses the generic one.
                if (vm.DataPointType == (int)Enums.DbPointType.MultiStateInput
                    || vm.DataPointType == (int)Enums.DbPointType.MultiStateOutput
                    || vm.DataPointType == (int)Enums.DbPointType.MultiStateValue)
                {
                    vm.StateText = PointPresenterHelper.GetStateTextStringForMv(vm.AllStates, vm.PresentValue);
                }
                else
                {
                    vm.StateText = PointPresenterHelper.GetStateTextString(vm.AllStates, vm.PresentValue);
                }
            }
        }

        private void UpdatePriorityArrayAndMode(PointSummaryViewModel vm, EntityPropertyModel epm)
        {
            vm.PriorityArray = ToString(epm.Value);
            // Mode is derived from the priority array text on each update, so it can replace a
            // mode set by OutOfService earlier in the same pass, and OutOfService arriving later
            // can replace it in turn.
            vm.DataPointMode = PointDataConverter.GetMode(vm.PriorityArray);
        }

        private void UpdateOutOfServiceAndMode(PointSummaryViewModel vm, EntityPropertyModel epm)
        {
            // Only the three binary types derive mode from OutOfService; for any other type the
            // property is ignored, and the out-of-service flag itself is never stored.
            if (vm.DataPointType == (int)Enums.DbPointType.BinaryInput || vm.DataPointType == (int)Enums.DbPointType.BinaryOutput || vm.DataPointType == (int)Enums.DbPointType.BinaryValue)
            {
                bool isOutOfService = false;
                // bool.TryParse accepts "True" or "false" in any letter case with surrounding
                // whitespace; null or any other text leaves the mode unchanged.
                if (bool.TryParse(epm.Value?.ToString(), out isOutOfService))
                {
                    vm.DataPointMode = PointDataConverter.GetMode(isOutOfService);
                }
            }
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToString(object value)
        {
            // Null becomes an empty string, so the string fields filled through this table never
            // receive null.
            if (value != null)
            {
                return value.ToString();
            }

            return string.Empty;
        }
        #endregion

        #region "Public Methods"

        #region "Value related"
        /// <summary>
        /// RefreshValues
        /// </summary>
        /// <param name="datapointIdsToRefresh"></param>
        /// <param name="isControllerOnline"></param>
        public void RefreshValues(IList<int> datapointIdsToRefresh, bool isControllerOnline)
        {
            try
            {
                // An offline controller, a null list or an empty list all make this a silent
                // no-op; nothing is returned either way.
                if (isControllerOnline && datapointIdsToRefresh != null && datapointIdsToRefresh.Count > 0)
                {
                    _pointSummaryCoordinator.RefreshValuesFromController(datapointIdsToRefresh);
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(ex.Message, ex.InnerException, "Failed to refresh point summary.");
            }
        }

        /// <summary>
        /// GetPlantNamesFilterData
        /// </summary>
        /// <returns></returns>
        public List<FilterData> GetPlantNamesFilterData(int controllerId, bool includeAll = true)
        {
            try
            {
                // Each plant key and value pair becomes one FilterData entry, in the order the
                // coordinator gives them.
                var plantData = _pointSummaryCoordinator.GetPlantData(controllerId).ToList();
                var plantsFilterData = plantData.Select(x => new FilterData(x.Key, x.Value)).ToList();

                //// insert(0,all plants) in filterData
                if (includeAll)
                {
                    // The -1 sentinel goes first, so two plants give three entries with "All
                    // Plants" at index 0; with includeAll false only the plants are returned.
                    plantsFilterData.Insert(0, new FilterData(-1, "All Plants"));
                }
                return plantsFilterData;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(ex.Message, ex.InnerException, "Failed to load point summary.Try again later.");
            }
        }

        public List<FilterData> GetPointTypesFilterData()
        {
            // This method has no try/catch, so a failure propagates unwrapped rather than as a
            // BaseException.
            var pointTypeFilterData = PointTypeMapperHelper.GetAllPointTypes().ToList().Select(x => new FilterData(x.Key, x.Value)).ToList();
            // The -1 "All Point Types" entry is always prepended, giving one more entry than the
            // mapper holds.
            pointTypeFilterData.Insert(0, new FilterData(-1, "All Point Types"));
            return pointTypeFilterData;
        }

        public List<FilterData> GetPointCheckoutStatusFilterData()
        {
            var pointCheckStatusData = PointTypeMapperHelper.GetPointCheckoutStatusMapper().ToList().Select(x => new FilterData(x.Key, x.Value)).ToList();
            // Like the point types list, the -1 entry always sits at index 0 ahead of the mapper's
            // statuses.
            pointCheckStatusData.Insert(0, new FilterData(-1, "All Point Check Status"));
            return pointCheckStatusData;
        }

        public void UpdatePointCheckoutStatus(bool isWiring)
        {
            try
            {
                // The ids of all currently listed points go to the coordinator in one call; each
                // returned pair maps a data point id (Key) to a raw status that
                // CheckoutStatusHelper converts.
                foreach (var pointStatusInfo in _pointSummaryCoordinator.GetPointCheckoutStatus(_listOfPointSummaryViewModels.Select(x => x.DataPointId).ToList(), isWiring))
                {
                    PointSummaryViewModel pointSummaryViewModel;
                    //// as this event runs in sep thread taking safe copy
                    lock (_lockForObject)
                    {
                        pointSummaryViewModel = _listOfPointSummaryViewModels.FirstOrDefault(x => x.DataPointId == pointStatusInfo.Key);
                    }

                    // Ids returned for points no longer in the list are skipped.
                    if (pointSummaryViewModel != null)
                    {
                        // isWiring selects which of the two status fields is written; the other
                        // field keeps its value.
                        if (!isWiring)
                        {
                            pointSummaryViewModel.PointCheckoutStatus = CheckoutStatusHelper.GetPointCheckoutStatus(pointStatusInfo.Value);
                        }
                        else
                        {
                            pointSummaryViewModel.WiringCheckoutStatus = CheckoutStatusHelper.GetPointCheckoutStatus(pointStatusInfo.Value);
                        }
                    }
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(ex.Message, ex.InnerException, "Failed to load point summary.Try again later.");
            }
        }

        #endregion

        #region "Mode related"
        /// <summary>
        /// RequestRefreshModeForAll
        /// </summary>
        public bool RequestRefreshModeForAll(bool isControllerOnline, int controllerId)
        {
            try
            {
                // When offline, false is returned without contacting the coordinator.
                if (isControllerOnline)
                {
                    return _pointSummaryCoordinator.RequestModeDataForDatapoints(controllerId);
                }

                return false;
            }
            catch (Exception ex)
            {
                // Unlike the load methods, failures here are logged at error level and reported as
                // false instead of thrown, so a caller sees the same result for an exception, an
                // offline controller or a refused request.
                Logger.Error("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                return false;
            }
        }

        /// <summary>
        /// RequestRelinquishControlForAll
        /// </summary>
        public bool RequestRelinquishControlForAll(bool isControllerOnline)
        {
            try
            {
                if (isControllerOnline)
                {
                    // The coordinator's boolean is returned as is; this call takes no point ids,
                    // unlike the mode refresh, which passes a controller id.
                    return _pointSummaryCoordinator.RequestRelinquishControlForAllPoints();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed and reported as false, matching the mode refresh
                // request.
                Logger.Error("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                return false;
            }
        }
        #endregion

        /// <summary>
        /// HasPoints
        /// </summary>
        /// <returns></returns>
        public bool HasPoints()
        {
            // True once any load has added a point; a page 0 load that returns nothing leaves it
            // false, because the list was cleared first.
            return _listOfPointSummaryViewModels.Count > 0;
        }

        #endregion

        #region "Events"

        /// <summary>
        /// Event raised on receiving all point data from controller
        /// </summary>
        public event EventHandler RefreshPointSummaryList;
        /// <summary>
        /// ModeDataRetrieved
        /// </summary>
        public event EventHandler<EventArgs<List<int>>> ModeDataRetrieved;
        /// <summary>
        /// RefreshModeRequestTimedOut
        /// </summary>
        public event EventHandler RefreshModeRequestTimedOut;
        /// <summary>
        /// Relinquish event
        /// </summary>
        public event EventHandler<EventArgs<bool>> RelinquishControlCompleted;
        /// <summary>
        /// RelinquishControlRequestTimedOut
        /// </summary>
        public event EventHandler RelinquishControlRequestTimedOut;

        #endregion
    }
}
