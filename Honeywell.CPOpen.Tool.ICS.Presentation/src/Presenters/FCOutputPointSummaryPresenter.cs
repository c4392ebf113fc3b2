/*
 * Supplies the point summary for the output side of a functional checkout, using the base
 * presenter's single data-point list. Loading and re-sorting both run as background tasks and take
 * _listLock while they rewrite the list. Callbacks are moved back to the UI thread. The
 * controller-wide commands (mode refresh and relinquish control) are only sent when the controller
 * is online, and a failure comes back as false instead of an exception.
 */
#region

using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

#endregion

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class FCOutputPointSummaryPresenter : FCPointSummaryPresenterBase, IFCOutputPointSummaryPresenter
    {
        /// <summary>
        /// Keeps a background load and a background re-sort from clearing and refilling the list at
        /// the same time.
        /// </summary>
        private readonly object _listLock = new object();

        public FCOutputPointSummaryPresenter(IFCPointSummaryCoordinator pointSummaryCoordinator)
            : base(pointSummaryCoordinator)
        {
        }
        public void LoadData(int controllerId, int plantId, System.Action callback)
        {
            BackgroundTaskExecutor.Execute(() =>
            {
                // The list is cleared before the coordinator is queried, so it stays empty for the
                // whole fetch.
                lock (_listLock)
                {
                    _listOfPointSummaryViewModels.Clear();

                    var points = _pointSummaryCoordinator.GetPointSummaryEntitiesForOutput(controllerId, plantId);
                    var viewModels = ConvertToViewModels(points);

                    _listOfPointSummaryViewModels.AddRange(SortData(viewModels));
                }
                
                if (callback != null)
                {
                    UITaskExecutor.Execute(callback);
                }
            });
        }

        /// <summary>
        /// Re-sorts the point summary list
        /// </summary>
        public void SortData()
        {
            BackgroundTaskExecutor.Execute(() =>
            { 
                lock (_listLock)
                {
                    var sortedPointSummaryList = SortData(_listOfPointSummaryViewModels);
                    _listOfPointSummaryViewModels.Clear();
                    _listOfPointSummaryViewModels.AddRange(sortedPointSummaryList);
                }

            });
        }
        /// <summary>
        /// The pin change is sent with the point id in the data-point slot or the parameter slot,
        /// depending on whether the point type is binary instruction out, and with position Output.
        /// A successful change queues a separate re-sort task, so the callback can run before that
        /// sort finishes.
        /// </summary>
        public void UpdatePinStatus(int ProjectId, FCPointSummaryViewModel model, System.Action<bool> callback)
        {
            BackgroundTaskExecutor.Execute(() =>
            {
                var result = _pointSummaryCoordinator.UpdateFunctionalCheckoutPinProperty(model.PlantId,
                    model.ControllerId, ProjectId, (model.DataPointType == (int)Core.Mapping.DataPointType.PointTypeBinaryInstructionOut)
                                                    ? (int?)null
                                                    : model.DataPointId,
                    (model.DataPointType == (int)Core.Mapping.DataPointType.PointTypeBinaryInstructionOut)
                                                    ? model.DataPointId
                                                    : (int?)null,
                    Core.Model.PositionType.Output, model.IsPinned);
                if (result)
                {
                    SortData();
                }
                if (callback != null)
                {
                    UITaskExecutor.Execute(() => callback(result));
                }
            });
        }
        /// <summary>
        /// Returns the coordinator's result when online. It returns false when offline, and also
        /// when the request throws, after logging the exception at error level.
        /// </summary>
        public bool RequestRefershModeForAll(bool isControllerOnline,int controllerId,int plantId)
        {
            try
            {
                if (isControllerOnline)
                {
                   return _pointSummaryCoordinator.RequestModeDataForAllDatapoints(controllerId,plantId);
                }
                return false;
            }
            catch (System.Exception e)
            {
                Logger.Error("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", e.Message, e.StackTrace, TimeProvider.GetCurrentTime()));
                return false;
            }
        }

        /// <summary>
        /// Uses the same online check and error handling as RequestRefershModeForAll, but needs no
        /// controller or plant id.
        /// </summary>
        public bool RequestRelinquishControlForAll(bool isControllerOnline)
        {
            try
            {
                if (isControllerOnline)
                {
                    return _pointSummaryCoordinator.RequestRelinquishControlForAllPoints();
                }
                return false;
            }
            catch (System.Exception e)
            {
                Logger.Error("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", e.Message, e.StackTrace, TimeProvider.GetCurrentTime()));
                return false;
            }
        }

        public bool HasPoints()
        {
            return _listOfPointSummaryViewModels.Count > 0;
        }
    }
}
