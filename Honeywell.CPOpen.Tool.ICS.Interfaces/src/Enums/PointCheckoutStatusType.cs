namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    /// <summary>
    /// Checkout status ids of the database as the view models name them.
    /// </summary>
    public static class PointCheckoutStatusType
    {
        /// <summary>
        /// Not checked yet: the id of PointCheckoutStatus.NotTested.
        /// </summary>
        public const int NotChecked = (int) PointCheckoutStatus.NotTested;
    }
}
