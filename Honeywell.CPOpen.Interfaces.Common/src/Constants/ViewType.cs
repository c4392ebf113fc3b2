namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    /// <summary>
    /// This enum provides different view types.
    /// </summary>
    public enum ViewType
	{
		/// <summary>
		/// LOGICAL is 0, so default(ViewType) is the logical view.
		/// </summary>
		LOGICAL,
		NETWORK,
		FACILITY
	};
}
