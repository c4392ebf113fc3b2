namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    using Honeywell.CPOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using System;

    /// <summary>
    /// Point Checkout Presenter Interface
    /// </summary>
    /// <typeparam name="TPoint">The type of the point.</typeparam>
    public interface IPointCheckoutPresenter<TPoint> where TPoint : PointCheckoutBase
    {
        /// <summary>
        /// Occurs when [on update result received].
        /// </summary>
        event EventHandler<EventArgs<WriteResult>> OnUpdateResultReceived;

        /// <summary>
        /// Occurs when [on properties received].
        /// </summary>
        event EventHandler OnPropertiesReceived;

        /// <summary>
        /// Gets or sets the point checkout view model.
        /// </summary>
        /// <value>
        /// The point checkout view model.
        /// </value>
        TPoint PointCheckoutViewModel { get; set; }

        /// <summary>
        /// Fills the point checkout properties.
        /// </summary>
        /// <param name="pointId">The point identifier.</param>
        /// <param name="checkoutType">Type of the checkout.</param>
        /// <param name="isControllerOnline">if set to <c>true</c> [is controller online].</param>
        void FillPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool isControllerOnline);

        /// <summary>
        /// Fills the specific point check out properties.
        /// </summary>
        /// <param name="parameterData">The parameter data.</param>
        /// <param name="isControllerOnline">if set to <c>true</c> [is controller online].</param>
        void FillSpecificPointCheckOutProperties(ParameterDataForUpdate parameterData, bool isControllerOnline);

        /// <summary>
        /// Updates the point checkout properties.
        /// </summary>
        /// <param name="parameterData">The parameter data.</param>
        /// <param name="isControllerOnline">if set to <c>true</c> [is controller online].</param>
        void UpdatePointCheckoutProperties(ParameterDataForUpdate parameterData, bool isControllerOnline);

        /// <summary>
        /// Sets the checkout status of the point to the given status.
        /// </summary>
        /// <param name="checkoutStatus">The checkout status.</param>
        /// <param name="isWiring">if set to <c>true</c> [is wiring].</param>
        /// <returns>True/False</returns>
        bool SetCheckoutStatus(PointCheckoutStatus checkoutStatus, bool isWiring);

        /// <summary>
        /// Retrieves the point check out info.
        /// </summary>
        /// <param name="pointId">The point identifier.</param>
        /// <param name="checkoutType">Type of the checkout.</param>
        /// <returns>CheckoutInfo object</returns>
        CheckoutInfo RetrievePointCheckoutInfo(int pointId, CheckoutType checkoutType);

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();
    }
}
