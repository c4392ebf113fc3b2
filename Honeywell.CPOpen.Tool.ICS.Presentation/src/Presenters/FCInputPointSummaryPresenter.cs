/*
 * Supplies the point summary for the input side of a functional checkout and keeps two view-model
 * lists: ordinary data points in the base list, and parameter points (typed as binary instruction
 * out) in a separate list. LoadData fetches both sets on a background task and replaces the lists
 * on the UI thread. Refreshes, pin updates and present-value writes are sent to the coordinator
 * through a point-id call or a parameter-id call, chosen by that same point type. Property updates
 * pushed by the coordinator are applied on the UI thread to the matching view model, and
 * subscribers are then told through RefreshPointSummaryList.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

#endregion

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{   
    public class FCInputPointSummaryPresenter : FCPointSummaryPresenterBase, IFCInputPointSummaryPresenter
    {
        /// <summary>
        /// Holds parameter points apart from the base data-point list. It is read and replaced on
        /// the UI thread.
        /// </summary>
        internal List<FCPointSummaryViewModel> _listOfParameterViewModels;
        public event EventHandler RefreshPointSummaryList;
        public List<FCPointSummaryViewModel> ParameterViewModels
        {
            get { return _listOfParameterViewModels; }
        }

        /// <summary>
        /// Swaps the coordinator's property-received handler for the input-specific one, so pushed
        /// updates can also reach the parameter list and raise RefreshPointSummaryList.
        /// </summary>
        public FCInputPointSummaryPresenter(IFCPointSummaryCoordinator pointSummaryCoordinator) :
            base(pointSummaryCoordinator)
        {
            _listOfParameterViewModels = new List<FCPointSummaryViewModel>();
            _pointSummaryCoordinator.PointPropertiesReceieved -=
                PointSummaryCoordinatorPointPropertiesReceieved;
            _pointSummaryCoordinator.PointPropertiesReceieved +=
                PointSummaryCoordinatorPointPropertiesReceievedForInput;
        }
        /// <summary>
        /// Coordinator calls and conversion run on a background task, while both lists are cleared
        /// and refilled in a single UI-thread step. The lists are never seen half-loaded, and the
        /// callback runs only after both are sorted in place.
        /// </summary>
        public void LoadData(int controllerId, int plantId, int outputPointId, System.Action callback)
        {
            BackgroundTaskExecutor.Execute(() =>
            {
                var points = _pointSummaryCoordinator.GetPointSummaryEntitiesForInput(controllerId, plantId, outputPointId);
                var viewModels = ConvertToViewModels(points);

                var parameters = _pointSummaryCoordinator.GetInputParametersEntities(controllerId, plantId, outputPointId);
                var parameterViewModels = ConvertToViewModels(parameters);

                UITaskExecutor.Execute(() =>
                {
                    _listOfPointSummaryViewModels.Clear();
                    _listOfPointSummaryViewModels.AddRange(SortData(viewModels));

                    _listOfParameterViewModels.Clear();
                    _listOfParameterViewModels.AddRange(SortData(parameterViewModels));

                    if (callback != null)
                    {
                        callback();
                    }
                });
            });
        }

        /// <summary>
        /// Re-sorts the point summary list
        /// </summary>
        public void SortData()
        {
            // sort datapoints list
            var sortedDatapointsList = SortData(_listOfPointSummaryViewModels);
            // The sorted result is taken before the list is cleared, because it is built from this
            // same list.
            _listOfPointSummaryViewModels.Clear();
            _listOfPointSummaryViewModels.AddRange(sortedDatapointsList);

            // sort parameterlist
            var sortedParameterList = SortData(_listOfParameterViewModels);
            _listOfParameterViewModels.Clear();
            _listOfParameterViewModels.AddRange(sortedParameterList);
        }

        /// <summary>
        /// Splits the requested view models by type: ids of binary instruction out points go to the
        /// parameter refresh and all others go to the data-point refresh. Each call is skipped when
        /// its id list is empty, and nothing is requested while the controller is offline.
        /// </summary>
        public void RefreshValues(IList<FCPointSummaryViewModel> datapointsToRefresh, bool isControllerOnline)
        {
            try
            {
                if (isControllerOnline)
                {
                    var datapointids = datapointsToRefresh.Where(p => p.DataPointType != (int)Core.Mapping.DataPointType.PointTypeBinaryInstructionOut).Select(p => p.DataPointId).ToList();
                    if (datapointids.Any())
                    {
                        _pointSummaryCoordinator.RefreshValuesFromController(datapointids);
                    }

                    var parameterIds = datapointsToRefresh.Where(p => p.DataPointType == (int)Core.Mapping.DataPointType.PointTypeBinaryInstructionOut).Select(p => p.DataPointId).ToList();
                    if (parameterIds.Any())
                    {
                        _pointSummaryCoordinator.RefreshParameterValuesFromController(parameterIds);
                    }
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", e.Message, e.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(e.Message, e.InnerException, "Failed to refresh point summary.");
            }
        }

        /// <summary>
        /// Runs on the UI thread because it changes list contents that the view binds to. The
        /// entity's point type is mapped to its database type id to choose the list to search. An
        /// update for a point in neither list is ignored and raises no event.
        /// </summary>
        internal void PointSummaryCoordinatorPointPropertiesReceievedForInput(object sender, EventArgs<PointEntityModel> e)
        {
            UITaskExecutor.Execute(() =>
            {
                var pointSummaryEntityModel = e.Value;
                var pointViewModel = PointDataConverter.GetDbPointTypeId((int) e.Value.PointEntityCommonData.PointType) ==
                                     (int)Core.Mapping.DataPointType.PointTypeBinaryInstructionOut
                    ? _listOfParameterViewModels.FirstOrDefault(
                        x => x.DataPointId == pointSummaryEntityModel.PointEntityCommonData.PointId)
                    : _listOfPointSummaryViewModels.FirstOrDefault(
                        x => x.DataPointId == pointSummaryEntityModel.PointEntityCommonData.PointId);
                if (pointViewModel == null)
                {
                    return;
                }
                ConvertToViewModel(pointViewModel, pointSummaryEntityModel);
                // The event is raised with null arguments, so handlers must not rely on its
                // EventArgs.
                RefreshPointSummaryList?.Invoke(this, null);
            });
        }
        public void UpdatePinStatus(int ProjectId, FCPointSummaryViewModel model, System.Action<bool> callback)
        {
            BackgroundTaskExecutor.Execute(() =>
            {
                // The model's id goes into exactly one of the two nullable slots: the fourth
                // argument for data points and the fifth for parameters, with null in the other.
                // The position is always Input.
                var result = _pointSummaryCoordinator.UpdateFunctionalCheckoutPinProperty(model.PlantId,
                    model.ControllerId, ProjectId, (model.DataPointType == (int)Core.Mapping.DataPointType.PointTypeBinaryInstructionOut)
                                                    ? (int?)null
                                                    : model.DataPointId,
                    (model.DataPointType == (int)Core.Mapping.DataPointType.PointTypeBinaryInstructionOut)
                                                    ? model.DataPointId
                                                    : (int?)null, 
                    Core.Model.PositionType.Input, model.IsPinned);
                UITaskExecutor.Execute(() =>
                {
                    if (result)
                    {
                        // Unlike the output presenter, this SortData runs synchronously on the
                        // UI thread, just before the callback.
                        SortData();
                    }

                    if (callback != null)
                    {
                        callback(result);
                    }
                });
            });
        }
        
        /// <summary>
        /// The incoming model is replaced by the instance with the same DataPointId held in this
        /// presenter's own list, so the base overload updates the bound view model. It returns true
        /// only when the controller is online, that instance exists, and the coordinator accepts
        /// the write. Otherwise nothing is changed and false is returned.
        /// </summary>
        public bool UpdatePresentValue(FCPointSummaryViewModel pointModel, string value, bool isControllerOnline)
        {
            if (isControllerOnline)
            {
                // If point is Parameter request is handeled differently
                if ((int) pointModel.DataPointType == (int) Core.Mapping.DataPointType.PointTypeBinaryInstructionOut)
                {
                    pointModel = _listOfParameterViewModels.Find(m => m.DataPointId == pointModel.DataPointId);
                    if (pointModel != null && _pointSummaryCoordinator.UpdateParameterDefaultValue(pointModel.DataPointId, value))
                    {
                        UpdatePresentValue(pointModel, value);
                        return true;
                    }
                }
                else
                {
                    pointModel = _listOfPointSummaryViewModels.Find(m => m.DataPointId == pointModel.DataPointId);

                    if (pointModel !=null && _pointSummaryCoordinator.UpdatePresentValue(pointModel.DataPointId, value))
                    {
                        UpdatePresentValue(pointModel, value);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
