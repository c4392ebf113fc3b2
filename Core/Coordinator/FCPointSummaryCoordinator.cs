/*
 * Functional checkout for a plant, built on the point summary coordinator. Output and input point
 * lists come from the data point group service, with an IsPinned flag per point from the position
 * service. Parameter points are turned into data points typed PointTypeBinaryInstructionOut, so
 * the base refresh and read logic handles them, and the IsRead override narrows their read to
 * dimens_60. GetPointSummaryEntitiesForOutput and RequestModeDataForAllDatapoints store the plant
 * id that CommandablePoints filters by, so one of them has to run before the base uses that
 * filter. Writes go through the point checkout BACnet handler, and their outcome is reported later
 * through UpdatePresentValueCompleted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Mapping;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using BacNetPropertyType = Honeywell.CPOpen.Interfaces.Common.BacNetPropertyType;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// A plant's functional checkout: the point summary of its outputs (the outputs of its data point groups) and, for
    /// one output, of its inputs and parameters, pinned ones marked; values are read, and modes read and relinquished,
    /// as the point summary does. Parameters are analog parameter objects of the controller, of which only the
    /// present value is read; writes go through the point checkout BACnet handler.
    /// </summary>
    public class FCPointSummaryCoordinator : PointSummaryCoordinator, IFCPointSummaryCoordinator
    {
        private readonly IDataPointService _dataPointService;

        private readonly IControllerService _controllerService;

        private readonly IDataPointGroupService _dataPointGroupService;

        private readonly IDataPointFCPositionService _dataPointFCPositionService;

        private readonly IParameterPointService _parameterPointService;

        private readonly IPointCheckoutBacnetHandler _pointCheckoutBacnetHandler;

        /// <summary>
        /// The plant id stays 0 until GetPointSummaryEntitiesForOutput or
        /// RequestModeDataForAllDatapoints sets it, and CommandablePoints reads it.
        /// </summary>
        private int _plantId;

        public FCPointSummaryCoordinator(IDataPointService dataPointService, IPlantService plantService, IControllerService controllerService,
            IPointSummaryBacnetHandler pointSummaryBacnetHandler, IDataPointGroupService dataPointGroupService,
            IDataPointFCPositionService dataPointFCPositionService, IParameterPointService parameterPointService,
            IPointCheckoutBacnetHandler pointCheckoutBacnetHandler)
            : base(dataPointService, plantService, controllerService, pointSummaryBacnetHandler)
        {
            _dataPointService = dataPointService;
            _controllerService = controllerService;
            _dataPointGroupService = dataPointGroupService;
            _dataPointFCPositionService = dataPointFCPositionService;
            _parameterPointService = parameterPointService;
            _pointCheckoutBacnetHandler = pointCheckoutBacnetHandler;
        }

        public event EventHandler<EventArgs<WriteResult>> UpdatePresentValueCompleted;

        public IEnumerable<PointEntityModel> GetPointSummaryEntitiesForOutput(int controllerId, int plantId)
        {
            // Both ids are kept for later base calls. _controllerId is declared in the base
            // coordinator.
            _controllerId = controllerId;
            _plantId = plantId;
            return ToEntityModels(controllerId, plantId, _dataPointGroupService.GetOutputDataPointIds(controllerId, plantId), PositionType.Output);
        }

        public IEnumerable<PointEntityModel> GetPointSummaryEntitiesForInput(int controllerId, int plantId, int outputPointId)
        {
            // Unlike the output list, this sets no stored controller or plant id.
            return ToEntityModels(controllerId, plantId, _dataPointGroupService.GetInputDataPointIds(controllerId, plantId, outputPointId), PositionType.Input);
        }

        public IEnumerable<PointEntityModel> GetInputParametersEntities(int controllerId, int plantId, int outputPointId)
        {
            var controller = _controllerService.GetById(controllerId);
            // The pinned ids for parameters are queried with true, where ToEntityModels passes
            // false.
            var pinned = _dataPointFCPositionService.GetPinnedIds(plantId, controllerId, PositionType.Input, true);
            return _parameterPointService.GetByIds(_dataPointGroupService.GetInputParameterPointIds(controllerId, plantId, outputPointId)).Select(x =>
            {
                // The controller is looked up once for all parameters. Each parameter goes through
                // ToDataPoint so the base ToCommonData can build its common data.
                var common = ToCommonData(ToDataPoint(x), controller);
                return new PointEntityModel
                {
                    PointEntityCommonData = common,
                    ListOfPropertyDetailsModel = new List<EntityPropertyModel>
                    {
                        Stored("PointId", x.Id),
                        Stored("Name", x.Name),
                        Stored("PointType", (int)DataPointType.PointTypeBinaryInstructionOut),
                        Stored("Description", x.Description),
                        Stored("ControllerId", x.ControllerId),
                        Stored("PlantId", plantId),
                        Stored("ControllerInstanceNumber", common.ControllerInstanceNumber),
                        Stored("InstanceId", x.InstanceId),
                        Stored("Unit", x.Unit),
                        Stored("DefaultValue", x.DefaultValue),
                        Stored("IsPinned", pinned.Contains(x.Id))
                    }
                };
            }).ToList();
        }

        public void RefreshParameterValuesFromController(List<int> parameterPointIds)
        {
            // Parameters are refreshed through the base RefreshValues. For their type, IsRead lets
            // only dimens_60 through.
            RefreshValues(_parameterPointService.GetByIds(parameterPointIds).Select(ToDataPoint));
        }

        public bool UpdateFunctionalCheckoutPinProperty(int plantId, int controllerId, int projectId, int? pointId, int? parameterId, PositionType positionType, bool isPinned)
        {
            // Either pointId or parameterId may be null, depending on what is pinned. The call is
            // passed on unchanged.
            return _dataPointFCPositionService.UpdatePinStatus(plantId, controllerId, projectId, pointId, parameterId, positionType, isPinned);
        }

        public bool UpdatePresentValue(int pointId, string value)
        {
            // An unknown id returns false, and nothing is written.
            var point = _dataPointService.GetByIds(new[] { pointId }).FirstOrDefault();
            return point != null && Write(point, value, null);
        }

        public bool UpdateParameterDefaultValue(int parameterId, string value)
        {
            var parameter = _parameterPointService.GetByIds(new[] { parameterId }).FirstOrDefault();
            // The stored default is updated only after the controller confirms the write. The
            // value is parsed with the current culture there, so "1,5" is read as 1.5 under a
            // culture that uses a comma as its decimal separator.
            return parameter != null && Write(ToDataPoint(parameter), value,
                () => _parameterPointService.UpdateDefaultValue(parameterId, float.Parse(value, CultureInfo.CurrentCulture)));
        }

        public bool RequestModeDataForAllDatapoints(int controllerId, int plantId)
        {
            // This stores the plant id so that CommandablePoints, reached through the base call,
            // filters to this plant's outputs.
            _plantId = plantId;
            return RequestModeDataForDatapoints(controllerId);
        }

        /// <summary>
        /// Of a parameter only its present value is read.
        /// </summary>
        protected override bool IsRead(int pointTypeId, BacNetPropertyType propertyId)
        {
            // For a parameter, every property except dimens_60 is skipped. Any other point type
            // follows the base rule.
            return pointTypeId == (int)DataPointType.PointTypeBinaryInstructionOut ? propertyId == BacNetPropertyType.dimens_60 : base.IsRead(pointTypeId, propertyId);
        }

        /// <summary>
        /// The commandable outputs of the plant.
        /// </summary>
        protected override IEnumerable<DataPointCoreModel> CommandablePoints(ControllerCoreModel controller)
        {
            // The plant's output ids go into a HashSet for constant-time lookup. Commandable
            // points that are not outputs of the stored plant are dropped.
            var outputs = new HashSet<int>(_dataPointGroupService.GetOutputDataPointIds(controller.Id, _plantId));
            return base.CommandablePoints(controller).Where(x => outputs.Contains(x.Id));
        }

        private List<PointEntityModel> ToEntityModels(int controllerId, int plantId, IEnumerable<int> dataPointIds, PositionType positionType)
        {
            // The controller is fetched once and shared by every entity in the list.
            var controller = _controllerService.GetById(controllerId);
            var pinned = _dataPointFCPositionService.GetPinnedIds(plantId, controllerId, positionType, false);
            return _dataPointService.GetByIds(dataPointIds).Select(x =>
            {
                // The base entity model is extended with the plant id and the pinned flag for the
                // position type asked for.
                var model = ToEntityModel(x, controller);
                model.ListOfPropertyDetailsModel.Add(Stored("PlantId", plantId));
                model.ListOfPropertyDetailsModel.Add(Stored("IsPinned", pinned.Contains(x.Id)));
                return model;
            }).ToList();
        }

        private static DataPointCoreModel ToDataPoint(ParameterPointCoreModel parameter)
        {
            // Only identity and placement fields are carried over. Description, unit and default
            // value stay on the parameter.
            return new DataPointCoreModel
            {
                Id = parameter.Id,
                DataPointName = parameter.Name,
                InstanceId = parameter.InstanceId,
                PointTypeId = (int)DataPointType.PointTypeBinaryInstructionOut,
                PlantId = parameter.PlantId,
                ControllerId = parameter.ControllerId
            };
        }

        /// <summary>
        /// Writes the point's present value; once the controller answers, runs what follows a successful write and
        /// reports the result.
        /// </summary>
        private bool Write(DataPointCoreModel point, string value, Action written)
        {
            // If the controller is not found, false is returned without a write request.
            var controller = _controllerService.GetById(point.ControllerId);
            var common = ToCommonData(point, controller);
            // A single property, dimens_60 on the point's own object type and instance, carries
            // the value as a string.
            var property = new BacnetProperty { ParentBacnetObjectType = common.PointType, ParentObjectInstanceId = (uint)point.InstanceId, PropertyId = (uint)BacNetPropertyType.dimens_60, Value = value };
            // The returned bool is the handler's result for sending the request. The controller's
            // answer comes later, in the callback.
            return controller != null && _pointCheckoutBacnetHandler.WritePointProperties((uint)controller.InstanceNumber, new[] { property }, data =>
            {
                // Only the first property in the answer is looked at. A missing answer or an error
                // answer counts as failed.
                var answer = (data.BacnetProperties ?? Enumerable.Empty<BacnetProperty>()).FirstOrDefault();
                var success = answer != null && !answer.IsError;
                // The follow-up action runs before the event, so handlers already see the updated
                // stored default.
                if (success && written != null)
                {
                    written();
                }

                // The event reports the value that was attempted and, on failure, sets IsError.
                UpdatePresentValueCompleted?.Invoke(this, new EventArgs<WriteResult>(new WriteResult
                {
                    WriteStatusData = success ? WriteStatus.Success : WriteStatus.Failed,
                    EntityPropertyModel = new EntityPropertyModel
                    {
                        Name = "PresentValue", Value = value, BacnetPropertyId = (int)BacNetPropertyType.dimens_60, IsError = !success, Source = Source.Controller
                    }
                }));
            });
        }
    }
}
