namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// Why a property could not be read from (or written to) a controller: the BACnet error class and code.
    /// </summary>
    public class ErrorDetails
    {
        public int BacnetPropertyId { get; set; }

        public uint ErrorClass { get; set; }

        public uint ErrorCode { get; set; }
    }
}
