/*
 * Numbers the device reinitialize states: 0 to 6 are the standard BACnet states, and the higher
 * values are proprietary download and upload states.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public enum ReinitializeState : int
    {
        coldStart = 0,
        WarmStart = 1,
        StartBackup = 2,
        EndBackup = 3,
        StartRestore = 4,
        EndRestore = 5,
        AbortRestore = 6,
        startiofirmwaredownload = 0x7C,
        /// <summary>
        /// proprietarydevicestatestart shares 0x7C with startiofirmwaredownload, and
        /// proprietarydevicestateend shares 0x89 with abortcertbacnetdownload. These two names mark
        /// the first and last values of a range, and the module configuration values from 0x8A lie
        /// above it.
        /// </summary>
        proprietarydevicestatestart = 0x7C,
        endiofirmwaredownload = 0x7D,
        startfirmwaredownload = 0x7E,
        startDLS = 0x82,
        endDLS = 0x83,
        startwebfilesdownload = 0x7F,
        endwebfilesdownload = 0x80,
        abortwebfilesdownload = 0x81,
        startfirmbacnetdownload = 0x84,
        endfirmbacnetdownload = 0x85,
        abortfirmbacnetdownload = 0x86,
        startcertbacnetdownload = 0x87,
        endcertbacnetdownload = 0x88,
        abortcertbacnetdownload = 0x89,
        proprietarydevicestateend = 0x89,
        startmodconfigdownload = 0x8A,
        endmodconfigdownload = 0x8B,
        abortmodconfigdownload = 0x8C,
        startmodconfigupload = 0x8D,
        endmodconfigupload = 0x8E,
        abortmodconfigupload = 0x8F,
        
    }
}
