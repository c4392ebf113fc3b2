using System;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// A point's checkout page: its properties from the database and, when online, live from the controller; writes
    /// to the controller, the database or both; its checkout status, history and checkout info.
    /// </summary>
    public interface IPointCheckoutCoordinator<T> where T : PointCheckoutCoreModelBase
    {
        /// <summary>
        /// Properties read from the controller (those read without error), or from the database when offline.
        /// </summary>
        event EventHandler<EventArgs<PointEntityModel>> PointCheckoutPropertiesRecieved;

        /// <summary>
        /// The final result of a write that was in progress when UpdatePointCheckoutProperty returned.
        /// </summary>
        event EventHandler<EventArgs<WriteResult>> PointPropertyUpdated;

        /// <summary>
        /// The point's properties with their database values; when online, the controller's ones follow through
        /// PointCheckoutPropertiesRecieved. Null when the point is missing.
        /// </summary>
        PointEntityModel GetPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool isControllerOnline);

        /// <summary>
        /// Reads the given properties again; the values follow through PointCheckoutPropertiesRecieved.
        /// </summary>
        void GetSpecificPointCheckOutProperties(PointEntityModel pointEntityModel, bool isControllerOnline);

        /// <summary>
        /// Writes the model's first property where its source says; a write to a controller returns InProgress and
        /// its result follows through PointPropertyUpdated (then the value is read back).
        /// </summary>
        WriteResult UpdatePointCheckoutProperty(PointEntityModel pointEntityModel, bool isControllerOnline);

        /// <summary>
        /// Sets the point's checkout status, or its wiring checkout status.
        /// </summary>
        bool SetPointCheckoutStatus(int pointId, int controllerId, PointCheckoutStatus checkoutStatus, bool isWiring);

        /// <summary>
        /// The point's last recorded checkout of the kind; null when none was recorded.
        /// </summary>
        CheckoutInfo GetCheckoutInfo(int pointId, CheckoutType checkoutType);

        /// <summary>
        /// Reads the model's properties from the controller now and periodically until Clear.
        /// </summary>
        void Refresh(PointEntityModel pointEntityModel);

        /// <summary>
        /// Stops the periodic refresh.
        /// </summary>
        void Clear();
    }
}
