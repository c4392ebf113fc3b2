namespace Honeywell.CPOpen.Tool.ICS.Presentation.Enums
{
    /// <summary>
    /// Determines the Filter Type
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Filter is set for Plant view
        /// </summary>
        Points,

        /// <summary>
        /// Filter is set for Subnet view
        /// </summary>
        Controllers
    }
}
