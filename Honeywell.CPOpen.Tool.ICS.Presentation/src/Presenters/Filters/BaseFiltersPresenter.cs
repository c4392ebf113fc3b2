/*
 * Base for presenters that hold a set of selected filters for each numbered level, from 0 to
 * levels - 1. Each level has a live selection and a cached copy, both hash sets that use
 * FilterDataComparer for equality. CacheFilters saves the live selection and ResetToCachedFilters
 * restores it, which lets a caller take a snapshot and later discard changes. Subclasses provide
 * each level's available filters and header names, and ApplyAllFilters uses those filters to
 * select a whole level.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;

#endregion

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters.Filters
{
    public abstract class BaseFiltersPresenter : IFiltersPresenter
    {
        /// <summary>
        /// Maps each level to its selected filters. The map stays null until InitializePresenter
        /// runs, which the parameterless constructor does not do.
        /// </summary>
        internal IDictionary<int, ISet<FilterData>> _selectedFilter;
        protected IDictionary<int, ISet<FilterData>> _cachedFilters;
        protected int _filterLevel;
        /// <summary>
        /// Id of the "any" entry that a level's filter list may contain. Selecting all filters on a
        /// level never adds it.
        /// </summary>
        public const int ANY_FILTER_DATA_ID = -1;

        public bool IsActivated { get; set; }

        protected BaseFiltersPresenter()
        {
        }

        protected BaseFiltersPresenter(int levels)
        {
            InitializePresenter(levels);
        }

        /// <summary>
        /// Replaces both maps with new empty ones, dropping any earlier selection. Example: levels
        /// = 3 creates keys 0, 1 and 2 in each map.
        /// </summary>
        public void InitializePresenter(int levels)
        {
            _selectedFilter = new Dictionary<int, ISet<FilterData>>();
            _cachedFilters = new Dictionary<int, ISet<FilterData>>();
            for (var i = 0; i < levels; i++)
            {
                _selectedFilter.Add(i, new HashSet<FilterData>(new FilterDataComparer()));
                _cachedFilters.Add(i, new HashSet<FilterData>(new FilterDataComparer()));
            }
        }

        /// <summary>
        /// Adds the selection counts of all levels. Example: with counts {0: 2, 1: 1, 2: 0} the
        /// result is 3. It returns 0 before initialization.
        /// </summary>
        public int TotalFiltersSelectedNumber()
        {
            var numberSelectedFilters = 0;
            if (_selectedFilter == null)
            {
                return numberSelectedFilters;
            }

            numberSelectedFilters = _selectedFilter.Keys.Sum(key => SelectedFiltersNumber(key));
            return numberSelectedFilters;
        }

        /// <summary>
        /// Same sum but skips level 0. With counts {0: 2, 1: 1, 2: 0} the result is 1.
        /// </summary>
        public int TotalFiltersExceptFirstSelectedNumber()
        {
            var numberSelectedFilters = 0;
            if (_selectedFilter == null)
            {
                return numberSelectedFilters;
            }

            foreach (var key in _selectedFilter.Keys)
            {
                if (key != 0)
                {
                    numberSelectedFilters += SelectedFiltersNumber(key);
                }
            }

            return numberSelectedFilters;
        }

        public int SelectedFiltersNumber(int level)
        {
            if (_selectedFilter == null || !_selectedFilter.ContainsKey(level))
            {
                return 0;
            }

            return _selectedFilter[level].Count;
        }

        public bool IsSelected(FilterData filter, int level)
        {
            var result = false;
            if (_selectedFilter.ContainsKey(level))
            {
                result |= _selectedFilter[level].Contains(filter);

            }
            return result;
        }

        /// <summary>
        /// An unknown level is ignored. Adding a filter that is already selected, or removing one
        /// that is not, leaves the set unchanged, with equality decided by FilterDataComparer.
        /// </summary>
        public void ApplyFilter(int level, FilterData filter, bool isActive)
        {
            if (!_selectedFilter.ContainsKey(level))
            {
                return;
            }

            if (isActive)
            {
                _selectedFilter[level].Add(filter);
            }
            else
            {
                _selectedFilter[level].Remove(filter);
            }
        }

        public void ApplyAllFilters(int level, bool isActive)
        {
            if (!_selectedFilter.ContainsKey(level))
            {
                return;
            }

            if (isActive)
            {
                // Adds every filter the subclass lists for this level, except the "any" entry, and
                // keeps any already selected.
                _selectedFilter[level].UnionWith(GetFiltersList(level).Where(x => x.Id != ANY_FILTER_DATA_ID));
            }
            else
            {
                _selectedFilter[level].Clear();
            }
        }

        /// <summary>
        /// Clears both the live and the cached selections on every level, so a later
        /// ResetToCachedFilters also restores nothing.
        /// </summary>
        public void ResetFilter()
        {
            IsActivated = false;
            foreach (var level in _selectedFilter.Keys)
            {
                _selectedFilter[level].Clear();
                _cachedFilters[level].Clear();
            }
        }

        public virtual void ResetFilter(Enums.FilterLevel level)
        {
        }

        public abstract IList<FilterData> GetFiltersList(int level);
        public abstract string GetFilterHeaderName(int level);
        /// <summary>
        /// Stores new FilterData copies holding only Id and Name. Later changes to the selected
        /// objects therefore do not reach the snapshot.
        /// </summary>
        public void CacheFilters()
        {
            foreach (var level in _selectedFilter.Keys)
            {
                _cachedFilters[level].Clear();
                foreach (var filter in _selectedFilter[level])
                {
                    var cachedFilter = new FilterData(filter.Id, filter.Name);
                    _cachedFilters[level].Add(cachedFilter);
                }
            }
        }

        /// <summary>
        /// Replaces each level's selection with fresh copies of the cached filters. It goes by the
        /// selection's keys, so both maps must share the same levels, as InitializePresenter
        /// ensures.
        /// </summary>
        public void ResetToCachedFilters()
        {
            foreach (var level in _selectedFilter.Keys)
            {
                _selectedFilter[level].Clear();
                foreach (var filter in _cachedFilters[level])
                {
                    _selectedFilter[level].Add(new FilterData(filter.Id, filter.Name));
                }
            }
        }

        public abstract IDictionary<int, IList<FilterData>> GetFilterDictionary();
    }
}
