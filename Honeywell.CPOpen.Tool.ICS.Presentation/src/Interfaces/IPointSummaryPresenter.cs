namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Point Summary Presenter Interface
    /// </summary>
    public interface IPointSummaryPresenter
    {
        /// <summary>
        /// Gets the points from controller.
        /// </summary>
        /// <param name="pointSummaryContext">The point summary context.</param>
        /// <returns>list of PointSummaryViewModel objects</returns>
        IEnumerable<PointSummaryViewModel> GetPointsFromController(PointSummaryContext pointSummaryContext);

        /// <summary>
        /// Requests for pointsummary by page.
        /// </summary>
        /// <param name="pointSummaryContext">The point summary context.</param>
        /// <param name="pageNum">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>list of PointSummaryViewModel objects</returns>
        IEnumerable<PointSummaryViewModel> GetPointsFromControllerPaged(PointSummaryContext pointSummaryContext, uint pageNum, uint pageSize);

        /// <summary>
        /// Refreshes the values.
        /// </summary>
        /// <param name="datapointIdsToRefresh">The datapoint ids to refresh.</param>
        /// <param name="isControllerOnline">if set to <c>true</c> [is controller online].</param>
        void RefreshValues(IList<int> datapointIdsToRefresh, bool isControllerOnline);

        /// <summary>
        /// Occurs when [refresh point summary list].
        /// </summary>
        event EventHandler RefreshPointSummaryList;

        /// <summary>
        /// Gets the plant names filter data.
        /// </summary>
        /// <param name="controllerId">The controller identifier.</param>
        /// <param name="includeAll">if set to <c>true</c> [include all].</param>
        /// <returns>List of FilterDatas</returns>
        List<FilterData> GetPlantNamesFilterData(int controllerId, bool includeAll = true);

        /// <summary>
        /// Gets the point types filter data.
        /// </summary>
        /// <returns>List of FilterDatas</returns>
        List<FilterData> GetPointTypesFilterData();

        /// <summary>
        /// Gets the point checkout status filter data.
        /// </summary>
        /// <returns>List of FilterDatas</returns>
        List<FilterData> GetPointCheckoutStatusFilterData();

        /// <summary>
        /// Updates the Wiring status.
        /// </summary>
        /// <param name="isWiring">if set to <c>true</c> [is wiring].</param>
        void UpdatePointCheckoutStatus(bool isWiring);

        /// <summary>
        /// Requests the refresh mode for all points.
        /// </summary>
        /// <param name="isControllerOnline">if set to <c>true</c> [is controller online].</param>
        /// <param name="controllerId">The controller identifier.</param>
        /// <returns>True/False</returns>
        bool RequestRefreshModeForAll(bool isControllerOnline, int controllerId);

        /// <summary>
        /// Occurs when [mode data retrieved].
        /// </summary>
        event EventHandler<EventArgs<List<int>>> ModeDataRetrieved;

        /// <summary>
        /// Occurs when [refresh mode request timed out].
        /// </summary>
        event EventHandler RefreshModeRequestTimedOut;

        /// <summary>
        /// Requests the relinquish control for all.
        /// </summary>
        /// <param name="isControllerOnline">if set to <c>true</c> [is controller online].</param>
        /// <returns>True/False</returns>
        bool RequestRelinquishControlForAll(bool isControllerOnline);

        /// <summary>
        /// Occurs when [relinquish control completed].
        /// </summary>
        event EventHandler<EventArgs<bool>> RelinquishControlCompleted;

        /// <summary>
        /// Occurs when [relinquish control request timed out].
        /// </summary>
        event EventHandler RelinquishControlRequestTimedOut;

        /// <summary>
        /// Determines whether this instance has points.
        /// </summary>
        /// <returns>True/False</returns>
        bool HasPoints();
    }
}
