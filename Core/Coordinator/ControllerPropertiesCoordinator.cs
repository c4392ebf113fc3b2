/*
 * Reads the properties of a controller model that come from the device object and reports those
 * read without error. It picks out the model's controller-sourced properties and asks the BACnet
 * handler to read them by their BACnet property ids. When the answer arrives, it matches each
 * value to its property by id and fills in copies of the property models. It then raises
 * controllerPropertiesRecieved with the controller's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using BacnetReadWriteRequestCallBackData = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetReadWriteRequestCallBackData;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Reads the properties of a controller's model that come from the controller, through the BACnet handler.
    /// </summary>
    public class ControllerPropertiesCoordinator : IControllerPropertiesCoordinator
    {
        private readonly IControllerPropertiesBacnetHandler _controllerPropertiesBacnetHandler;

        public ControllerPropertiesCoordinator(IControllerPropertiesBacnetHandler controllerPropertiesBacnetHandler)
        {
            _controllerPropertiesBacnetHandler = controllerPropertiesBacnetHandler;
        }

        public event EventHandler<EventArgs<ControllerEntityModel>> controllerPropertiesRecieved;

        public void ReadControllerOnlineProperties(BaseControllerPropertiesCoreModel controllerPropertiesCoreModel)
        {
            // The same filtered list is handed to the callback, so the answers can be matched back
            // to it by property id.
            var properties = AttributeProcessor.GetListOfEntityPropertyModel(controllerPropertiesCoreModel)
                .Where(x => x.Source == Source.Controller)
                .ToList();
            // The returned request ids are ignored. When the device has not been discovered, the
            // base read sends nothing and never uses the callback, so no event follows.
            _controllerPropertiesBacnetHandler.ReadDeviceProperties((uint) controllerPropertiesCoreModel.InstanceId,
                properties.Select(x => (uint) x.BacnetPropertyId).ToList(),
                data => OnPropertiesRead(controllerPropertiesCoreModel.ControllerId, properties, data));
        }

        private void OnPropertiesRead(int controllerId, List<EntityPropertyModel> properties, BacnetReadWriteRequestCallBackData data)
        {
            // An answer with no property list is treated as empty. Every property is then marked
            // in error, and the event carries an empty list.
            var read = data.BacnetProperties?.ToList() ?? new List<Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects.BacnetProperty>();
            var result = properties.Select(x => x.Copy()).ToList();
            foreach (var property in result)
            {
                var bacnetProperty = read.FirstOrDefault(x => x.PropertyId == property.BacnetPropertyId);
                // A property missing from the answer counts as an error, just like one the device
                // rejected, and its value is set to null.
                property.IsError = bacnetProperty == null || bacnetProperty.IsError;
                property.Value = property.IsError ? null : bacnetProperty.Value;
            }

            // Properties in error are left out of the event rather than passed with their flag
            // set.
            controllerPropertiesRecieved?.Invoke(this, new EventArgs<ControllerEntityModel>(new ControllerEntityModel
            {
                ControllerId = controllerId,
                ListOfPropertyDetailsModel = result.Where(x => !x.IsError).ToList()
            }));
        }
    }
}
