namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using Honeywell.CPOpen.Tool.ICS.Presentation.Enums;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Filters Presenter interface
    /// </summary>
    public interface IFiltersPresenter
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is activated.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is activated; otherwise, <c>false</c>.
        /// </value>
        bool IsActivated { get; set; }

        /// <summary>
        /// Gets the name of the filter header.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>String for filter header</returns>
        string GetFilterHeaderName(int level);

        /// <summary>
        /// Gets the filters list.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>List of filters for a filter level</returns>
        IList<FilterData> GetFiltersList(int level);

        /// <summary>
        /// Gets the filter dictionary.
        /// </summary>
        /// <returns>Dictionary of Filters</returns>
        IDictionary<int, IList<FilterData>> GetFilterDictionary();

        /// <summary>
        /// Gets the number of selected filters for a level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>Total selected Filters</returns>
        int SelectedFiltersNumber(int level);

        /// <summary>
        /// Totals the filters selected number.
        /// </summary>
        /// <returns>Total selected Filters</returns>
        int TotalFiltersSelectedNumber();

        /// <summary>
        /// Totals the filters except first selected number.
        /// </summary>
        /// <returns>Total selected Filters</returns>
        int TotalFiltersExceptFirstSelectedNumber();

        /// <summary>
        /// Determines whether the specified filter is selected.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="level">The level.</param>
        /// <returns>True/False</returns>
        bool IsSelected(FilterData filter, int level);

        /// <summary>
        /// Applies all filters.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        void ApplyAllFilters(int level, bool isActive);

        /// <summary>
        /// Applies the filters.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="firstLevelFilter">The filter.</param>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        void ApplyFilter(int level, FilterData firstLevelFilter, bool isActive);

        /// <summary>
        /// Resets the filter.
        /// </summary>
        /// <param name="level">The level.</param>
        void ResetFilter(FilterLevel level);

        /// <summary>
        /// Resets the filter.
        /// </summary>
        void ResetFilter();

        /// <summary>
        /// Cache the filters.
        /// </summary>
        void CacheFilters();

        /// <summary>
        /// Resets to cached filters.
        /// </summary>
        void ResetToCachedFilters();
    }
}
