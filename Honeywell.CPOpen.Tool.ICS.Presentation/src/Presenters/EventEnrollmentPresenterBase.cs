using System;
using System.Collections.Concurrent;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    /// <summary>
    /// Shared presenter logic for the event enrollment screens of a point: the enrollment object is read from the
    /// point's controller and its properties are mapped by name onto the view model. Derived presenters register
    /// their own mappings (event parameters, transition events) through AddToMap.
    /// </summary>
    public abstract class EventEnrollmentPresenterBase<TViewModel, TPointCoreModel>
        where TViewModel : EventEnrollmentBase
        where TPointCoreModel : PointCheckoutCoreModelBase
    {
        /// <summary>
        /// One map per closed generic type, as in PointCheckoutPresenterBase: the first action added for a name wins.
        /// </summary>
        protected static ConcurrentDictionary<string, Action<EntityPropertyModel, TViewModel, MappingBehaviour>> EntityPropertyModelToViewModelMapper = new ConcurrentDictionary<string, Action<EntityPropertyModel, TViewModel, MappingBehaviour>>();

        protected IEventEnrollmentCoordinator<TPointCoreModel> EventEnrollmentCoordinator;

        private TViewModel _viewModel;

        /// <summary>
        /// Raised on the interface thread once received properties are mapped into PointCheckoutViewModel, or with
        /// the error details (EventArgs of ErrorDetails) when the enrollment could not be read.
        /// </summary>
        public event EventHandler OnPropertiesReceived;

        static EventEnrollmentPresenterBase()
        {
            EntityPropertyModelToViewModelMapper.TryAdd("Name", EnrollmentPresenterHelper.UpdateName);
            EntityPropertyModelToViewModelMapper.TryAdd("Description", EnrollmentPresenterHelper.UpdateDescription);
            EntityPropertyModelToViewModelMapper.TryAdd("EventType", EnrollmentPresenterHelper.UpdateEventType);
            EntityPropertyModelToViewModelMapper.TryAdd("NotifyType", EnrollmentPresenterHelper.UpdateNotifyType);
            EntityPropertyModelToViewModelMapper.TryAdd("NotificationClass", EnrollmentPresenterHelper.UpdateNotificationClass);
        }

        /// <summary>
        /// Takes the coordinator from the container and listens to the properties it reads.
        /// </summary>
        protected EventEnrollmentPresenterBase()
        {
            EventEnrollmentCoordinator = InversionOfControlWrapper.GetInstance().Create<IEventEnrollmentCoordinator<TPointCoreModel>>();
            EventEnrollmentCoordinator.EventEnrollmentPropertiesRecieved += (sender, e) => MapToViewModel(e.Value);
            EventEnrollmentCoordinator.EventEnrollmentPropertiesErrorReceived += (sender, e) => UITaskExecutor.Execute(() => OnPropertiesReceived?.Invoke(this, e));
        }

        /// <summary>
        /// The enrollment's view model, created through the container on first use.
        /// </summary>
        public TViewModel PointCheckoutViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    _viewModel = InversionOfControlWrapper.GetInstance().Create<TViewModel>();
                }

                return _viewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        /// <summary>
        /// Reads the event enrollment object objectId of the point's controller; its properties follow through
        /// OnPropertiesReceived when the controller is online.
        /// </summary>
        /// <exception cref="BaseException">throws BaseException when there is a exception in Presentation layer</exception>
        public virtual void FillPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool isControllerOnline, uint objectId)
        {
            try
            {
                if (EventEnrollmentCoordinator.GetEventEnrollmentProperties(pointId, objectId, isControllerOnline) != null)
                {
                    PointCheckoutViewModel.ObjectId = objectId;
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}, Point Id: {1}, Object Id: {2}\n Stacktrace: {3} at time {4}", exception.Message, pointId, objectId, exception.StackTrace, TimeProvider.GetCurrentTime()));
                throw new BaseException(exception.Message, exception.InnerException, "Failed to load event enrollment properties.Try again later.");
            }
        }

        /// <summary>
        /// Defines the view model update of a property read from the enrollment object.
        /// </summary>
        protected void AddToMap(string propertyName, Action<EntityPropertyModel, TViewModel, MappingBehaviour> mappAction)
        {
            EntityPropertyModelToViewModelMapper.TryAdd(propertyName, mappAction);
        }

        private void MapToViewModel(PointEntityModel pointEntityModel)
        {
            UITaskExecutor.Execute(() =>
            {
                foreach (var entityPropertyModel in pointEntityModel.ListOfPropertyDetailsModel)
                {
                    Action<EntityPropertyModel, TViewModel, MappingBehaviour> mappingAction;
                    if (EntityPropertyModelToViewModelMapper.TryGetValue(entityPropertyModel.Name, out mappingAction))
                    {
                        mappingAction(entityPropertyModel, PointCheckoutViewModel, MappingBehaviour.Map);
                    }
                }

                OnPropertiesReceived?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
