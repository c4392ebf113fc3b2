using System;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The event enrollment object that watches a point of type T, read from the point's controller.
    /// </summary>
    public interface IEventEnrollmentCoordinator<T> where T : PointCheckoutCoreModelBase
    {
        /// <summary>
        /// The enrollment's properties read from the controller (those read without error).
        /// </summary>
        event EventHandler<EventArgs<PointEntityModel>> EventEnrollmentPropertiesRecieved;

        /// <summary>
        /// Why the enrollment could not be read, when the controller answered none of its properties.
        /// </summary>
        event EventHandler<EventArgs<ErrorDetails>> EventEnrollmentPropertiesErrorReceived;

        /// <summary>
        /// The enrollment's properties, without values; when online, their values follow through
        /// EventEnrollmentPropertiesRecieved. Null when the point is missing.
        /// </summary>
        PointEntityModel GetEventEnrollmentProperties(int pointId, uint objectId, bool isControllerOnline);
    }
}
