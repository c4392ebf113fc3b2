/*
 * Builds one controller's point summary from database rows, with filtering and paging, and reads
 * the points' live values, modes and relinquish results over BACnet. Results arrive through
 * callbacks and are passed on as events. Listing points or requesting mode stores the controller
 * id in _controllerId. RequestRelinquishControlForAllPoints reads that id, so one of them must run
 * first. Mode and relinquish answers collect in a list shared by their callbacks and are acted on
 * only when there are at least as many answers as points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using BacNetPropertyType = Honeywell.CPOpen.Interfaces.Common.BacNetPropertyType;
using BacnetReadWriteRequestCallBackData = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetReadWriteRequestCallBackData;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// The point summary of one controller: its points from the database, their live properties, mode and
    /// relinquish through the point summary BACnet handler. Each point is read in a request of its own, so that
    /// an error answer for one point's property marks only that point.
    /// </summary>
    public class PointSummaryCoordinator : IPointSummaryCoordinator
    {
        /// <summary>
        /// The error class and code 002 gives a property whose request timed out.
        /// </summary>
        private const uint TimeoutErrorClass = 2;

        /// <summary>
        /// IsTimeout treats an answer as a timeout only when both this code and TimeoutErrorClass
        /// match.
        /// </summary>
        private const uint TimeoutErrorCode = 3;

        /// <summary>
        /// A filter entry with this id matches every value.
        /// </summary>
        private const int AllFilterId = -1;

        /// <summary>
        /// The live properties by name, in the order they are read (state texts before the present value they name).
        /// </summary>
        private static readonly KeyValuePair<string, BacNetPropertyType>[] LiveProperties =
        {
            new KeyValuePair<string, BacNetPropertyType>("StateText", BacNetPropertyType.state_text),
            new KeyValuePair<string, BacNetPropertyType>("PresentValue", BacNetPropertyType.dimens_60),
            new KeyValuePair<string, BacNetPropertyType>("EventState", BacNetPropertyType.event_state),
            new KeyValuePair<string, BacNetPropertyType>("OutOfService", BacNetPropertyType.out_of_service),
            new KeyValuePair<string, BacNetPropertyType>("PriorityArray", BacNetPropertyType.priority_array)
        };

        private readonly IDataPointService _dataPointService;

        private readonly IPlantService _plantService;

        private readonly IControllerService _controllerService;

        private readonly IPointSummaryBacnetHandler _pointSummaryBacnetHandler;

        /// <summary>
        /// The controller last listed or asked for its mode, whose points a relinquish releases.
        /// </summary>
        protected int _controllerId;

        public PointSummaryCoordinator(IDataPointService dataPointService, IPlantService plantService, IControllerService controllerService,
            IPointSummaryBacnetHandler pointSummaryBacnetHandler)
        {
            _dataPointService = dataPointService;
            _plantService = plantService;
            _controllerService = controllerService;
            _pointSummaryBacnetHandler = pointSummaryBacnetHandler;
        }

        /// <summary>
        /// Raised per point read whose answer holds at least one recognised non-error live
        /// property, carrying only those properties.
        /// </summary>
        public event EventHandler<EventArgs<PointEntityModel>> PointPropertiesReceieved;

        /// <summary>
        /// Carries one entry keyed by the point id, holding only the first error property of that
        /// point's answer.
        /// </summary>
        public event EventHandler<EventArgs<Dictionary<int, ErrorDetails>>> PointPropertiesErrorReceieved;

        /// <summary>
        /// Carries the commandable points that got at least one usable mode answer; points with
        /// none are left out.
        /// </summary>
        public event EventHandler<EventArgs<List<PointEntityModel>>> ModeDataReceived;

        public event EventHandler RefershModeRequestTimedOut;

        public event EventHandler<EventArgs<bool>> RelinquishControlCompleted;

        public event EventHandler RelinquishControlRequestTimedOut;

        /// <summary>
        /// Fetches the controller once for all rows, and a missing controller yields instance
        /// number 0 on each row.
        /// </summary>
        public IEnumerable<PointEntityModel> GetListofPointSummaryEntityModel(PointSummaryContext pointSummaryContext)
        {
            _controllerId = pointSummaryContext.ControllerId;
            var controller = _controllerService.GetById(pointSummaryContext.ControllerId);
            return Filter(pointSummaryContext).Select(x => ToEntityModel(x, controller)).ToList();
        }

        /// <summary>
        /// Pages are counted from zero, so page 2 of size 10 skips 20 rows and takes the next 10.
        /// The full filtered list is built before paging, and _controllerId is set as a side
        /// effect.
        /// </summary>
        public IEnumerable<PointEntityModel> GetListofPointSummaryEntityModelPaged(PointSummaryContext pointSummaryContext, uint pageNumber, uint pageSize)
        {
            return GetListofPointSummaryEntityModel(pointSummaryContext).Skip((int)(pageNumber * pageSize)).Take((int)pageSize).ToList();
        }

        public void RefreshValuesFromController(IList<int> dataPointIds)
        {
            RefreshValues(_dataPointService.GetByIds(dataPointIds));
        }

        /// <summary>
        /// Reads the live properties of the points from their controllers, one request for each point.
        /// </summary>
        protected void RefreshValues(IEnumerable<DataPointCoreModel> points)
        {
            // Grouping by controller means each controller is looked up once, not once per point.
            foreach (var controllerPoints in points.GroupBy(x => x.ControllerId))
            {
                var controller = _controllerService.GetById(controllerPoints.Key);
                // Points whose type maps to no BACnet object type are skipped and never get a
                // request.
                foreach (var point in controllerPoints.Where(x => PointDataConverter.GetBacnetObjectType(x.PointTypeId).HasValue))
                {
                    var common = ToCommonData(point, controller);
                    // Keeps the LiveProperties order and drops properties IsRead rejects for this
                    // point type.
                    var properties = LiveProperties.Where(x => IsRead(point.PointTypeId, x.Value))
                        .Select(x => new BacnetProperty { ParentBacnetObjectType = common.PointType, ParentObjectInstanceId = (uint)point.InstanceId, PropertyId = (uint)x.Value })
                        .ToList();
                    // The callback captures this point's identity, so each answer is reported
                    // against the point it came from.
                    _pointSummaryBacnetHandler.RefreshPointProperties((uint)controller.InstanceNumber, properties, data => OnPointPropertiesRead(common, data));
                }
            }
        }

        public IEnumerable<KeyValuePair<int, string>> GetPlantData(int controllerId)
        {
            // Plant ids are de-duplicated before names are looked up, so each plant appears once.
            return _plantService.GetPlantNames(_dataPointService.GetByControllerId(controllerId).Select(x => x.PlantId).Distinct());
        }

        /// <summary>
        /// isWiring chooses whether the wiring status or the point status is returned for each id.
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> GetPointCheckoutStatus(List<int> dataPointIds, bool isWiring)
        {
            return _dataPointService.GetByIds(dataPointIds)
                .Select(x => new KeyValuePair<int, int>(x.Id, isWiring ? x.WiringStatusId : x.PointStatusId))
                .ToList();
        }

        /// <summary>
        /// Returns true only when the controller has commandable points and the handler gives back
        /// at least one request id. Results then come later as ModeDataReceived or
        /// RefershModeRequestTimedOut.
        /// </summary>
        public bool RequestModeDataForDatapoints(int controllerId)
        {
            _controllerId = controllerId;
            var controller = _controllerService.GetById(controllerId);
            var points = CommandablePoints(controller).ToList();
            // Shared by every invocation of the callback below, so answers split over several
            // callbacks add up.
            var answers = new List<BacnetProperty>();
            return points.Count > 0 && _pointSummaryBacnetHandler.ReadMode((uint)controller.InstanceNumber, points.Select(ToBacnetObject), data =>
            {
                answers.AddRange(data.BacnetProperties ?? Enumerable.Empty<BacnetProperty>());
                // With 3 points, a first callback of 2 answers returns here, and a second callback
                // of 1 answer brings the total to 3 and proceeds.
                if (answers.Count < points.Count)
                {
                    return;
                }

                // One timed-out answer is enough to report a timeout instead of any mode data.
                if (answers.Any(IsTimeout))
                {
                    RefershModeRequestTimedOut?.Invoke(this, EventArgs.Empty);
                    return;
                }

                // Matches answers to points by object type and instance.
                var modes = points.Select(x => ToModeModel(x, controller, answers)).Where(x => x.ListOfPropertyDetailsModel.Count > 0).ToList();
                ModeDataReceived?.Invoke(this, new EventArgs<List<PointEntityModel>>(modes));
            }).Count > 0;
        }

        /// <summary>
        /// Targets the controller stored in _controllerId, sending one request per commandable
        /// point. Returns true when the handler accepted at least one request.
        /// </summary>
        public bool RequestRelinquishControlForAllPoints()
        {
            var controller = _controllerService.GetById(_controllerId);
            // A missing controller gives an empty list, so the loop sends nothing and the method
            // returns false.
            var points = controller == null ? new List<DataPointCoreModel>() : CommandablePoints(controller).ToList();
            var answers = new List<BacnetProperty>();
            var sent = 0;
            foreach (var point in points)
            {
                var written = _pointSummaryBacnetHandler.RelinquishControl((uint)controller.InstanceNumber, new[] { ToBacnetObject(point) }, data =>
                {
                    answers.AddRange(data.BacnetProperties ?? Enumerable.Empty<BacnetProperty>());
                    // Every callback adds to the same list, and the total is compared with the
                    // number of points.
                    if (answers.Count < points.Count)
                    {
                        return;
                    }

                    if (answers.Any(IsTimeout))
                    {
                        RelinquishControlRequestTimedOut?.Invoke(this, EventArgs.Empty);
                        return;
                    }

                    // Reports true only when no collected answer is an error.
                    RelinquishControlCompleted?.Invoke(this, new EventArgs<bool>(answers.All(x => !x.IsError)));
                });
                sent += written ? 1 : 0;
            }

            return sent > 0;
        }

        private IEnumerable<DataPointCoreModel> Filter(PointSummaryContext context)
        {
            var points = _dataPointService.GetByControllerId(context.ControllerId);
            var multiple = context as PointSummaryMultipleContext;
            if (multiple != null)
            {
                points = points.Where(x => Passes(multiple.PlantId, x.PlantId) && Passes(multiple.PointTypeId, x.PointTypeId)
                    && Passes(multiple.CheckoutStatusId, x.PointStatusId) && Passes(multiple.WiringCheckoutStatusId, x.WiringStatusId));
            }

            var single = context as PointSummarySingleContext;
            if (single != null)
            {
                points = points.Where(x => Passes(single.PlantId, x.PlantId) && Passes(single.PointTypeId, x.PointTypeId)
                    && Passes(single.CheckoutStatusId, x.PointStatusId) && Passes(single.WiringCheckoutStatusId, x.WiringStatusId));
            }

            if (!string.IsNullOrEmpty(context.FilterText))
            {
                // Case-insensitive substring match, where a point with no name counts as empty and
                // never matches non-empty text.
                points = points.Where(x => (x.DataPointName ?? string.Empty).IndexOf(context.FilterText, StringComparison.OrdinalIgnoreCase) >= 0);
            }

            return points;
        }

        /// <summary>
        /// An empty list, or one with the "all" entry, lets every value pass.
        /// </summary>
        private static bool Passes(List<int> filter, int value)
        {
            return filter.Count == 0 || filter.Contains(AllFilterId) || filter.Contains(value);
        }

        private static bool Passes(int filter, int value)
        {
            return filter == AllFilterId || filter == value;
        }

        /// <summary>
        /// State texts are read of multistate points, priority arrays of commandable ones, the rest of all.
        /// </summary>
        protected virtual bool IsRead(int pointTypeId, BacNetPropertyType propertyId)
        {
            // Properties other than the two named below are read for every point type.
            var pointType = (DbPointType)pointTypeId;
            switch (propertyId)
            {
                case BacNetPropertyType.state_text:
                    return pointType == DbPointType.MI || pointType == DbPointType.MO || pointType == DbPointType.MV;
                case BacNetPropertyType.priority_array:
                    // Uses the same test as CommandablePoints, so priority arrays are read only of
                    // points whose commands can be relinquished.
                    return PointSummarySupportRelinquishCoreModel.SupportRelinquish(pointType);
                default:
                    return true;
            }
        }

        private void OnPointPropertiesRead(PointEntityCommonData common, BacnetReadWriteRequestCallBackData data)
        {
            // A null property list counts as empty, giving neither event.
            var read = (data.BacnetProperties ?? Enumerable.Empty<BacnetProperty>()).ToList();
            var error = read.FirstOrDefault(x => x.IsError);
            if (error != null)
            {
                PointPropertiesErrorReceieved?.Invoke(this, new EventArgs<Dictionary<int, ErrorDetails>>(new Dictionary<int, ErrorDetails>
                {
                    { common.PointId, new ErrorDetails { BacnetPropertyId = (int)error.PropertyId, ErrorClass = error.ErrorClass, ErrorCode = error.ErrorCode } }
                }));
            }

            // Error and value events can both fire for one answer, since the error is reported and
            // the good values still pass.
            var values = read.Where(x => !x.IsError).Select(ToEntityProperty).Where(x => x != null).ToList();
            if (values.Count > 0)
            {
                PointPropertiesReceieved?.Invoke(this, new EventArgs<PointEntityModel>(new PointEntityModel { PointEntityCommonData = common, ListOfPropertyDetailsModel = values }));
            }
        }

        private static EntityPropertyModel ToEntityProperty(BacnetProperty property)
        {
            // Maps an answered property id back to its LiveProperties name. Ids outside
            // LiveProperties give null, and the callers drop those.
            var live = LiveProperties.Where(x => (uint)x.Value == property.PropertyId).ToList();
            return live.Count == 0 ? null : new EntityPropertyModel
            {
                Name = live[0].Key,
                Value = property.Value,
                BacnetPropertyId = (int)property.PropertyId,
                ArrayIndex = property.ArrayIndex,
                Source = Source.Controller
            };
        }

        private static bool IsTimeout(BacnetProperty property)
        {
            return property.ErrorClass == TimeoutErrorClass && property.ErrorCode == TimeoutErrorCode;
        }

        /// <summary>
        /// The controller's points whose mode is read and whose commands are relinquished.
        /// </summary>
        protected virtual IEnumerable<DataPointCoreModel> CommandablePoints(ControllerCoreModel controller)
        {
            // The point list is re-read from the database on each call, so mode and relinquish see
            // current rows.
            return _dataPointService.GetByControllerId(controller.Id)
                .Where(x => PointSummarySupportRelinquishCoreModel.SupportRelinquish((DbPointType)x.PointTypeId));
        }

        private static BacnetObject ToBacnetObject(DataPointCoreModel point)
        {
            // Assumes the point type maps to a BACnet object type, because Nullable.Value throws
            // InvalidOperationException when it is null.
            return new BacnetObject { BacnetObjectType = PointDataConverter.GetBacnetObjectType(point.PointTypeId).Value, InstanceId = (uint)point.InstanceId };
        }

        private static PointEntityModel ToModeModel(DataPointCoreModel point, ControllerCoreModel controller, List<BacnetProperty> answers)
        {
            var common = ToCommonData(point, controller);
            return new PointEntityModel
            {
                PointEntityCommonData = common,
                ListOfPropertyDetailsModel = answers
                    .Where(x => !x.IsError && x.ParentBacnetObjectType == common.PointType && x.ParentObjectInstanceId == (uint)point.InstanceId)
                    .Select(ToEntityProperty).Where(x => x != null).ToList()
            };
        }

        /// <summary>
        /// A point's identity: its row, its BACnet object and its controller.
        /// </summary>
        protected static PointEntityCommonData ToCommonData(DataPointCoreModel point, ControllerCoreModel controller)
        {
            // An unmapped point type falls back to the default BacnetObjectType, and a missing
            // controller gives instance number 0.
            return new PointEntityCommonData
            {
                PointId = point.Id,
                PointInstanceId = point.InstanceId,
                PointType = PointDataConverter.GetBacnetObjectType(point.PointTypeId) ?? default(BacnetObjectType),
                ControllerId = point.ControllerId,
                ControllerInstanceNumber = controller == null ? 0 : controller.InstanceNumber
            };
        }

        /// <summary>
        /// A point's database properties by the names the screens map.
        /// </summary>
        protected static PointEntityModel ToEntityModel(DataPointCoreModel point, ControllerCoreModel controller)
        {
            // ControllerInstanceNumber is taken from the common data so the missing-controller
            // case yields 0 here too.
            var common = ToCommonData(point, controller);
            return new PointEntityModel
            {
                PointEntityCommonData = common,
                ListOfPropertyDetailsModel = new List<EntityPropertyModel>
                {
                    Stored("PointId", point.Id),
                    Stored("PointName", point.DataPointName),
                    Stored("PointType", point.PointTypeId),
                    Stored("Description", point.PointDescription),
                    Stored("ControllerId", point.ControllerId),
                    Stored("ControllerInstanceNumber", common.ControllerInstanceNumber),
                    Stored("PointInstanceId", point.InstanceId),
                    Stored("EngineeringUnit", point.EngineeringUnit),
                    Stored("StateText", point.StateText),
                    Stored("CheckoutStatus", point.PointStatusId),
                    Stored("WiringCheckoutStatus", point.WiringStatusId)
                }
            };
        }

        /// <summary>
        /// A property as the database holds it.
        /// </summary>
        protected static EntityPropertyModel Stored(string name, object value)
        {
            // Source.Database makes the checkout update helper route a later write of this
            // property to the database alone.
            return new EntityPropertyModel { Name = name, Value = value, Source = Source.Database };
        }
    }
}
