using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// A point type's checkout data in the database: its data point row and its row of the type's table.
    /// </summary>
    public interface IPointCheckoutService<T> where T : PointCheckoutCoreModelBase
    {
        /// <summary>
        /// The point's core model with its database values and its test history of the checkout type; null when the
        /// point or its type row is missing.
        /// </summary>
        T GetPointCheckoutCoreModel(int pointId, CheckoutType checkoutType);

        /// <summary>
        /// What identifies the point: its object and its controller's device instance; null when it is missing.
        /// </summary>
        PointEntityCommonData GetPointEntityCommonData(int pointId);

        /// <summary>
        /// Stores a property's value in its column (PointTestHistory: adds the PointTestRecord to the history, and the
        /// value becomes the new history). Tracked as a change; false when nothing was stored.
        /// </summary>
        bool UpdatePointProperty(int pointId, EntityPropertyModel property);

        /// <summary>
        /// Sets the point's checkout or wiring checkout status.
        /// </summary>
        bool SetPointCheckoutStatus(int pointId, PointCheckoutStatus checkoutStatus, bool isWiring);
    }
}
