namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// BACnet property identifiers the presenters name.
    /// </summary>
    public static class BacnetPropertyId
    {
        /// <summary>
        /// Max_Pres_Value.
        /// </summary>
        public const int PropMaxPresValue = 65;
    }
}
