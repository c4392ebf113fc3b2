namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

    /// <summary>
    /// Pass/fail totals for one checkout type; the four counts are set independently, with no check
    /// that they add up.
    /// </summary>
    public class OverviewItemViewModel
    {
        /// <summary>
        /// Name of the Checkout Row item i.e Point Checkout, Wiring Checkout or Functional Checkout
        /// </summary>
        public CheckoutType CheckoutName { get; set; }

        /// <summary>
        /// Number of project checkout items passed.
        /// </summary>
        public int Passed { get; set; }

        /// <summary>
        /// Number of project checkout items failed.
        /// </summary>
        public int Failed { get; set; }

        /// <summary>
        /// Number of project checkout items untested.
        /// </summary>
        public int NotTested { get; set; }

        /// <summary>
        /// Number of project checkout items unable to test.
        /// </summary>
        public int UnableToTest { get; set; }
    }
}
