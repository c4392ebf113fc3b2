/*
 * Presenter contract for a point summary list: loading with a completion callback, value refresh,
 * pin status updates and present-value writes, with events for list refresh and write completion.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    public interface IFCInputPointSummaryPresenter
    {
        /// <summary>
        /// Unlike the output summary's LoadData, this one also takes an outputPointId.
        /// </summary>
        void LoadData(int controllerId, int plantId, int outputPointId, Action callback);

        /// <summary>
        /// Takes the view models themselves, where the output summary's RefreshValues takes point
        /// ids.
        /// </summary>
        void RefreshValues(IList<FCPointSummaryViewModel> datapointsToRefresh, bool isControllerOnline);

        event EventHandler RefreshPointSummaryList;

        List<FCPointSummaryViewModel> PointViewModels { get; }

        List<FCPointSummaryViewModel> ParameterViewModels { get; }

        void UpdatePinStatus(int ProjectId, FCPointSummaryViewModel model, Action<bool> callback);

        /// <summary>
        /// Updates a point's present value
        /// </summary>
        /// <param name="pointModel"> Store pointID , objectType and also state object type </param>
        bool UpdatePresentValue(FCPointSummaryViewModel pointModel, string value, bool isControllerOnline);

        event EventHandler<EventArgs<WriteResult>> UpdatePresentValueCompleted;
    }
}
