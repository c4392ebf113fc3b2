namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Honeywell.CpOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Core.Common;
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using Interfaces = Honeywell.CPOpen.Tool.ICS.Interfaces;
    using TimeProvider = Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.TimeProvider;

    /// <summary>
    /// Class defining the point summary presenter.
    /// </summary>
    public abstract class FCPointSummaryPresenterBase 
    {
        #region Fields

        /// <summary>
        /// The point summary coordinator.
        /// </summary>
        protected readonly IFCPointSummaryCoordinator _pointSummaryCoordinator;

        /// <summary>
        /// The instance of list of point summary view model.
        /// </summary>
        protected internal List<FCPointSummaryViewModel> _listOfPointSummaryViewModels;

        /// <summary>
        /// The instance of dictionary of string and point summary view model.
        /// </summary>
        private IDictionary<string, Action<FCPointSummaryViewModel, EntityPropertyModel>> _pointSummaryViewModelMapper;

        #endregion

        #region Public Event Handlers

        /// <summary>
        /// Occurs when mode data is received. Invoke data to refresh mode.
        /// </summary>
        public event EventHandler<EventArgs<List<int>>> ModeDataReceived;

        /// <summary>
        /// Occurs when refresh mode request time out.
        /// </summary>
        public event EventHandler RefreshModeRequestTimedOut;

        /// <summary>
        /// Occurs when relinquish control completed.
        /// </summary>
        public event EventHandler<EventArgs<bool>> RelinquishControlCompleted;

        /// <summary>
        /// Occurs when relinquish control request is timedout.
        /// </summary>
        public event EventHandler RelinquishControlRequestTimedOut;

        /// <summary>
        /// Occurs when refresh point summary list.
        /// </summary>
        public event EventHandler RefreshPointSummaryList;

        /// <summary>
        /// Occurs when present value updated.
        /// </summary>
        public event EventHandler<EventArgs<WriteResult>> UpdatePresentValueCompleted;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the list of point view models.
        /// </summary>
        public List<FCPointSummaryViewModel> PointViewModels
        {
            get
            {
                // This returns the presenter's own list, so changes made by callers or by incoming
                // data are seen on both sides.
                return this._listOfPointSummaryViewModels;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FCPointSummaryPresenterBase"/> class.
        /// </summary>
        /// <param name="pointSummaryCoordinator">
        /// The point summary coordinator.
        /// </param>
        public FCPointSummaryPresenterBase(IFCPointSummaryCoordinator pointSummaryCoordinator)
        {
            this._pointSummaryCoordinator = pointSummaryCoordinator;
            this._pointSummaryCoordinator.PointPropertiesReceieved += this.PointSummaryCoordinatorPointPropertiesReceieved;
            this._pointSummaryCoordinator.PointPropertiesErrorReceieved += this.PointSummaryCoordinatorPointPropertiesErrorReceieved;
            this._pointSummaryCoordinator.UpdatePresentValueCompleted += this.OnPresentValueUpdated;
            this._pointSummaryCoordinator.ModeDataReceived += this.OnModeDataReceived;
            this._pointSummaryCoordinator.RefershModeRequestTimedOut += this.OnRefreshModeRequestTimedOut;
            this._pointSummaryCoordinator.RelinquishControlCompleted += this.OnRelinquishControlCompleted;
            this._pointSummaryCoordinator.RelinquishControlRequestTimedOut += this.OnRelinquishControlRequestTimedOut;

            this._listOfPointSummaryViewModels = new List<FCPointSummaryViewModel>();

            // The mapper must exist before any coordinator event runs ConvertToViewModel. The
            // handlers are attached above, so building it here leaves no call path that could use
            // it first.
            this.FillViewModelMapper();
        }
        #endregion        

        #region Protected Methods

        /// <summary>
        /// Method to sort the point datee.
        /// </summary>
        /// <param name="unsortedList">List of FCPointSummaryViewModel instance</param>
        /// <returns>sorted List of FCPointSummaryViewModel instance.</returns>
        protected List<FCPointSummaryViewModel> SortData(List<FCPointSummaryViewModel> unsortedList)
        {
            // Pinned points come first, because descending order puts true above false. Each group
            // is then ordered by name with the default string comparer, so a null name sorts ahead
            // of any text. For example, unpinned "B" and "A" with pinned "C" give C, A, B.
            var sortedList =
                            unsortedList.OrderByDescending(m => m.IsPinned)
                                .ThenBy(m => m.DataPointName).ToList();
            return sortedList;
        }

#endregion

        #region Private Event Handlers

        internal void OnModeDataReceived(object sender, EventArgs<List<PointEntityModel>> args)
        {
            List<PointEntityModel> receivedData = args.Value;

            //This list will contain the list of data points which needs to get refreshed
            //with available data.
            List<int> listOfDataPointsToRefresh = new List<int>();
            foreach (var propertyList in receivedData)
            {
                // Points are matched on instance number plus converted type, not on point id. A
                // point with no matching row gets a temporary view model that is converted but
                // never added to the list; it only supplies an id for the refresh list.
                var vm = this._listOfPointSummaryViewModels.FirstOrDefault(x => x.InstanceNumber == propertyList.PointEntityCommonData.PointInstanceId
                    && x.DataPointType == PointDataConverter.GetDbPointTypeId((int)propertyList.PointEntityCommonData.PointType));

                if (vm == null)
                {
                    vm = new FCPointSummaryViewModel();
                    vm.DataPointId = propertyList.PointEntityCommonData.PointId;
                    vm.DataPointType = PointDataConverter.GetDbPointTypeId((int)propertyList.PointEntityCommonData.PointType);
                }

                this.ConvertToViewModel(vm, propertyList);

                //if point is mode(Auto), add it to the refresh list
                if (vm.DataPointMode == Interfaces.Common.Enums.Mode.Auto)
                {
                    // Only points in Auto mode are refreshed, and only if their type supports
                    // relinquish or is AI, AO or AV. Every other point is converted but its id
                    // is left out.
                    if (PointSummarySupportRelinquishCoreModel.SupportRelinquish((DbPointType)vm.DataPointType) ||
                        vm.DataPointType == (int)DbPointType.AI ||
                        vm.DataPointType == (int)DbPointType.AO ||
                        vm.DataPointType == (int)DbPointType.AV)
                    {
                        listOfDataPointsToRefresh.Add(vm.DataPointId);
                    }
                }
            }

            if (this.ModeDataReceived != null)
            {
                // This is raised even when the list is empty, so subscribers must handle having no
                // ids to refresh.
                this.ModeDataReceived(this, new EventArgs<List<int>>(listOfDataPointsToRefresh));
            }
        }

        private void OnRefreshModeRequestTimedOut(object sender, System.EventArgs args)
        {
            if (this.RefreshModeRequestTimedOut != null)
            {
                // The coordinator's sender and arguments are passed on as they are.
                this.RefreshModeRequestTimedOut(sender, args);
            }
        }

        private void OnRelinquishControlCompleted(object sender, EventArgs<bool> args)
        {
            if (this.RelinquishControlCompleted != null)
            {
                // The relinquish result flag reaches the view as the coordinator sent it.
                this.RelinquishControlCompleted(sender, args);
            }
        }

        private void OnRelinquishControlRequestTimedOut(object sender, System.EventArgs args)
        {
            if (this.RelinquishControlRequestTimedOut != null)
            {
                this.RelinquishControlRequestTimedOut(sender, args);
            }
        }

        /// <summary>
        /// Request refreshing of point summary page with available point ids.
        /// </summary>
        /// <param name="datapointIdsToRefresh">
        /// The list of datapoint ids to be refreshed.
        /// </param>
        /// <param name="isControllerOnline">
        /// The controller online flag.
        /// </param>
        public void RefreshValues(IList<int> datapointIdsToRefresh, bool isControllerOnline)
        {
            try
            {
                // When the controller is offline this call does nothing and raises no event.
                if (isControllerOnline)
                {
                    this._pointSummaryCoordinator.RefreshValuesFromController(datapointIdsToRefresh);
                }
            }
            catch (BaseException)
            {
                // BaseException is passed up unchanged so it is not wrapped twice. Any other
                // exception is logged and converted into a BaseException.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Fatal(
                    "Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(ex.Message, ex.InnerException, "Failed to refresh point summary.");
            }
        }

        /// <summary>
        /// the method to receive the property of point
        /// </summary>
        /// <param name="sender">
        /// The sender instance.
        /// </param>
        /// <param name="e">
        /// The point properties entity model
        /// </param>
        protected internal void PointSummaryCoordinatorPointPropertiesReceieved(object sender, EventArgs<PointEntityModel> e)
        {
            var pointSummaryEntityModel = e.Value;

            // Properties for a point id that has no row are dropped, and no list refresh is raised
            // for them.
            var associatedViewModel = (from x in this._listOfPointSummaryViewModels where x.DataPointId == pointSummaryEntityModel.PointEntityCommonData.PointId select x).FirstOrDefault();
            if (associatedViewModel == null)
            {
                return;
            }

            // The row is updated in place, so the view sees the change through the shared list
            // once the refresh event fires.
            this.ConvertToViewModel(associatedViewModel, pointSummaryEntityModel);

           if (this.RefreshPointSummaryList != null)
           {
                this.RefreshPointSummaryList(this, null);
           }
        }

        private void PointSummaryCoordinatorPointPropertiesErrorReceieved(object sender, EventArgs<Dictionary<int, ErrorDetails>> e)
        {
            // An error still raises a refresh, so the view redraws with whatever values the rows
            // hold.
            if (this.RefreshPointSummaryList != null)
            {
                this.RefreshPointSummaryList(this, null);
            }
        }
        #endregion        

        /// <summary>
        /// the method to convert the entity model to view model.
        /// </summary>
        /// <param name="pointSummaryViewModel">
        /// The FCPointSummaryViewModel instance.
        /// </param>
        /// <param name="pointEntityModel">
        /// The PointEntityModel instance.
        /// </param>
        /// <returns>FCPointSummaryViewModel instance.</returns>
        protected FCPointSummaryViewModel ConvertToViewModel(FCPointSummaryViewModel pointSummaryViewModel, PointEntityModel pointEntityModel)
        {
            foreach (var property in pointEntityModel.ListOfPropertyDetailsModel)
            {
                // Property names with no handler are ignored, so unknown properties leave the row
                // untouched.
                if (this._pointSummaryViewModelMapper.ContainsKey(property.Name))
                {
                    this._pointSummaryViewModelMapper[property.Name].Invoke(pointSummaryViewModel, property);
                }
            }
            
            return pointSummaryViewModel;
        }

        /// <summary>
        /// the method to convert the entity model to list view model.
        /// </summary>
        /// <param name="entityModelsList">
        /// The PointEntityModel instance.
        /// </param>
        /// <returns>
        /// List of FCPointSummaryViewModel instance.
        /// </returns>
        protected List<FCPointSummaryViewModel> ConvertToViewModels(IEnumerable<PointEntityModel> entityModelsList)
        {
            // Output order follows the input order. Sorting is left to SortData.
            List<FCPointSummaryViewModel> pointSummaryViewModel = new List<FCPointSummaryViewModel>();
            foreach (var entityModel in entityModelsList)
            {
                // Each entity gets a fresh row that is returned to the caller but not stored in
                // the presenter's list.
                FCPointSummaryViewModel p = new FCPointSummaryViewModel();
                this.ConvertToViewModel(p, entityModel);
                pointSummaryViewModel.Add(p);
            }

            return pointSummaryViewModel;
        }

        protected void FillViewModelMapper()
        {
            // Property handlers run in the order the entity lists its properties, so later ones
            // overwrite earlier ones. "PointName" and "Name" both set the name, "PresentValue" and
            // "DefaultValue" both set the value, "PointInstanceId" and "InstanceId" both set the
            // instance number, and "PriorityArray" and "OutOfService" both set the mode. State
            // text is only computed if "StateText" and "PointType" arrive before the value, and
            // "OutOfService" only changes the mode if the type is already set.
            this._pointSummaryViewModelMapper = new Dictionary<string, Action<FCPointSummaryViewModel, EntityPropertyModel>>
            {
                { "PointId", (vm, epm) => vm.DataPointId = Interfaces.Common.Util.TypeCast.ToInt(epm.Value) },
                { "PointName", (vm, epm) => vm.DataPointName = epm.Value?.ToString() },
                { "PointType", (vm, epm) => vm.DataPointType = Convert.ToInt32(epm.Value) },
                { "PresentValue", (vm, epm) => UpdatePresentValue(vm, epm.Value?.ToString())},
                { "PriorityArray", (vm, epm) => vm.DataPointMode = PointDataConverter.GetMode(epm.Value?.ToString())},
                { "EventState", (vm, epm) => vm.EventState = PointPresenterHelper.GetEventStateString(epm.Value)},
                { "OutOfService", (vm, epm) => UpdateOutOfServiceAndMode(vm, epm)},
                { "ControllerId", (vm, epm) => vm.ControllerId = Interfaces.Common.Util.TypeCast.ToInt(epm.Value) },
                { "PlantId", (vm, epm) => vm.PlantId = Interfaces.Common.Util.TypeCast.ToInt(epm.Value) },
                { "ControllerInstanceNumber", (vm, epm) => vm.ControllerInstanceNumber = Interfaces.Common.Util.TypeCast.ToInt(epm.Value) },
                { "PointInstanceId", (vm, epm) => vm.InstanceNumber = Interfaces.Common.Util.TypeCast.ToInt(epm.Value) },
                { "EngineeringUnit", (vm, epm) => vm.EngineeringUnit = epm.Value?.ToString() },
                { "StateText", (vm, epm) => vm.AllStates = epm.Value?.ToString() },
                { "IsAdded", (vm, epm) => vm.IsAdded = Interfaces.Common.Util.TypeCast.ToBool(epm.Value) },
                { "IsPinned", (vm, epm) => vm.IsPinned = Interfaces.Common.Util.TypeCast.ToBool(epm.Value) },
                { "NumberOfStates", (vm, epm) => vm.NumberOfStates = Interfaces.Common.Util.TypeCast.ToString(epm.Value) },
                { "Name", (vm, epm) => vm.DataPointName = epm.Value?.ToString() },
                { "Unit", (vm, epm) => vm.EngineeringUnit = epm.Value?.ToString() },
                { "DefaultValue", (vm, epm) => UpdatePresentValue(vm, epm.Value?.ToString())},
                { "InstanceId",  (vm, epm) => vm.InstanceNumber = Interfaces.Common.Util.TypeCast.ToInt(epm.Value) },
                { "Description", (vm, epm) => vm.PointDescription = epm.Value?.ToString() }
            };
        }

        protected void UpdatePresentValue(FCPointSummaryViewModel vm, string value)
        {
            vm.PresentValue = value;

            // For types without state text, only the present value is stored.
            if (PointPresenterHelper.PointSupportsStateText(vm.DataPointType))
            {
                // With no state list, StateText keeps its previous value rather than being
                // cleared.
                if (!string.IsNullOrEmpty(vm.AllStates))
                {
                    // The multistate types MV, MI and MO use a separate helper for turning the
                    // value into state text. Other types that support state text use the general
                    // one.
                    if (vm.DataPointType == (int)DbPointType.MV ||
                        vm.DataPointType == (int)DbPointType.MI ||
                        vm.DataPointType == (int)DbPointType.MO)
                    {
                        vm.StateText = PointPresenterHelper.GetStateTextStringForMv(vm.AllStates, vm.PresentValue);
                    }
                    else
                    {
                        vm.StateText = PointPresenterHelper.GetStateTextString(vm.AllStates, vm.PresentValue);
                    }
                }
            }
        }

        protected void UpdateOutOfServiceAndMode(FCPointSummaryViewModel vm, EntityPropertyModel epm)
        {
            //update out of service and mode
            if (vm.DataPointType == (int)DbPointType.AI || vm.DataPointType == (int)DbPointType.AO || vm.DataPointType == (int)DbPointType.AV)
            {
                bool outOfServiceMode = false;
                // A value that does not parse as a boolean leaves the mode as it was.
                if (bool.TryParse(epm.Value?.ToString(), out outOfServiceMode))
                {
                    vm.DataPointMode = PointDataConverter.GetMode(outOfServiceMode);
                }
            }
        }

        /// <summary>
        /// API to update the edited present value for a point, it will call core layer to update the present value in controller
        /// </summary>
        /// <param name="pointId">id of the point</param>
        /// <param name="value">present value</param>
        /// <param name="isControllerOnline">controller status</param>
        /// <returns>true if update was success, false otherwise</returns>
        public bool UpdatePresentValue(int pointId, string value, bool isControllerOnline)
        {
            // When the controller is offline, or the point id has no row, no write is attempted
            // and false is returned.
            if (isControllerOnline)
            {
                var associatedViewModel = this._listOfPointSummaryViewModels.Find(m=>m.DataPointId == pointId);
                if (associatedViewModel != null)
                {
                    // The row is changed only after the coordinator reports the write succeeded.
                    // On failure the shown value stays as it was and false is returned.
                    if (this._pointSummaryCoordinator.UpdatePresentValue(pointId, value))
                    {
                        // This runs the same state text logic used for incoming data, so the
                        // displayed state text follows the new value.
                        this.UpdatePresentValue(associatedViewModel, value);
                        return true;
                    }
                }
            }

            return false;
        }
        #region Presenter to View Communication

        protected void OnPresentValueUpdated(object s, EventArgs<WriteResult> e)
        {
            if (this.UpdatePresentValueCompleted != null)
            {
                // The presenter is the sender here, while the coordinator's result arguments are
                // passed through unchanged.
                this.UpdatePresentValueCompleted(this, e);
            }
        }
        
        #endregion End of Presenter to View Communication
    }
}
