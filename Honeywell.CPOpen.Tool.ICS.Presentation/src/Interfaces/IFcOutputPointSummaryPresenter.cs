using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Loads, refreshes and commands the output points of a plant summary.
    /// </summary>
    public interface IFCOutputPointSummaryPresenter
    {
        void LoadData(int controllerId, int plantId, Action callback);

        /// <summary>
        /// Refreshes by point id instead of by view model, as the input presenter does.
        /// </summary>
        void RefreshValues(IList<int> datapointIdsToRefresh, bool isControllerOnline);

        void UpdatePinStatus(int ProjectId, FCPointSummaryViewModel model, Action<bool> callback);

        event EventHandler RefreshPointSummaryList;

        List<FCPointSummaryViewModel> PointViewModels { get; }

        /// <summary>
        /// Updates a point's present value
        /// </summary>
        bool UpdatePresentValue(int pointId, string value, bool isControllerOnline);

        event EventHandler<EventArgs<WriteResult>> UpdatePresentValueCompleted;

        /// <summary>
        /// Checks whether there are any point loaded for summary screen.
        /// </summary>
        /// <returns>boolean based on availability of points.</returns>
        bool HasPoints();

        /// <summary>
        /// Requests refresh mode operation for all points in the currently loaded piont list.
        /// Loaded Point list can be all points of a plant or filtered points of a plant.
        /// </summary>
        /// <param name="isControllerOnline">true if controller is online; false if controller is offline;</param>
        /// <returns>boolean indicating status of operation</returns>
        bool RequestRefershModeForAll(bool isControllerOnline, int controllerId, int plantId );

        /// <summary>
        /// Requests relinquish control operation for all points in the currently loaded piont list.
        /// Loaded Point list can be all points of a plant or filtered points of a plant.
        /// </summary>
        /// <param name="isControllerOnline">true if controller is online; false if controller is offline;</param>
        /// <returns>boolean indicating status of operation</returns>
        bool RequestRelinquishControlForAll(bool isControllerOnline);

        /// <summary>
        /// Carries the point ids whose mode data arrived after a refresh request.
        /// </summary>
        event EventHandler<EventArgs<List<int>>> ModeDataReceived;

        /// <summary>
        /// Raised when a refresh mode request gets no reply in time.
        /// </summary>
        event EventHandler RefreshModeRequestTimedOut;

        /// <summary>
        /// Carries whether relinquish control succeeded for the loaded points.
        /// </summary>
        event EventHandler<EventArgs<bool>> RelinquishControlCompleted;

        /// <summary>
        /// Raised when relinquish control gets no reply in time.
        /// </summary>
        event EventHandler RelinquishControlRequestTimedOut;
    }
}
