namespace Honeywell.CPOpen.Interfaces.Common
{
    /// <summary>
    /// Indicates various states of a device
    /// </summary>
    public enum SystemStatus
	{
		Operational,
		Operational_ReadOnly,
		DownloadRequired,
		DownloadInProgress,
		Non_Operational,
		/// <summary>
		/// The members above take 0 to 4 implicitly. Debug is fixed at 7, so 5 and 6 are unused.
		/// </summary>
		Debug = 7
	}
}
