/*
 * Offers four fixed point filter levels for one controller: plants, point types, point checkout
 * status and wiring checkout status. The constructor fetches each level's option list once from
 * the point summary presenter and keeps it. The header and list lookups then return these by level
 * number. GetPointSummaryContext turns the base class's current selections into a
 * PointSummaryMultipleContext for the controller, with one id list per level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;


namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters.Filters
{
    public class PointFiltersPresenter : BaseFiltersPresenter
    {
        /// <summary>
        /// These strings are returned by GetFilterHeaderName, which maps plants to level 0, point
        /// type to level 1, point checkout status to level 2 and wiring checkout status to level 3.
        /// </summary>
        private const string POINTS_TYPE_STRING_KEY = "PointsType";
        private const string POINT_CHECKOUT_STATUS_STRING_KEY = "PointCheckStatus";
        private const string WIRING_CHECKOUT_STATUS_STRING_KEY = "WiringCheckStatus";
        private const string PLANTS_STRING_KEY = "PlantsFilterType";
        private const string PLANT_CONTROLLER_STRING_KEY = "PlantController";

        /// <summary>
        /// Passed to the base constructor, and it must match the four cases handled by the level
        /// switches below.
        /// </summary>
        private const int POINT_FILTER_LEVELS = 4;
        internal IList<FilterData> _plantNamesFilterData;
        internal IList<FilterData> _pointTypesFilterData;
        internal IList<FilterData> _pointStatusFilterData;
        internal IList<FilterData> _wiringStatusFilterData;

        private IPointSummaryPresenter _pointSummaryPresenter;
        private ControllerViewModel _controller;
        private bool _isWiringCheckout;

        public PointFiltersPresenter(ControllerViewModel controller, bool isWiringCheckout)
            : base(POINT_FILTER_LEVELS)
        {
            // Created first because every loader call below goes through this presenter.
            _pointSummaryPresenter = InversionOfControlWrapper.GetInstance().Create<IPointSummaryPresenter>();

            _controller = controller;
            _isWiringCheckout = isWiringCheckout;
            _plantNamesFilterData = GetPlantNamesForFilter(controller.ControllerId);
            _pointTypesFilterData = GetPointTypesForFilter();
            _pointStatusFilterData = GetPointStatusForFilter();
            // The wiring status level is filled by a second call to the same checkout status
            // loader used for level 2.
            _wiringStatusFilterData = GetPointStatusForFilter();
        }

        public override string GetFilterHeaderName(int level)
        {
            // Levels outside 0 to 3 have no header and return null.
            switch (level)
            {
                case 0:
                    return PLANTS_STRING_KEY;
                case 1:
                    return POINTS_TYPE_STRING_KEY;
                case 2:
                    return POINT_CHECKOUT_STATUS_STRING_KEY;
                case 3:
                    return WIRING_CHECKOUT_STATUS_STRING_KEY;

            }
            return null;
        }

        public override IList<FilterData> GetFiltersList(int level)
        {
            // A level's list is null both for levels outside 0 to 3 and when its loader failed
            // during construction.
            switch (level)
            {
                case 0:
                    return _plantNamesFilterData;
                case 1:
                    return _pointTypesFilterData;
                case 2:
                    return _pointStatusFilterData;
                case 3:
                    return _wiringStatusFilterData;
            }
            return null;
        }

        public override IDictionary<int, IList<FilterData>> GetFilterDictionary()
        {
            // Always holds keys 0 through 3, even when a value is null.
            var dictionary = new Dictionary<int, IList<FilterData>>();
            dictionary.Add(0, GetFiltersList(0));
            dictionary.Add(1, GetFiltersList(1));
            dictionary.Add(2, GetFiltersList(2));
            dictionary.Add(3, GetFiltersList(3));
            return dictionary;
        }

        public PointSummaryMultipleContext GetPointSummaryContext()
        {
            // Controller id and online state are always filled in, and FilterText is set to null
            // here.
            var context = new PointSummaryMultipleContext
            {
                ControllerId = _controller.ControllerId,
                IsControllerOnline = _controller.IsOnline,
                FilterText = null
            };

            // Without an active filter, no id lists are filled in.
            if (!IsActivated)
            {
                return context;
            }

            // When every option at a level is selected, that level's id list is emptied instead of
            // listing each id. Example: with three plant options, selecting all three leaves
            // PlantId empty, while selecting two adds just those two ids.
            if (_selectedFilter[0].Count == _plantNamesFilterData.Count())
            {
                context.PlantId.Clear();
            }
            else
            {
                foreach (var plantNameFilter in _selectedFilter[0])
                {
                    context.PlantId.Add(plantNameFilter.Id);
                }
            }

            // The same all-selected rule applies to point types at level 1.
            if (_selectedFilter[1].Count == _pointTypesFilterData.Count())
            {
                context.PointTypeId.Clear();
            }
            else
            {
                foreach (var pointTypeFilter in _selectedFilter[1])
                {
                    context.PointTypeId.Add(pointTypeFilter.Id);
                }
            }

            // Level 2 selections go to CheckoutStatusId.
            if (_selectedFilter[2].Count == _pointStatusFilterData.Count())
            {
                context.CheckoutStatusId.Clear();
            }
            else
            {
                foreach (var pointStatusFilter in _selectedFilter[2])
                {
                    context.CheckoutStatusId.Add(pointStatusFilter.Id);
                }
            }

            // Level 3 selections go to WiringCheckoutStatusId, and the all-selected test is
            // measured against the level 2 status list's count.
            if (_selectedFilter[3].Count == _pointStatusFilterData.Count())
            {
                context.WiringCheckoutStatusId.Clear();
            }
            else
            {
                foreach (var pointStatusFilter in _selectedFilter[3])
                {
                    context.WiringCheckoutStatusId.Add(pointStatusFilter.Id);
                }
            }

            return context;
        }

        private List<FilterData> GetPlantNamesForFilter(int controllerId)
        {
            try
            {
                var task = _pointSummaryPresenter.GetPlantNamesFilterData(controllerId, true);
                var plantList = task;
                return plantList;
            }
            catch (BaseException exception)
            {
                // Only BaseException is caught and logged. The method then returns null, so the
                // plant level's list stays null, and other exceptions propagate out of the
                // constructor.
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}",
                                                        exception.Message, exception.StackTrace, TimeProvider.GetCurrentTime()));
            }

            return null;
        }
        private List<FilterData> GetPointTypesForFilter()
        {
            try
            {
				var task = _pointSummaryPresenter.GetPointTypesFilterData();
				var pointsList = task;
                return pointsList;
            }
            catch (BaseException exception)
            {
                // After a logged BaseException, the point type list becomes null.
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}",
                                                        exception.Message, exception.StackTrace, TimeProvider.GetCurrentTime()));
            }

            return null;

        }
        private List<FilterData> GetPointStatusForFilter()
        {
            try
            {
				var task = _pointSummaryPresenter.GetPointCheckoutStatusFilterData();
				var checkStatus = task;
                return checkStatus;
            }
            catch (BaseException exception)
            {
                // A failure here leaves whichever status list was being loaded as null, since both
                // status levels use this method.
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}",
                                                        exception.Message, exception.StackTrace, TimeProvider.GetCurrentTime()));
            }

            return null;

        }
    }
}
