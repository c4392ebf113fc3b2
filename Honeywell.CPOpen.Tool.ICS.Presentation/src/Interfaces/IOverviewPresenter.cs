namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

    /// <summary>
    /// Overview Presenter Interface
    /// </summary>
    public interface IOverviewPresenter
    {
        /// <summary>
        /// Gets the overview data.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="onReadyCallback">The on ready callback.</param>
        void GetOverviewData(int projectId, Action<List<OverviewItemViewModel>> onReadyCallback);

        /// <summary>
        /// Gets the overview header data.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>OverviewHeaderViewModel object</returns>
        OverviewHeaderViewModel GetOverviewHeaderData(int projectId);
    }
}
