/*
 * Fills a controller properties view model in two stages: FillControllerProperties first copies
 * the name, instance, unique id, model and IP address from the selected controller's core model.
 * Then, only when that controller is online, it asks the coordinator to read live properties.
 * Results come back through the coordinator's controllerPropertiesRecieved event. The handler
 * keeps the property entries whose name has a mapper, queues them, and hands MapToViewModel to
 * UITaskExecutor, which drains the queue and applies each mapper. Every path writes into the one
 * view model instance that the constructor creates.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using System.Collections.Concurrent;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CPOpen.Tool.ICS.Core.Common;


namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class ControllerPropertiesPresenter : IControllerPropertiesPresenter
    {
        #region Private Attibutes
        private readonly IControllerPropertiesCoordinator _controllerPropertiesCoordinator;
        /// <summary>
        /// Carries entries from the event handler to MapToViewModel; a ConcurrentQueue lets the
        /// enqueue and the drain overlap without further locking.
        /// </summary>
        private ConcurrentQueue<EntityPropertyModel> _propertyModelQueueForUi;
        /// <summary>
        /// Maps a property name to the static method that writes it into the view model. Names are
        /// matched exactly and case-sensitively by the default string comparer, and names missing
        /// here are dropped by the event handler.
        /// </summary>
        private Dictionary<String, Action<EntityPropertyModel, ControllerPropertiesViewModel>>
             _controllerEntityPropertyModelToControllerPropertiesViewModelMapper;
        private ControllerPropertiesViewModel _controllerPropertiesViewModel;
        public ControllerPropertiesViewModel ControllerPropertiesViewModelData
        {
            get
            {
                // The constructor already creates the view model, so this normally returns that
                // instance; a new one is made through the container only if the field is null.
                if (_controllerPropertiesViewModel == null)
                {
                    _controllerPropertiesViewModel = InversionOfControlWrapper.GetInstance()
                                                              .Create<ControllerPropertiesViewModel>();
                }

                return _controllerPropertiesViewModel;
            }       
        }
        #endregion
        #region Constructors
        public ControllerPropertiesPresenter(IControllerPropertiesCoordinator controllerPropertiesCoordinator)
        {
            _controllerPropertiesCoordinator = controllerPropertiesCoordinator;
            // Subscribes the handler that feeds coordinator results into the shared view model.
            _controllerPropertiesCoordinator.controllerPropertiesRecieved += ControllerPropertiesRecieved;
            _controllerPropertiesViewModel = InversionOfControlWrapper.GetInstance()
                                                     .Create<ControllerPropertiesViewModel>();
            FillViewModelMapper();
            _propertyModelQueueForUi = new ConcurrentQueue<EntityPropertyModel>();
        }
        #endregion

        #region Internal Functions
        internal void ControllerPropertiesRecieved(Object sender, EventArgs<Core.Model.ControllerEntityModel> e)
        {
            MapControllerEntityModelToControllerPropertiesViewModel(e.Value);
        }

        public void FillControllerProperties(Presentation.ViewModels.ControllerViewModel controllerViewModel)
        {
            // Static fields are copied before the online check, so the view shows them even when
            // the controller is offline and no read is issued.
            MapControllerViewModelToAdvancedControllerPropertiesViewModel(controllerViewModel);

            if (controllerViewModel.CoreModel.IsOnline)
            {

                BaseControllerPropertiesCoreModel controllerPropertiesCoreModel;

                // Plant controller types get a PlantControllerPropertiesCoreModel and every other
                // type gets a UnitaryControllerPropertiesCoreModel; both are given the instance
                // number and controller id before being handed to the coordinator.
                if (ControllerTypeUtility.IsPlantController(controllerViewModel.CoreModel.ControllerTypeId))
                {
                    controllerPropertiesCoreModel = new PlantControllerPropertiesCoreModel();
                }
                else
                {
                    controllerPropertiesCoreModel = new UnitaryControllerPropertiesCoreModel();
                }
                controllerPropertiesCoreModel.InstanceId = controllerViewModel.CoreModel.InstanceNumber;
                controllerPropertiesCoreModel.ControllerId = controllerViewModel.CoreModel.Id;

                _controllerPropertiesCoordinator.ReadControllerOnlineProperties(controllerPropertiesCoreModel);
            }
        }

        private void MapControllerViewModelToAdvancedControllerPropertiesViewModel(ControllerViewModel controllerViewModel)
        {
            _controllerPropertiesViewModel.ControllerName = controllerViewModel.CoreModel.ControllerName;
            // InstanceNumber and UniqueId go through TypeCast.ToString because the view model
            // holds them as text.
            _controllerPropertiesViewModel.InstanceId = TypeCast.ToString(controllerViewModel.CoreModel.InstanceNumber);
            _controllerPropertiesViewModel.UniqueId = TypeCast.ToString(controllerViewModel.CoreModel.UniqueId);
            // This ModelName is derived from the controller type id; a ModelName entry from a
            // later online read overwrites it.
            _controllerPropertiesViewModel.ModelName = ControllerTypeMapperHelper.GetControllerType(controllerViewModel.CoreModel.ControllerTypeId);
            _controllerPropertiesViewModel.IpAddress = controllerViewModel.CoreModel.IpAddress;
        }
        private void MapControllerEntityModelToControllerPropertiesViewModel(Core.Model.ControllerEntityModel controllerEntityModel)
        {
            // The lock keeps the entries from one event together in the queue when two events
            // overlap.
            lock (_lockObject)
            {
                foreach(EntityPropertyModel entityPropertyModel in  controllerEntityModel.ListOfPropertyDetailsModel)
                {
                    // Only names that have a mapper are queued, which is why the dictionary
                    // indexer in MapToViewModel cannot miss.
                    if (_controllerEntityPropertyModelToControllerPropertiesViewModelMapper.ContainsKey(entityPropertyModel.Name))
                    {
                        _propertyModelQueueForUi.Enqueue(entityPropertyModel);
                        // One drain is scheduled for each queued entry. The first drain to run
                        // empties the queue, so later ones usually find nothing and return.
                        UITaskExecutor.Execute(MapToViewModel);
                    }
                }
            }
        }

        private void MapToViewModel()
        {
            EntityPropertyModel property;
            // Loops until the queue is empty, so entries queued during the drain are applied in
            // the same call.
            while (_propertyModelQueueForUi.TryDequeue(out property))
            {
                _controllerEntityPropertyModelToControllerPropertiesViewModelMapper[property.Name](property, _controllerPropertiesViewModel);
            }
        }
        #endregion
        #region Private Functions
        private void FillViewModelMapper()
        {
            _controllerEntityPropertyModelToControllerPropertiesViewModelMapper =
           new Dictionary<String, Action<EntityPropertyModel, ControllerPropertiesViewModel>>
           {
            { "ControllerName", UpdateControllerName},
             { "UniqueId", UpdateUniqueId},
             { "FirmwareVersion", UpdateFirmwareVersion},
             { "SystemStatus", UpdateSystemStatus},
             { "ModelName", UpdateModelName},
             { "MacAddress", UpdateMacAddress},
             { "ApplicationSoftwareVersion", UpdateApplicationSoftwareVersion}
           };
        }

        private static void UpdateControllerName(EntityPropertyModel epm, ControllerPropertiesViewModel vm)
        {
            vm.ControllerName = TypeCast.ToString(epm.Value);
        }
        private static void UpdateUniqueId(EntityPropertyModel epm, ControllerPropertiesViewModel vm)
        {
            vm.UniqueId = TypeCast.ToString(epm.Value);
        }
        private static void UpdateFirmwareVersion(EntityPropertyModel epm, ControllerPropertiesViewModel vm)
        {
            // The FirmwareVersion property is stored in FirmwareRevision on the view model.
            vm.FirmwareRevision = TypeCast.ToString(epm.Value);
        }
        private static void UpdateSystemStatus(EntityPropertyModel epm, ControllerPropertiesViewModel vm)
        {
            // The raw value is converted to an int before PointDataConverter.GetSystemStatus turns
            // it into the SystemStatus value.
            vm.SystemStatus = PointDataConverter.GetSystemStatus(TypeCast.ToInt(epm.Value));
        }
        private static void UpdateModelName(EntityPropertyModel epm, ControllerPropertiesViewModel vm)
        {
            vm.ModelName = TypeCast.ToString(epm.Value);
        }
        private static void UpdateMacAddress(EntityPropertyModel epm, ControllerPropertiesViewModel vm)
        {
            vm.MacAddress = TypeCast.ToString(epm.Value);
        }
        private static void UpdateApplicationSoftwareVersion(EntityPropertyModel epm, ControllerPropertiesViewModel vm)
        {
            // Keeps only the text before the first '|': "abc|def" has the bar at index 3 and
            // becomes "abc". With no bar (IndexOf returns -1), or with a bar at index 0, the whole
            // string is kept.
            string inputString = TypeCast.ToString(epm.Value);
            int position = inputString.IndexOf('|');
            string result;
            if (position > 0)
            {
                result = inputString.Substring(0, position);
            }
            else
            {
                result = inputString;
            }
            vm.ApplicationSoftwareVersion = result;
        }
        #endregion

        #region Private Variables

        /// <summary>
        /// Guards the enqueue loop in the event handler. It is initialised before the constructor
        /// body runs, so it exists before the event is subscribed.
        /// </summary>
        private readonly object _lockObject = new object();

        #endregion

    }
}
