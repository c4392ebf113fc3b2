/*
 * Connects a point checkout screen to a checkout coordinator obtained from the IoC container: it
 * loads a point's properties, writes single properties back, sets checkout status and refreshes a
 * fixed set of property ids. Incoming entity properties are matched by name against a static table
 * of mapping actions, and each matched action is posted through UITaskExecutor to update the view
 * model. Results reach the presenter in two ways: directly from the coordinator's return values,
 * and through the coordinator's PointCheckoutPropertiesRecieved and PointPropertyUpdated events,
 * which the constructor subscribes to. FillPointCheckoutProperties must succeed before the partial
 * fill, update and Refresh calls, because they all read the entity model it stores.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    /// <summary>
    /// Derived presenters choose the concrete view model and core model types. Static members are
    /// separate for each closed generic type, so every TPointViewModel/TPointCoreModel pair has its
    /// own mapper table and runs its own static constructor.
    /// </summary>
    public abstract class PointCheckoutPresenterBase<TPointViewModel, TPointCoreModel>
        where TPointViewModel : PointCheckoutBase
        where TPointCoreModel : PointCheckoutCoreModelBase
    {
        protected internal TPointViewModel CheckoutViewModel;
        protected IPointCheckoutCoordinator<TPointCoreModel> PointCheckoutCoordinator;
        /// <summary>
        /// Holds the last model returned by FillPointCheckoutProperties, which is null if that call
        /// found nothing. FillSpecificPointCheckOutProperties, UpdatePointCheckoutProperties and
        /// Refresh read it, but the property-received event does not replace it.
        /// </summary>
        internal PointEntityModel _pointCheckoutEntityModel;
        private readonly BacnetObjectType _bacnetObjectType;
        /// <summary>
        /// Acts as a staging queue between the arrival of an entity property and the posting of its
        /// mapping action. MapToViewModel drains every queued item, not just the one the caller
        /// added.
        /// </summary>
        protected readonly ConcurrentQueue<EntityPropertyModel> EntitypropertyModelQueueToUpdateOnUiThread;
        /// <summary>
        /// Maps an entity property name to the action that copies it into the view model. Lookups
        /// use the default case-sensitive string comparison, so a key must match
        /// EntityPropertyModel.Name exactly. The table is shared by all instances of the same
        /// closed generic type.
        /// </summary>
        protected static ConcurrentDictionary<string, Action<EntityPropertyModel, TPointViewModel, MappingBehaviour>> EntityPropertyModelToViewModelMapper = new ConcurrentDictionary<string, Action<EntityPropertyModel, TPointViewModel, MappingBehaviour>>();
        /// <summary>
        /// Holds the BACnet property ids that Refresh selects, compared against
        /// EntityPropertyModel.BacnetPropertyId. Derived classes may replace or extend the list
        /// before calling Refresh.
        /// </summary>
        protected List<int> _propertiesToUpdate;

        /// <summary>
        /// Raised for write results, both after a synchronous update and when the coordinator
        /// reports a property update.
        /// </summary>
        public event EventHandler<EventArgs<WriteResult>> OnUpdateResultReceived;

        /// <summary>
        /// Raised with null event args when the coordinator delivers a full property set, before
        /// mapping of that set begins.
        /// </summary>
        public event EventHandler OnPropertiesReceived;

        static PointCheckoutPresenterBase()
        {
            // Seeds the shared table with the common properties once per closed type, before any
            // instance exists, so that derived constructors can add only their own entries.
            AddPointCheckoutBasePropertyMap();
        }

        /// <summary>
        /// Constructor intializes the members of the class
        /// </summary>
        /// <param name="bacnetObjectType">bacnetObjectType</param>
        protected PointCheckoutPresenterBase(BacnetObjectType bacnetObjectType)
        {
            _bacnetObjectType = bacnetObjectType;
            EntitypropertyModelQueueToUpdateOnUiThread = new ConcurrentQueue<EntityPropertyModel>();
            // The coordinator is resolved here rather than injected, so each presenter instance
            // gets whatever the container returns for this core model type.
            PointCheckoutCoordinator = InversionOfControlWrapper.GetInstance().Create<IPointCheckoutCoordinator<TPointCoreModel>>();
            PointCheckoutCoordinator.PointCheckoutPropertiesRecieved += OnPointCheckoutPropertiesRecieved;
            PointCheckoutCoordinator.PointPropertyUpdated += PointPropertyUpdatedHandler;
            // The four numeric ids are the dynamic properties that Refresh re-reads; see the field
            // comment.
            _propertiesToUpdate = new List<int> { 85, 36, 87, 81 };
        }

        /// <summary>
        /// Fill the Bacnet Points Checkout Properties
        /// </summary>
        /// <param name="pointId">pointId</param>
        /// <param name="checkoutType">checkoutType</param>
        /// <param name="isControllerOnline">isControllerOnline</param>
        /// <exception cref="BaseException">throws BaseException when there is a exception in Presentation layer</exception>
        public virtual void FillPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool isControllerOnline)
        {
            try
            {
                // Stores the result even when it is null. A later call that depends on this field
                // then works with no loaded point.
                _pointCheckoutEntityModel = PointCheckoutCoordinator.GetPointCheckoutProperties(pointId, checkoutType, isControllerOnline);
                if (_pointCheckoutEntityModel == null)
                {
                    // When nothing is found, the view model keeps its previous contents and
                    // ObjectId is not recomputed.
                    return;
                }

                MapPointCheckoutEntityModelToPointCheckoutViewModel(_pointCheckoutEntityModel);
                // ObjectId depends on InstanceId, which the mapping step has just set from the
                // common data, so this line must stay after the mapping. BacnetObjectHelper
                // combines the instance number with the object type passed to the constructor.
                PointCheckoutViewModel.ObjectId = (int)BacnetObjectHelper.GetObjectId(_bacnetObjectType, (uint)PointCheckoutViewModel.InstanceId);
            }
            catch (BaseException)
            {
                // A BaseException from lower layers passes through unchanged, so its user-facing
                // message is kept.
                throw;
            }
            catch (Exception exception)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}, Point Id: {1}, IsControllerOnline value: {2}\n Stacktrace: {3} at time {4}", exception.Message, pointId, isControllerOnline, exception.StackTrace, TimeProvider.GetCurrentTime()));
                // Any other exception is logged with the point id and online flag, then surfaced
                // as a BaseException that carries a generic retry message for the user.
                throw new BaseException(exception.Message, exception.InnerException, "Failed to load point properties.Try again later.");
            }
        }

        /// <summary>
        /// Fills the check out property of update param.
        /// </summary>
        /// <param name="parameterData">The parameter data.</param>
        /// <param name="isControllerOnline">if set to <c>true</c> [is controller online].</param>
        public virtual void FillSpecificPointCheckOutProperties(ParameterDataForUpdate parameterData, bool isControllerOnline)
        {
            try
            {
                // The helper builds a single-property request from the update parameters and the
                // loaded point model. A null result means there is nothing to request, and the
                // method returns quietly.
                var entityPropertyModel = PointPresenterHelper.FillPointEntityModel(parameterData, _pointCheckoutEntityModel);
                if (entityPropertyModel == null)
                {
                    return;
                }

                // Nothing is mapped to the view model on this path; any values come back through
                // whatever the coordinator does next.
                PointCheckoutCoordinator.GetSpecificPointCheckOutProperties(entityPropertyModel, isControllerOnline);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}, Point Id: {1}, IsControllerOnline value: {2}\n Stacktrace: {3} at time {4}", exception.Message, parameterData.PointId, isControllerOnline, exception.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(exception.Message, exception.InnerException, "Failed to load point properties.Try again later.");
            }
        }

        /// <summary>
        /// Update Bacnet Points Checkout Properties
        /// </summary>
        /// <param name="parameterData">parameterData</param>
        /// <param name="isControllerOnline">isControllerOnline</param>
        /// <exception cref="BaseException">throws BaseException when there is a exception in Presentation layer</exception>
        public void UpdatePointCheckoutProperties(ParameterDataForUpdate parameterData, bool isControllerOnline)
        {
            try
            {
                var entityPropertyModel = PointPresenterHelper.FillPointEntityModel(parameterData, _pointCheckoutEntityModel);
                if (entityPropertyModel == null)
                {
                    return;
                }

                // The write is synchronous, and the returned result is mapped at once through
                // ProcessUpdateResult.
                var writeResult = PointCheckoutCoordinator.UpdatePointCheckoutProperty(entityPropertyModel, isControllerOnline);
                ProcessUpdateResult(writeResult);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}, Point Id: {1}, IsControllerOnline value: {2}\n Stacktrace: {3} at time {4}", exception.Message, parameterData.PointId, isControllerOnline, exception.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(exception.Message, exception.InnerException, "Failed to update point properties.Try again later.");
            }
        }

        /// <summary>
        /// Point checkout view model.
        /// </summary>
        public TPointViewModel PointCheckoutViewModel
        {
            get
            {
                if (CheckoutViewModel == null)
                {
                    // Lazily creates the view model through the container on first access, so
                    // every member that touches PointCheckoutViewModel gets a non-null instance
                    // unless the setter has assigned null since then.
                    CheckoutViewModel = InversionOfControlWrapper.GetInstance().Create<TPointViewModel>();
                }

                return CheckoutViewModel;
            }
            set
            {
                CheckoutViewModel = value;
            }
        }

        /// <summary>
        /// This method to set point checkout status
        /// </summary>
        /// <param name="checkoutStatus">checkoutStatus</param>
        /// <param name="isWiring">isWiring</param>
        /// <returns>True if the checkout status are updated otherwise false.</returns>
        public virtual bool SetCheckoutStatus(PointCheckoutStatus checkoutStatus, bool isWiring)
        {
            try
            {
                // The ids come from the view model, so they are only meaningful after a fill has
                // mapped the common data.
                var isSuccess = PointCheckoutCoordinator.SetPointCheckoutStatus(PointCheckoutViewModel.PointId, PointCheckoutViewModel.ControllerId, checkoutStatus, isWiring);
                // The view model changes only when the coordinator reports success. isWiring
                // chooses which of the two status strings receives the enum name.
                if (isSuccess)
                {
                    if (isWiring)
                    {
                        PointCheckoutViewModel.WiringCheckoutStatus = checkoutStatus.ToString();
                    }
                    else
                    {
                        PointCheckoutViewModel.CheckoutStatus = checkoutStatus.ToString();
                    }
                }

                return isSuccess;
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}, Check out status: {1}\n Stacktrace: {2} at time {3}", exception.Message, checkoutStatus.ToString(), exception.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(exception.Message, exception.InnerException, "Failed to update point properties.Try again later.");
            }
        }

        /// <summary>
        /// Retrieves the checkout info of the point
        /// </summary>
        /// <param name="pointId">pointId</param>
        /// <param name="checkoutType">checkoutType</param>
        /// <returns>Checkout info</returns>
        public virtual CheckoutInfo RetrievePointCheckoutInfo(int pointId, CheckoutType checkoutType)
        {
            try
            {
                // Returns the coordinator's result unchanged; only the exception handling below is
                // added.
                return PointCheckoutCoordinator.GetCheckoutInfo(pointId, checkoutType);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}, Point Id value: {1}\n Stacktrace: {2} at time {3}", exception.Message, pointId.ToString(), exception.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(exception.Message, exception.InnerException, "Failed to load point properties.Try again later.");
            }
        }

        /// <summary>
        /// Maps the entity model to view model.
        /// </summary>
        /// <param name="pointCheckoutEntityModel">The point checkout entity model.</param>
        protected virtual void MapPointCheckoutEntityModelToPointCheckoutViewModel(PointEntityModel pointCheckoutEntityModel)
        {
            // A null model or a null property list is ignored, so the ids in the view model keep
            // their previous values.
            if (pointCheckoutEntityModel == null || pointCheckoutEntityModel.ListOfPropertyDetailsModel == null)
            {
                return;
            }

            foreach (var entityPropertyModel in pointCheckoutEntityModel.ListOfPropertyDetailsModel)
            {
                // Properties whose names are not in the table are skipped and never queued.
                if (EntityPropertyModelToViewModelMapper.ContainsKey(entityPropertyModel.Name))
                {
                    EntitypropertyModelQueueToUpdateOnUiThread.Enqueue(entityPropertyModel);
                    // Each matched property is drained right after it is queued. Under concurrent
                    // calls, one caller can post another caller's items, but each queued item is
                    // still posted exactly once.
                    MapToViewModel(MappingBehaviour.Map);
                }
            }

            // These ids are assigned directly on the calling thread, not through UITaskExecutor.
            // They may therefore be set before the queued mapping actions run.
            PointCheckoutViewModel.PointId = pointCheckoutEntityModel.PointEntityCommonData.PointId;
            PointCheckoutViewModel.InstanceId = pointCheckoutEntityModel.PointEntityCommonData.PointInstanceId;
            PointCheckoutViewModel.ControllerId = pointCheckoutEntityModel.PointEntityCommonData.ControllerId;
            PointCheckoutViewModel.ControllerInstanceNumber = pointCheckoutEntityModel.PointEntityCommonData.ControllerInstanceNumber;
        }

        /// <summary>
        /// Maps To ViewModel
        /// </summary>
        /// <param name="mappingBehaviour">The mapping behaviour</param>
        private void MapToViewModel(MappingBehaviour mappingBehaviour)
        {
            // Keeps dequeuing until the queue is empty. If an item's name has since left the
            // table, it is dropped without any mapping.
            while (EntitypropertyModelQueueToUpdateOnUiThread.TryDequeue(out var entityPropertyModel))
            {
                if (EntityPropertyModelToViewModelMapper.TryGetValue(entityPropertyModel.Name, out var mappingAction))
                {
                    // The lambda captures this local, so each posted action receives the entity it
                    // was dequeued with.
                    var entityPropertyModelCopy = entityPropertyModel;
                    UITaskExecutor.Execute(() =>
                    {
                        // The view model is read when the action runs, not when it is posted, so a
                        // view model assigned in between is the one that gets updated.
                        mappingAction(entityPropertyModelCopy, PointCheckoutViewModel, mappingBehaviour);
                    });
                }
            }
        }

        /// <summary>
        /// Processes the update result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void ProcessUpdateResult(WriteResult result)
        {
            // Write results for unmapped property names are not applied to the view model, and no
            // OnUpdateResultReceived event is raised for them.
            if (EntityPropertyModelToViewModelMapper.ContainsKey(result.EntityPropertyModel.Name))
            {
                EntitypropertyModelQueueToUpdateOnUiThread.Enqueue(result.EntityPropertyModel);
                // A failed write maps with Reset and any other status maps with Map, so the
                // mapping action can decide how to show the refused value.
                if (result.WriteStatusData == WriteStatus.Failed)
                {
                    MapToViewModel(MappingBehaviour.Reset);
                }
                else
                {
                    MapToViewModel(MappingBehaviour.Map);
                }

                OnUpdateResultReceived?.Invoke(this, new EventArgs<WriteResult>(result));
            }
        }

        /// <summary>
        ///  Point Property Updated Handler
        /// </summary>
        internal void PointPropertyUpdatedHandler(object sender, EventArgs<WriteResult> e)
        {
            // Only failed writes touch the view model here; successful updates are only forwarded
            // through the event below.
            if (e.Value.WriteStatusData == WriteStatus.Failed)
            {
                UITaskExecutor.Execute(() =>
                {
                    if (e.Value != null && e.Value.EntityPropertyModel != null && e.Value.EntityPropertyModel.Name != null && EntityPropertyModelToViewModelMapper.ContainsKey(e.Value.EntityPropertyModel.Name))
                    {
                        // Calls the mapping action directly on the UI executor instead of going
                        // through the staging queue.
                        EntityPropertyModelToViewModelMapper[e.Value.EntityPropertyModel.Name](e.Value.EntityPropertyModel, PointCheckoutViewModel, MappingBehaviour.Reset);
                    }
                });
            }

            // Subscribers are notified for every coordinator update, whatever its name, unlike
            // ProcessUpdateResult, which raises only for mapped names.
            OnUpdateResultReceived?.Invoke(this, e);
        }

        /// <summary>
        /// On Point Checkout Properties Recieved
        /// </summary>
        internal void OnPointCheckoutPropertiesRecieved(object sender, EventArgs<PointEntityModel> e)
        {
            Logger.Debug("Checkout", () => "Bacnet properties received, count = " + e.Value.ListOfPropertyDetailsModel.Count.ToString());
            // Listeners are told before mapping starts, so the view model may not yet hold the new
            // values when the event is handled.
            OnPropertiesReceived?.Invoke(this, null);
            // Maps the pushed model without storing it in _pointCheckoutEntityModel.
            MapPointCheckoutEntityModelToPointCheckoutViewModel(e.Value);
        }

        /// <summary>
        /// Update point history when point test operation is performed
        /// </summary>
        /// <param name="entityPropertyModel">entityPropertyModel</param>
        /// <param name="aiPointCheckoutViewModel">aiPointCheckoutViewModel</param>
        /// <param name="mappingBehaviour">The mapping behaviour</param>
        protected void UpdatePointHistory(EntityPropertyModel entityPropertyModel, TPointViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            // If the value is not a List of PointTestRecord, including when it is null, the
            // existing history is left untouched.
            var listOfPointTestRecord = entityPropertyModel.Value as List<PointTestRecord>;
            if (listOfPointTestRecord == null)
            {
                return;
            }

            // Replaces the whole history rather than appending, so the view shows exactly the
            // records in the latest value.
            aiPointCheckoutViewModel.PointTestHistory.Clear();
            foreach (var pointTestRecord in listOfPointTestRecord)
            {
                aiPointCheckoutViewModel.PointTestHistory.Add(pointTestRecord);
            }
        }

        /// <summary>
        /// Intitialize common point checkout properties to map
        /// </summary>
        private static void AddPointCheckoutBasePropertyMap()
        {
            // Registers the 22 common property names. TryAdd keeps the first action for a name, so
            // a derived class cannot override these entries through AddToMap.
            EntityPropertyModelToViewModelMapper.TryAdd("PointId", PointPresenterHelper.UpdatePointId);
            EntityPropertyModelToViewModelMapper.TryAdd("ObjectId", PointPresenterHelper.UpdateObjectId);
            EntityPropertyModelToViewModelMapper.TryAdd("PointName", PointPresenterHelper.UpdatePointName);
            EntityPropertyModelToViewModelMapper.TryAdd("PointType", PointPresenterHelper.UpdatePointType);
            EntityPropertyModelToViewModelMapper.TryAdd("EventState", PointPresenterHelper.UpdateEventState);
            EntityPropertyModelToViewModelMapper.TryAdd("Reliability", PointPresenterHelper.UpdateReliability);
            EntityPropertyModelToViewModelMapper.TryAdd("CheckoutStatus", PointPresenterHelper.UpdateCheckoutStatus);
            EntityPropertyModelToViewModelMapper.TryAdd("WiringCheckoutStatus", PointPresenterHelper.UpdateWiringCheckoutStatus);
            EntityPropertyModelToViewModelMapper.TryAdd("Mode", PointPresenterHelper.UpdateMode);
            EntityPropertyModelToViewModelMapper.TryAdd("Description", PointPresenterHelper.UpdateDescription);
            EntityPropertyModelToViewModelMapper.TryAdd("OutOfService", PointPresenterHelper.UpdateOutOfService);
            EntityPropertyModelToViewModelMapper.TryAdd("PlantName", PointPresenterHelper.UpdatePlantName);
            EntityPropertyModelToViewModelMapper.TryAdd("PlantId", PointPresenterHelper.UpdatePlantId);
            EntityPropertyModelToViewModelMapper.TryAdd("ControllerName", PointPresenterHelper.UpdateControllerName);
            EntityPropertyModelToViewModelMapper.TryAdd("TimeDelay", PointPresenterHelper.UpdateTimeDelay);
            EntityPropertyModelToViewModelMapper.TryAdd("EventEnable", PointPresenterHelper.UpdateToEventEnable);
            EntityPropertyModelToViewModelMapper.TryAdd("NotificationClass", PointPresenterHelper.UpdateNotificationClass);
            EntityPropertyModelToViewModelMapper.TryAdd("NotifyType", PointPresenterHelper.UpdateNotifyType);
            EntityPropertyModelToViewModelMapper.TryAdd("StatusFlags", PointPresenterHelper.UpdateStatusFlags);
            EntityPropertyModelToViewModelMapper.TryAdd("EventTimeStamp", PointPresenterHelper.UpdateEventTimeStamp);
            EntityPropertyModelToViewModelMapper.TryAdd("AckedTransitions", PointPresenterHelper.UpdateAckedTransisitons);
            EntityPropertyModelToViewModelMapper.TryAdd("InstanceId", PointPresenterHelper.UpdateInstanceId);
        }

        /// <summary>
        /// Defines the property to be updated on UI on entity whenever event is raised from coordinator layer
        /// </summary>
        /// <param name="propertyName">The property is to uniquely identify entity property model from mapper</param>
        /// <param name="mappAction">Defines the behavior of UI update on entity model.</param>
        protected void AddToMap(string propertyName, Action<EntityPropertyModel, TPointViewModel, MappingBehaviour> mappAction)
        {
            EntityPropertyModelToViewModelMapper.TryAdd(propertyName, mappAction);
        }

        /// <summary>
        /// Refreshes only dynamic properties
        /// </summary>
        public void Refresh()
        {
            // Requires a prior successful fill; the common data is shared with the stored model,
            // not copied.
            var pointEntityModel = new PointEntityModel
            {
                PointEntityCommonData = _pointCheckoutEntityModel.PointEntityCommonData
            };

            // Selects only the properties whose BacnetPropertyId is in _propertiesToUpdate. For
            // example, loaded ids 85, 77 and 36 give a list of 85 and 36. The new list holds the
            // same EntityPropertyModel objects, not copies.
            var entityPropertyModelsDynamic = _pointCheckoutEntityModel.ListOfPropertyDetailsModel.Where(x => _propertiesToUpdate.Contains(x.BacnetPropertyId)).ToList();
            pointEntityModel.ListOfPropertyDetailsModel = new List<EntityPropertyModel>(entityPropertyModelsDynamic);
            // The coordinator receives only the subset; any results come back through the
            // coordinator's events.
            PointCheckoutCoordinator.Refresh(pointEntityModel);
        }

        /// <summary>
        /// Clear property value change subcription for current active point
        /// </summary>
        public void Clear()
        {
            // Delegates to the coordinator. The presenter's own stored model, queue and view model
            // are not reset.
            PointCheckoutCoordinator.Clear();
        }
    }
}
