/*
 * Builds controller filter levels from the shared network presenter. Level 0 lists the plant
 * controllers returned for subnet id -1, and each later level lists the plant controllers of one
 * subnet. The constructor registers with the shared presenter, loads the subnet and plant lists,
 * then sizes the base presenter to one level per subnet plus one. The finalizer unregisters.
 * Selections kept by the base class are turned into a MultiselectNetworkFilter holding the chosen
 * controller ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Enums;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters.Filters
{
    public class ControllerFiltersPresenter : BaseFiltersPresenter
    {
        /// <summary>
        /// Counts the one level ahead of the per-subnet levels, so level n (n of 1 or more) maps to
        /// subnet index n - 1.
        /// </summary>
        protected const int PLANT_FILTER_ITEM_COUNT = 1;

        protected IList<FilterData> _subnetList;

        protected IList<FilterData> _plantList;

        protected ISharedNetworkPresenter _networkPresenter;

        protected Guid _subscriberId;

        public ControllerFiltersPresenter()
        {
            // The network presenter must be assigned before the list loaders below run, since both
            // of them read from it.
            _networkPresenter = InversionOfControlWrapper.GetInstance().Create<ISharedNetworkPresenter>();
            // The returned id is kept so the finalizer can unregister this same subscription.
            _subscriberId = _networkPresenter.Register();

            _subnetList = GetSubnetListForFilter();
            _plantList = GetPlantControllersList();
            // Example: two subnets give three levels, numbered 0 through 2.
            InitializePresenter(_subnetList.Count + PLANT_FILTER_ITEM_COUNT);
        }

        ~ControllerFiltersPresenter()
        {
            _networkPresenter.Unregister(_subscriberId);
        }

        public override string GetFilterHeaderName(int level)
        {
            // Level 0 and any level past the last subnet return null. With two subnets, level 2
            // returns the name of subnet index 1.
            if (level == 0 || !CheckSubnetIndex(level - 1))
            {
                return null;
            }

            return _subnetList[level - 1].Name;
        }

        public override IList<FilterData> GetFiltersList(int level)
        {
            // Unlike the header lookup, an unmatched level falls back to the level 0 list. Subnet
            // levels query the network presenter on every call instead of reading a stored list.
            if (level == 0 || !CheckSubnetIndex(level - 1))
            {
                return _plantList;
            }

            return GetPlantControllersList(_subnetList[level - 1].Id);
        }

        public override IDictionary<int, IList<FilterData>> GetFilterDictionary()
        {
            var dictionary = new Dictionary<int, IList<FilterData>>();
            // Keys match the level numbers used by GetFiltersList: 0 for the plant list and i + 1
            // for subnet i.
            dictionary.Add(0, _plantList);
            for (var i = 0; i < _subnetList.Count; i++)
            {
                dictionary.Add(i + 1, GetPlantControllersList(_subnetList[i].Id));
            }

            return dictionary;
        }

        public override void ResetFilter(FilterLevel level)
        {
            // Resetting the Name level clears only its own selection and cache. Any other level
            // clears every level except Name.
            if (level == FilterLevel.Name)
            {
                _selectedFilter[(int)level].Clear();
                _cachedFilters[(int)level].Clear();
            }
            else
            {
                foreach (var key in _selectedFilter.Keys.Where(k => k != (int)FilterLevel.Name))
                {
                    _selectedFilter[key].Clear();
                    _cachedFilters[key].Clear();
                }
            }
        }

        public MultiselectNetworkFilter GetNetworkFilter()
        {
            var networkFilter = new MultiselectNetworkFilter
            {
                SubnetId = new List<int>(),
                PlantControllerId = new List<int>()
            };

            // An inactive filter yields empty id lists rather than null.
            if (!IsActivated)
            {
                return networkFilter;
            }

            // Selected controller ids from every level are merged into one list, and SubnetId
            // stays empty. An id selected on two levels appears twice.
            foreach (var item in _selectedFilter)
            {
                foreach (var controller in item.Value.ToList())
                {
                    networkFilter.PlantControllerId.Add(controller.Id);
                }
            }

            return networkFilter;
        }

        private bool CheckSubnetIndex(int index)
        {
            return index >= 0 && index < _subnetList.Count;
        }

        private List<FilterData> GetSubnetListForFilter()
        {
            try
            {
                var subnetListFilterData = new List<FilterData>();

                var subnets = _networkPresenter.Subnets;
                // With no subnets the list is empty, so the presenter ends up with only level 0.
                if (subnets == null || !subnets.Any())
                {
                    return subnetListFilterData;
                }

                subnetListFilterData.Add(new FilterData(-1, string.Empty));
                subnetListFilterData = subnets.Select(x => new FilterData(x.Id, x.SubnetName)).ToList();
                return subnetListFilterData;
            }
            catch (BaseException exception)
            {
                // Only BaseException is caught. It is logged and an empty list is returned so
                // construction still completes, while other exceptions propagate.
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}",
                    exception.Message, exception.StackTrace, TimeProvider.GetCurrentTime()));
                return new List<FilterData>();
            }
        }

        private List<FilterData> GetPlantControllersList(int subnetId = -1)
        {
            try
            {
                var plantControllers = _networkPresenter.GetPlantControllers(subnetId);
                if (plantControllers == null || !plantControllers.Any())
                {
                    return new List<FilterData>();
                }

                var plantControllerFilterList = new List<FilterData>();
                // A blank entry with id -1 leads the list, so two controllers produce three
                // entries. When there are no controllers the list stays empty, without the blank
                // entry.
                plantControllerFilterList.Add(new FilterData(-1, string.Empty));
                plantControllerFilterList.AddRange(
                    plantControllers.Select(x => new FilterData(x.ControllerId, x.ControllerName)));
                return plantControllerFilterList;
            }
            catch (BaseException exception)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}",
                    exception.Message, exception.StackTrace, TimeProvider.GetCurrentTime()));
                return new List<FilterData>();
            }
        }
    }
}
