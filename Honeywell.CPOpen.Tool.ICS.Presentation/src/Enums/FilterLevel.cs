namespace Honeywell.CPOpen.Tool.ICS.Presentation.Enums
{
    /// <summary>
    /// Determines the levels at which the filters should be displayed in the FC Point summary screen.
    /// </summary>
    public enum FilterLevel
    {
        /// <summary>
        /// Point filter is set directly at plant level.
        /// </summary>
        Plants,

        /// <summary>
        /// Point filter is set at point type level.
        /// </summary>
        PointType,

        /// <summary>
        /// Point filter is set at point firmware state level.
        /// </summary>
        PointCheckoutStatus,

        /// <summary>
        /// Point filter is set at point WiringState level.
        /// </summary>
        WiringCheckoutStatus,

        /// <summary>
        /// Selection is subnet
        /// </summary>
        Subnet,

        /// <summary>
        /// The controller filters' first level: the plant controllers by name.
        /// </summary>
        Name = 0
    }
}
