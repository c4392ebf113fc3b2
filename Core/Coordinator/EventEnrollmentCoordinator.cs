/*
 * Builds a property model for one event enrollment object from the point's stored common data and
 * the attribute list of a fresh EventEnrollmentCoreModel, and returns it at once. When the
 * controller is online, it also asks the point checkout BACnet handler to read those properties.
 * The answer arrives later in a callback, which raises either the received event with the values
 * read or the error event. Callers therefore get the property shape synchronously and the
 * controller values only through the events.
 */
using System;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CpOpen.Tool.ICS.Core.Coordinator;

namespace Honeywell.CPOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Reads an event enrollment object of a point's controller through the point checkout BACnet handler.
    /// </summary>
    public class EventEnrollmentCoordinator<T> : IEventEnrollmentCoordinator<T> where T : PointCheckoutCoreModelBase
    {
        private readonly IPointCheckoutService<T> _pointCheckoutService;

        private readonly IPointCheckoutBacnetHandler _pointCheckoutBacnetHandler;

        public EventEnrollmentCoordinator(IPointCheckoutService<T> pointCheckoutService, IPointCheckoutBacnetHandler pointCheckoutBacnetHandler)
        {
            _pointCheckoutService = pointCheckoutService;
            _pointCheckoutBacnetHandler = pointCheckoutBacnetHandler;
        }

        public event EventHandler<EventArgs<PointEntityModel>> EventEnrollmentPropertiesRecieved;

        public event EventHandler<EventArgs<ErrorDetails>> EventEnrollmentPropertiesErrorReceived;

        public PointEntityModel GetEventEnrollmentProperties(int pointId, uint objectId, bool isControllerOnline)
        {
            var point = _pointCheckoutService.GetPointEntityCommonData(pointId);
            // An unknown point yields null, and no read is started.
            if (point == null)
            {
                return null;
            }

            // The object id is split as a BACnet object identifier: the high bits give the type
            // and the low 22 bits the instance. For example, (2 << 22) | 5 = 8388613 gives type 2
            // and instance 5.
            var model = new PointEntityModel
            {
                PointEntityCommonData = new PointEntityCommonData
                {
                    PointId = pointId,
                    PointType = (BacnetObjectType) (objectId >> 22),
                    PointInstanceId = (int) (objectId & 0x3FFFFF),
                    ControllerId = point.ControllerId,
                    ControllerInstanceNumber = point.ControllerInstanceNumber
                },
                ListOfPropertyDetailsModel = AttributeProcessor.GetListOfEntityPropertyModel(new EventEnrollmentCoreModel())
            };
            // Offline, the returned model is all the caller gets, and no event is raised.
            if (isControllerOnline)
            {
                _pointCheckoutBacnetHandler.ReadPointProperties((uint) point.ControllerInstanceNumber,
                    PointPropertiesUpdaterToController.ToBacnetProperties(model.PointEntityCommonData, model.ListOfPropertyDetailsModel, false),
                    data =>
                    {
                        // A null property list counts as empty. In that case error is also null,
                        // so the received event still fires, with an empty property list.
                        var read = (data.BacnetProperties ?? Enumerable.Empty<BacnetProperty>()).Where(x => !x.IsError).ToList();
                        var error = data.BacnetProperties?.FirstOrDefault(x => x.IsError);
                        // The error event fires only when nothing was read and at least one
                        // property failed. Errors beside successful reads are dropped.
                        if (read.Count == 0 && error != null)
                        {
                            EventEnrollmentPropertiesErrorReceived?.Invoke(this, new EventArgs<ErrorDetails>(new ErrorDetails { BacnetPropertyId = (int) error.PropertyId, ErrorClass = error.ErrorClass, ErrorCode = error.ErrorCode }));
                            return;
                        }

                        // Values are set on the items Copy() returns, and each takes the first
                        // read property with the same BACnet property id. Unmatched properties
                        // keep a null value and are left out of the raised model.
                        var properties = model.ListOfPropertyDetailsModel.Select(x => x.Copy()).ToList();
                        properties.ForEach(x => x.Value = read.FirstOrDefault(y => y.PropertyId == x.BacnetPropertyId)?.Value);
                        EventEnrollmentPropertiesRecieved?.Invoke(this, new EventArgs<PointEntityModel>(new PointEntityModel
                        {
                            PointEntityCommonData = model.PointEntityCommonData,
                            ListOfPropertyDetailsModel = properties.Where(x => x.Value != null).ToList()
                        }));
                    });
            }

            return model;
        }
    }
}
