/*
 * Generic contract pairing a property fill request with an OnPropertiesReceived event and a typed
 * checkout view model.
 */
using System;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// TPoint must derive from EventEnrollmentBase, so PointCheckoutViewModel is always that base
    /// type or a subclass.
    /// </summary>
    public interface IEventEnrollmentPresenter<TPoint>
        where TPoint : EventEnrollmentBase
    {
        void FillPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool isControllerOnline, uint objectId);

        event EventHandler OnPropertiesReceived;

        TPoint PointCheckoutViewModel { get; set; }
    }
}
